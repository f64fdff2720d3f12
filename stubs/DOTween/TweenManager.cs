// Stand-in for DOTween's tween manager: a hidden DontDestroyOnLoad object whose Update advances every tween.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent component;

        internal static void Add(Tween t)
        {
            if (component == null || !IsRunning(component.gameObject))
            {
                // No manager yet, or the engine was started afresh and forgot the old one with its tweens.
                if (component != null) tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                component = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
        }

        static bool IsRunning(GameObject go)
        {
            return Array.IndexOf(go.scene.GetRootGameObjects(), go) >= 0;
        }

        /// <summary>One frame: tweens made before this call advance; tweens made during it start next frame.</summary>
        internal static void Update()
        {
            Tween[] now = tweens.ToArray();
            float dt = Time.deltaTime, unscaledDt = Time.unscaledDeltaTime;
            foreach (Tween t in now)
            {
                if (!t.active) continue;
                if (t.TargetDestroyed) { t.Kill(false); continue; }
                try { t.Update(t.isIndependentUpdate ? unscaledDt : dt); }
                catch (Exception e)
                {
                    Debug.LogWarning("DOTween: a tween was killed after an error while updating it: " + e);
                    t.Kill(false);
                }
            }
            tweens.RemoveAll(t => !t.active);
        }

        /// <summary>Kills every tween whose target is target; returns how many.</summary>
        internal static int Kill(object target, bool complete)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || !ReferenceEquals(t.target, target)) continue;
                t.Kill(complete);
                count++;
            }
            return count;
        }
    }

    internal sealed class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            TweenManager.Update();
        }
    }
}
