// Stand-in for DOTween's ShortcutExtensions: DO... tweens on Transform and Material, and DOKill on a component.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return TweenFactory.Vector3Tween(target, () => target.position, v => target.position = v, endValue, duration, snapping);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenFactory.FloatTween(target, () => target.position.x,
                x => { Vector3 p = target.position; target.position = new Vector3(x, p.y, p.z); }, endValue, duration, snapping);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenFactory.FloatTween(target, () => target.position.y,
                y => { Vector3 p = target.position; target.position = new Vector3(p.x, y, p.z); }, endValue, duration, snapping);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return TweenFactory.Vector3Tween(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenFactory.FloatTween(target, () => target.localPosition.x,
                x => { Vector3 p = target.localPosition; target.localPosition = new Vector3(x, p.y, p.z); }, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenFactory.FloatTween(target, () => target.localPosition.y,
                y => { Vector3 p = target.localPosition; target.localPosition = new Vector3(p.x, y, p.z); }, endValue, duration, snapping);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return TweenFactory.Vector3Tween(target, () => target.localScale, v => target.localScale = v, endValue, duration, false);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return TweenFactory.FloatTween(target, () => target.localScale.y,
                y => { Vector3 s = target.localScale; target.localScale = new Vector3(s.x, y, s.z); }, endValue, duration, false);
        }

        /// <summary>Euler angles; RotateMode.Fast turns each axis the short way.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // The mode argument is ignored here. DOTween also offers FastBeyond360, WorldAxisAdd
            // and LocalAxisAdd, which rotate differently, and returns a TweenerCore<Quaternion,
            // Vector3, QuaternionOptions> rather than this Euler-angle tween.
            return new TweenerCore<Vector3, Vector3, NoOptions>(target, () => target.localEulerAngles,
                v => target.localRotation = Quaternion.Euler(v), endValue, duration, new EulerPlugin());
        }

        public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return new TweenerCore<Quaternion, Quaternion, NoOptions>(target, () => target.localRotation,
                q => target.localRotation = q, endValue, duration, new QuaternionPlugin());
        }

        /// <summary>Turns the forward axis toward the point; axisConstraint limits the turn to one axis.</summary>
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration,
            AxisConstraint axisConstraint = AxisConstraint.None, Vector3? up = null)
        {
            LookAtPlugin plugin = new LookAtPlugin { transform = target, towards = towards, axis = axisConstraint,
                up = up ?? new Vector3(0f, 1f, 0f) };
            return new TweenerCore<Quaternion, Quaternion, NoOptions>(target, () => target.rotation, q => target.rotation = q,
                target.rotation, duration, plugin);
        }

        /// <summary>Shakes localPosition in the XY plane with vibrato shakes per second, ending where it began.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10,
            float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            ShakePlugin plugin = new ShakePlugin { strength = strength, vibrato = vibrato, randomness = randomness,
                snapping = snapping, fadeOut = fadeOut };
            return new TweenerCore<Vector3, Vector3, NoOptions>(target, () => target.localPosition, v => target.localPosition = v,
                target.localPosition, duration, plugin);
        }

        /// <summary>Moves through the waypoints (world space) starting from the current position.</summary>
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            // DOTween's DOPath also takes an optional gizmo color for drawing the path in the
            // editor; this one has no such parameter.
            return TweenFactory.PathTween(target, () => target.position, v => target.position = v, path, duration, pathType, pathMode, resolution);
        }

        /// <summary>Moves through the waypoints (local space) starting from the current local position.</summary>
        public static TweenerCore<Vector3, Path, PathOptions> DOLocalPath(this Transform target, Vector3[] path, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            return TweenFactory.PathTween(target, () => target.localPosition, v => target.localPosition = v, path, duration, pathType, pathMode, resolution);
        }

        /// <summary>Tweens the main texture offset.</summary>
        public static Tweener DOOffset(this Material target, Vector2 endValue, float duration)
        {
            return TweenFactory.Vector2Tween(target, () => target.mainTextureOffset, v => target.mainTextureOffset = v, endValue, duration, false);
        }

        /// <summary>Kills every tween whose target is this component (complete: sends them to their end first).</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenManager.Kill(target, complete);
        }
    }

    internal static class TweenFactory
    {
        internal static Tweener FloatTween(object target, Func<float> get, Action<float> set, float end, float duration, bool snapping)
        {
            return new TweenerCore<float, float, NoOptions>(target, get, set, end, duration, new FloatPlugin { snapping = snapping });
        }

        internal static Tweener Vector2Tween(object target, Func<Vector2> get, Action<Vector2> set, Vector2 end, float duration, bool snapping)
        {
            return new TweenerCore<Vector2, Vector2, NoOptions>(target, get, set, end, duration, new Vector2Plugin { snapping = snapping });
        }

        internal static Tweener Vector3Tween(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, bool snapping)
        {
            return new TweenerCore<Vector3, Vector3, NoOptions>(target, get, set, end, duration, new Vector3Plugin { snapping = snapping });
        }

        internal static Tweener ColorTween(object target, Func<Color> get, Action<Color> set, Color end, float duration)
        {
            return new TweenerCore<Color, Color, NoOptions>(target, get, set, end, duration, new ColorPlugin());
        }

        internal static TweenerCore<Vector3, Path, PathOptions> PathTween(object target, Func<Vector3> get, Action<Vector3> set,
            Vector3[] waypoints, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            Path path = new Path(pathType, (Vector3[])waypoints?.Clone(), resolution);
            TweenerCore<Vector3, Path, PathOptions> t = new TweenerCore<Vector3, Path, PathOptions>(target, get, set, path, duration, new PathPlugin());
            t.plugOptions.mode = pathMode;
            return t;
        }
    }
}
