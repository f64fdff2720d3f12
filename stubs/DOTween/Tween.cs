// Stand-in for DOTween's tween classes (Tween, Tweener, TweenCallback): timing, loops, easing and callbacks.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal const Ease DefaultEase = Ease.OutQuad;

        /// <summary>
        /// target is internal here; DOTween exposes it as a public field of Tween.
        /// </summary>
        internal object target;
        internal float duration, delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType = DefaultEase;
        internal AnimationCurve easeCurve;
        internal float easeCurveLength = 1f;
        internal bool isSpeedBased, isRelative, isIndependentUpdate, autoKill = true;
        /// <summary>
        /// These callbacks are internal and set only through the settings extensions; DOTween
        /// exposes them as public fields and also has an OnKill callback, which this stub lacks.
        /// </summary>
        internal TweenCallback onStart, onUpdate, onStepComplete, onComplete;

        internal bool active = true, isPlaying = true, creationLocked, startupDone, isComplete;
        internal float elapsedDelay;
        internal double elapsed;
        internal int completedLoops;

        internal Tween(object target, float duration)
        {
            this.target = target;
            this.duration = duration;
            TweenManager.Add(this);
        }

        /// <summary>Reads the start values (after any delay); a speed-based tween turns its speed into a duration here.</summary>
        internal abstract void Startup();

        /// <summary>Sets the target to the value at eased position e of loop number loopIndex (for incremental loops).</summary>
        internal abstract void Apply(float e, int loopIndex);

        internal bool TargetDestroyed
        {
            get { UnityEngine.Object o = target as UnityEngine.Object; return !ReferenceEquals(o, null) && o == null; }
        }

        float Ease01(float t)
        {
            if (easeCurve != null) return easeCurve.Evaluate(t * easeCurveLength);
            return EaseManager.Evaluate(easeType, t);
        }

        // Position t (0..1) inside loop number loopIndex: yoyo loops with an odd index run backwards in time.
        void ApplyAt(float t, int loopIndex)
        {
            if (loopType == LoopType.Yoyo && (loopIndex & 1) == 1) t = 1f - t;
            Apply(Ease01(t), loopType == LoopType.Incremental ? loopIndex : 0);
        }

        void DoStartup()
        {
            startupDone = true;
            Startup();
            if (float.IsNaN(duration) || duration < 0f) duration = 0f;
            if (duration <= 0f && loops < 0) loops = 1;
        }

        /// <summary>Advances the tween by dt seconds; called by the manager once per frame.</summary>
        internal void Update(float dt)
        {
            if (!active || !isPlaying || isComplete) return;
            creationLocked = true;
            if (elapsedDelay < delay)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return;
                dt = elapsedDelay - delay;
                elapsedDelay = delay;
            }
            if (!startupDone)
            {
                DoStartup();
                Invoke(onStart);
                if (!active || !isPlaying) return;
            }
            // elapsed grows by the manager's frame time alone; DOTween also scales it by the
            // tween's own timeScale and by DOTween.timeScale, which this stub does not have.
            elapsed += dt;
            int steps;
            if (duration <= 0f || (loops > 0 && elapsed >= (double)duration * loops))
            {
                steps = loops - completedLoops;
                completedLoops = loops;
                isComplete = true;
                isPlaying = false;
                ApplyAt(1f, loops - 1);
            }
            else
            {
                int loop = (int)(elapsed / duration);
                steps = loop - completedLoops;
                completedLoops = loop;
                ApplyAt((float)((elapsed - (double)loop * duration) / duration), loop);
            }
            Invoke(onUpdate);
            for (int i = 0; i < steps && active; i++) Invoke(onStepComplete);
            if (isComplete && active)
            {
                Invoke(onComplete);
                if (autoKill) Kill(false);
            }
        }

        /// <summary>Sends the tween to its end (not with infinite loops) and fires OnComplete.</summary>
        internal void Complete()
        {
            if (!active || isComplete || loops < 0) return;
            if (!startupDone)
            {
                DoStartup();
                Invoke(onStart);
                if (!active || isComplete) return;
            }
            int steps = loops - completedLoops;
            completedLoops = loops;
            isComplete = true;
            isPlaying = false;
            ApplyAt(1f, loops - 1);
            for (int i = 0; i < steps && active; i++) Invoke(onStepComplete);
            if (active) Invoke(onComplete);
        }

        internal void Kill(bool complete)
        {
            if (!active) return;
            if (complete) Complete();
            if (!active) return;
            active = false;
            isPlaying = false;
        }

        void Invoke(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); }
            catch (Exception e) { Debug.LogWarning("DOTween: an error inside a tween callback was caught: " + e); }
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener(object target, float duration) : base(target, duration) { }
    }
}
