// Stand-in for DOTween's DG.Tweening.Core.TweenerCore<T1,T2,TPlugOptions>: a tweener driven by a value plugin.
using System;

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal readonly Func<T1> getter;
        internal readonly Action<T1> setter;
        internal readonly TweenPlugin<T1, T2, TPlugOptions> plugin;
        /// <summary>
        /// startValue, endValue, changeValue and plugOptions are internal here, while DOTween makes
        /// them public fields of TweenerCore.
        /// </summary>
        internal T2 startValue, endValue, changeValue;
        internal TPlugOptions plugOptions;

        internal TweenerCore(object target, Func<T1> getter, Action<T1> setter, T2 endValue, float duration,
            TweenPlugin<T1, T2, TPlugOptions> plugin) : base(target, duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.plugin = plugin;
        }

        internal override void Startup()
        {
            plugin.SetStartAndChange(this);
            if (isSpeedBased) duration = SpeedToDuration(plugin.Distance(this), duration);
        }

        internal override void Apply(float e, int loopIndex)
        {
            setter(plugin.Evaluate(this, e, loopIndex));
        }

        static float SpeedToDuration(float distance, float speed)
        {
            if (distance <= 0f) return 0f;
            return speed > 0f ? distance / speed : float.PositiveInfinity;
        }
    }

    /// <summary>How one kind of value is read, changed and interpolated (DOTween's plugins).</summary>
    internal abstract class TweenPlugin<T1, T2, TPlugOptions> where TPlugOptions : struct
    {
        internal abstract void SetStartAndChange(TweenerCore<T1, T2, TPlugOptions> t);
        internal abstract float Distance(TweenerCore<T1, T2, TPlugOptions> t);
        internal abstract T1 Evaluate(TweenerCore<T1, T2, TPlugOptions> t, float e, int loopIndex);
    }
}
