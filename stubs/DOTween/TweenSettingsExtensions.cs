// Stand-in for DOTween's TweenSettingsExtensions: chainable settings and callbacks on a tween.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>Has no effect once the tween has started.</summary>
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            if (t != null && t.active && !t.creationLocked) t.autoKill = autoKillOnCompletion;
            return t;
        }

        /// <summary>-1 loops forever; 0 and 1 both play once. Has no effect once the tween has started.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t != null && t.active && !t.creationLocked) t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null && t.active && !t.creationLocked)
            {
                t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
                t.loopType = loopType;
            }
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null && t.active)
            {
                t.easeType = ease == Ease.Unset ? Tween.DefaultEase : ease;
                t.easeCurve = null;
            }
            return t;
        }

        /// <summary>The curve's time axis, from 0 to its last key, spans the tween; its value is the eased position.</summary>
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            if (t != null && t.active)
            {
                t.easeCurve = animCurve;
                Keyframe[] keys = animCurve != null ? animCurve.keys : null;
                t.easeCurveLength = keys != null && keys.Length > 0 && keys[keys.Length - 1].time > 0f ? keys[keys.Length - 1].time : 1f;
            }
            return t;
        }

        /// <summary>true: the tween runs on unscaled time, ignoring Time.timeScale.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null && t.active) t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        /// <summary>Has no effect once the tween has started.</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && t.active && !t.creationLocked) t.delay = delay;
            return t;
        }

        /// <summary>The duration given at creation becomes a speed in units per second. Has no effect once the tween has started.</summary>
        public static T SetSpeedBased<T>(this T t) where T : Tween
        {
            return t.SetSpeedBased(true);
        }

        public static T SetSpeedBased<T>(this T t, bool isSpeedBased) where T : Tween
        {
            if (t != null && t.active && !t.creationLocked) t.isSpeedBased = isSpeedBased;
            return t;
        }

        /// <summary>End values (or path waypoints) become offsets from the start value. Has no effect once the tween has started.</summary>
        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween
        {
            if (t != null && t.active && !t.creationLocked) t.isRelative = isRelative;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active) t.onStart = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active) t.onUpdate = action;
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active) t.onStepComplete = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active) t.onComplete = action;
            return t;
        }

        /// <summary>closePath joins the last waypoint back to the start; lockPosition keeps those axes at the start position.</summary>
        public static TweenerCore<Vector3, Path, PathOptions> SetOptions(this TweenerCore<Vector3, Path, PathOptions> t, bool closePath,
            AxisConstraint lockPosition = AxisConstraint.None)
        {
            if (t != null && t.active && !t.creationLocked)
            {
                t.plugOptions.isClosedPath = closePath;
                t.plugOptions.lockPositionAxis = lockPosition;
            }
            return t;
        }
    }
}
