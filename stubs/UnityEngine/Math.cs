// Stand-in for UnityEngine.Mathf and UnityEngine.Random (Unity's float math helpers and random numbers).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Mathf and Random wrap System.Math and a shared System.Random.
    /// </summary>
    public struct Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Infinity = float.PositiveInfinity;
        public const float NegativeInfinity = float.NegativeInfinity;
        public const float Deg2Rad = PI * 2f / 360f;
        public const float Rad2Deg = 1f / Deg2Rad;
        public static readonly float Epsilon = float.Epsilon;

        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Acos(float f) { return (float)Math.Acos(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int value) { return Math.Abs(value); }

        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }

        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        // Unity rounds with Math.Round: halves go to the even neighbour.
        public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

        public static float Clamp(float value, float min, float max) { return value < min ? min : (value > max ? max : value); }
        public static int Clamp(int value, int min, int max) { return value < min ? min : (value > max ? max : value); }
        public static float Clamp01(float value) { return value < 0f ? 0f : (value > 1f ? 1f : value); }

        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static float LerpUnclamped(float a, float b, float t) { return a + (b - a) * t; }

        public static float MoveTowards(float current, float target, float maxDelta)
        {
            if (Math.Abs(target - current) <= maxDelta) return target;
            return current + Sign(target - current) * maxDelta;
        }

        public static float Repeat(float t, float length) { return Clamp(t - Floor(t / length) * length, 0f, length); }
        public static bool Approximately(float a, float b)
        {
            return Abs(b - a) < Max(1E-06f * Max(Abs(a), Abs(b)), Epsilon * 8f);
        }
    }

    public static class Random
    {
        static System.Random sRng = new System.Random();

        /// <summary>
        /// System.Random gives a different sequence from Unity's own generator for the same seed.
        /// </summary>
        public static void InitState(int seed) { sRng = new System.Random(seed); }

        // A float in [0, 1], both ends included.
        public static float value { get { return (float)(sRng.Next(0, 0x1000001) / (double)0x1000000); } }

        // min inclusive, max inclusive.
        public static float Range(float min, float max) { return min + (max - min) * value; }

        // min inclusive, max exclusive; max < min gives a value in (max, min]; equal bounds give min.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min < max) return (int)(min + (long)(sRng.NextDouble() * ((long)max - min)));
            return (int)(min - (long)(sRng.NextDouble() * ((long)min - max)));
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float a = (float)(sRng.NextDouble() * Math.PI * 2.0);
                float r = (float)Math.Sqrt(sRng.NextDouble());
                return new Vector2(r * (float)Math.Cos(a), r * (float)Math.Sin(a));
            }
        }
        public static Vector3 onUnitSphere
        {
            get
            {
                float z = (float)(sRng.NextDouble() * 2.0 - 1.0);
                float a = (float)(sRng.NextDouble() * Math.PI * 2.0);
                float r = (float)Math.Sqrt(1.0 - z * z);
                return new Vector3(r * (float)Math.Cos(a), r * (float)Math.Sin(a), z);
            }
        }
        public static Vector3 insideUnitSphere
        {
            get { return onUnitSphere * (float)Math.Pow(sRng.NextDouble(), 1.0 / 3.0); }
        }
    }
}
