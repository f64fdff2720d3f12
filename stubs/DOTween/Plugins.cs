// Stand-in for DOTween's value plugins: how floats, vectors, colors and rotations are interpolated.
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// DOTween gives tweens per-type options: FloatOptions and VectorOptions carry snapping,
    /// VectorOptions also has an axis constraint, and ColorOptions has alphaOnly. Here every value
    /// plugin takes NoOptions, and snapping is a field on the plugin instead.
    /// </summary>
    internal struct NoOptions { }

    /// <summary>Values that add and scale: start + change * e, with relative end values and incremental loops.</summary>
    internal abstract class ValuePlugin<T> : TweenPlugin<T, T, NoOptions>
    {
        internal bool snapping;

        protected abstract T Add(T a, T b);
        protected abstract T Sub(T a, T b);
        protected abstract T Scale(T a, float f);
        protected abstract float Length(T a);
        protected virtual T Snap(T v) { return v; }
        protected virtual T Change(T start, T end) { return Sub(end, start); }

        internal override void SetStartAndChange(TweenerCore<T, T, NoOptions> t)
        {
            t.startValue = t.getter();
            if (t.isRelative) t.endValue = Add(t.startValue, t.endValue);
            t.changeValue = Change(t.startValue, t.endValue);
        }

        internal override float Distance(TweenerCore<T, T, NoOptions> t) { return Length(t.changeValue); }

        internal override T Evaluate(TweenerCore<T, T, NoOptions> t, float e, int loopIndex)
        {
            T v = Add(t.startValue, Scale(t.changeValue, loopIndex + e));
            return snapping ? Snap(v) : v;
        }
    }

    internal sealed class FloatPlugin : ValuePlugin<float>
    {
        protected override float Add(float a, float b) { return a + b; }
        protected override float Sub(float a, float b) { return a - b; }
        protected override float Scale(float a, float f) { return a * f; }
        protected override float Length(float a) { return Math.Abs(a); }
        protected override float Snap(float v) { return MathF.Round(v); }
    }

    internal sealed class Vector2Plugin : ValuePlugin<Vector2>
    {
        protected override Vector2 Add(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        protected override Vector2 Sub(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        protected override Vector2 Scale(Vector2 a, float f) { return new Vector2(a.x * f, a.y * f); }
        protected override float Length(Vector2 a) { return MathF.Sqrt(a.x * a.x + a.y * a.y); }
        protected override Vector2 Snap(Vector2 v) { return new Vector2(MathF.Round(v.x), MathF.Round(v.y)); }
    }

    internal class Vector3Plugin : ValuePlugin<Vector3>
    {
        protected override Vector3 Add(Vector3 a, Vector3 b) { return TweenMath.Add(a, b); }
        protected override Vector3 Sub(Vector3 a, Vector3 b) { return TweenMath.Sub(a, b); }
        protected override Vector3 Scale(Vector3 a, float f) { return TweenMath.Scale(a, f); }
        protected override float Length(Vector3 a) { return TweenMath.Length(a); }
        protected override Vector3 Snap(Vector3 v) { return new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z)); }
    }

    /// <summary>Euler angles with RotateMode.Fast: each axis turns the short way, never more than 180 degrees.</summary>
    internal sealed class EulerPlugin : Vector3Plugin
    {
        protected override Vector3 Change(Vector3 start, Vector3 end)
        {
            return new Vector3(Shortest(end.x - start.x), Shortest(end.y - start.y), Shortest(end.z - start.z));
        }

        static float Shortest(float d)
        {
            d %= 360f;
            if (d > 180f) d -= 360f;
            else if (d < -180f) d += 360f;
            return d;
        }
    }

    internal sealed class ColorPlugin : ValuePlugin<Color>
    {
        protected override Color Add(Color a, Color b) { return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a); }
        protected override Color Sub(Color a, Color b) { return new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a); }
        protected override Color Scale(Color a, float f) { return new Color(a.r * f, a.g * f, a.b * f, a.a * f); }
        protected override float Length(Color a) { return MathF.Sqrt(a.r * a.r + a.g * a.g + a.b * a.b + a.a * a.a); }
    }

    /// <summary>Rotation from the start quaternion to the end one along the shortest arc.</summary>
    internal class QuaternionPlugin : TweenPlugin<Quaternion, Quaternion, NoOptions>
    {
        internal override void SetStartAndChange(TweenerCore<Quaternion, Quaternion, NoOptions> t)
        {
            t.startValue = t.getter();
            t.endValue = EndValue(t);
            if (t.isRelative) t.endValue = TweenMath.Mul(t.startValue, t.endValue);
            t.changeValue = t.endValue;
        }

        protected virtual Quaternion EndValue(TweenerCore<Quaternion, Quaternion, NoOptions> t) { return t.endValue; }

        internal override float Distance(TweenerCore<Quaternion, Quaternion, NoOptions> t) { return TweenMath.Angle(t.startValue, t.endValue); }

        internal override Quaternion Evaluate(TweenerCore<Quaternion, Quaternion, NoOptions> t, float e, int loopIndex)
        {
            return TweenMath.Slerp(t.startValue, t.endValue, e);
        }
    }

    /// <summary>DOLookAt: the end rotation faces the point from where the target stands when the tween starts.</summary>
    internal sealed class LookAtPlugin : QuaternionPlugin
    {
        internal Transform transform;
        internal Vector3 towards, up;
        internal AxisConstraint axis;

        protected override Quaternion EndValue(TweenerCore<Quaternion, Quaternion, NoOptions> t)
        {
            Vector3 dir = TweenMath.Sub(towards, transform.position);
            if (TweenMath.Length(dir) < 1e-6f) return t.startValue;
            Quaternion end = TweenMath.LookRotation(dir, up);
            if (axis == AxisConstraint.None) return end;
            Vector3 s = t.startValue.eulerAngles, d = end.eulerAngles;
            return Quaternion.Euler(new Vector3(axis == AxisConstraint.X ? d.x : s.x, axis == AxisConstraint.Y ? d.y : s.y,
                axis == AxisConstraint.Z ? d.z : s.z));
        }
    }

    /// <summary>DOShakePosition: random offsets of falling (fadeOut) strength, ending back at the start position.</summary>
    internal sealed class ShakePlugin : TweenPlugin<Vector3, Vector3, NoOptions>
    {
        static readonly System.Random random = new System.Random();
        internal float strength, randomness;
        internal int vibrato;
        internal bool snapping, fadeOut;
        Vector3[] points;

        internal override void SetStartAndChange(TweenerCore<Vector3, Vector3, NoOptions> t)
        {
            t.startValue = t.getter();
            t.endValue = t.startValue;
            int count = Math.Max(2, (int)(vibrato * t.duration));
            points = new Vector3[count + 1];
            points[0] = t.startValue;
            float angle = (float)random.NextDouble() * 360f;
            for (int i = 1; i < count; i++)
            {
                float size = fadeOut ? strength * (count - i) / count : strength;
                float rad = angle * MathF.PI / 180f;
                points[i] = TweenMath.Add(t.startValue, new Vector3(MathF.Cos(rad) * size, MathF.Sin(rad) * size, 0f));
                angle += 180f + ((float)random.NextDouble() * 2f - 1f) * randomness;
            }
            points[count] = t.startValue;
        }

        internal override float Distance(TweenerCore<Vector3, Vector3, NoOptions> t)
        {
            float d = 0f;
            for (int i = 1; i < points.Length; i++) d += TweenMath.Length(TweenMath.Sub(points[i], points[i - 1]));
            return d;
        }

        internal override Vector3 Evaluate(TweenerCore<Vector3, Vector3, NoOptions> t, float e, int loopIndex)
        {
            int last = points.Length - 1;
            float p = Math.Clamp(e, 0f, 1f) * last;
            int i = Math.Min((int)p, last - 1);
            Vector3 v = TweenMath.Lerp(points[i], points[i + 1], p - i);
            return snapping ? new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z)) : v;
        }
    }

    /// <summary>Vector and quaternion arithmetic done here, on the plain fields.</summary>
    internal static class TweenMath
    {
        internal static Vector3 Add(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        internal static Vector3 Sub(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        internal static Vector3 Scale(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
        internal static float Length(Vector3 a) { return MathF.Sqrt(a.x * a.x + a.y * a.y + a.z * a.z); }
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }

        static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        static Vector3 Normalize(Vector3 a) { float l = Length(a); return l > 1e-9f ? Scale(a, 1f / l) : a; }

        internal static Quaternion Mul(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

        internal static float Angle(Quaternion a, Quaternion b)
        {
            float d = Math.Min(Math.Abs(Dot(a, b)), 1f);
            return MathF.Acos(d) * 2f * 180f / MathF.PI;
        }

        /// <summary>Spherical interpolation along the shortest arc; t outside 0..1 extrapolates (overshooting eases).</summary>
        internal static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            float d = Dot(a, b);
            if (d < 0f) { d = -d; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
            float wa, wb;
            if (d > 0.9995f) { wa = 1f - t; wb = t; }
            else
            {
                float th = MathF.Acos(d), s = MathF.Sin(th);
                wa = MathF.Sin((1f - t) * th) / s;
                wb = MathF.Sin(t * th) / s;
            }
            float x = a.x * wa + b.x * wb, y = a.y * wa + b.y * wb, z = a.z * wa + b.z * wb, w = a.w * wa + b.w * wb;
            float l = MathF.Sqrt(x * x + y * y + z * z + w * w);
            return l > 1e-9f ? new Quaternion(x / l, y / l, z / l, w / l) : a;
        }

        /// <summary>The rotation whose forward (z) axis points along forward, with its up axis toward up.</summary>
        internal static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            Vector3 f = Normalize(forward), r = Cross(up, f);
            if (Length(r) < 1e-6f) r = Cross(Math.Abs(f.y) < 0.9f ? new Vector3(0f, 1f, 0f) : new Vector3(1f, 0f, 0f), f);
            r = Normalize(r);
            Vector3 u = Cross(f, r);
            float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
            float trace = m00 + m11 + m22, s;
            if (trace > 0f)
            {
                s = MathF.Sqrt(trace + 1f) * 2f;
                return new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
            }
            if (m00 > m11 && m00 > m22)
            {
                s = MathF.Sqrt(1f + m00 - m11 - m22) * 2f;
                return new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
            }
            if (m11 > m22)
            {
                s = MathF.Sqrt(1f + m11 - m00 - m22) * 2f;
                return new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
            }
            s = MathF.Sqrt(1f + m22 - m00 - m11) * 2f;
            return new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
        }
    }
}
