// Stand-in for DOTween's path types (PathCore.Path, Options.PathOptions) and its path plugin.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Plugins.Core.PathCore
{
    /// <summary>Waypoints joined by straight lines or a Catmull-Rom spline, walked at constant speed by arc length.</summary>
    public class Path
    {
        internal readonly PathType type;
        internal readonly int subdivisionsXSegment;
        internal readonly Vector3[] wps;
        Vector3[] points;   // points[0] is the start position
        float[] lengths;    // arc length at each sample
        Vector3[] samples;
        internal float length;

        internal Path(PathType type, Vector3[] waypoints, int subdivisionsXSegment)
        {
            this.type = type;
            this.subdivisionsXSegment = Math.Max(1, subdivisionsXSegment);
            wps = waypoints ?? new Vector3[0];
        }

        /// <summary>Builds the walked path: start position, the waypoints (offset by it when relative), and back to the start when closed.</summary>
        internal void Build(Vector3 start, bool relative, bool closed)
        {
            List<Vector3> pts = new List<Vector3> { start };
            foreach (Vector3 w in wps) pts.Add(relative ? TweenMath.Add(start, w) : w);
            if (closed && pts.Count > 1) pts.Add(start);
            points = pts.ToArray();
            int segments = Math.Max(1, points.Length - 1);
            int per = type == PathType.Linear ? 1 : subdivisionsXSegment;
            samples = new Vector3[segments * per + 1];
            lengths = new float[samples.Length];
            for (int i = 0; i < samples.Length; i++)
            {
                samples[i] = Point(i / per, (float)(i % per) / per, closed);
                if (i > 0) lengths[i] = lengths[i - 1] + TweenMath.Length(TweenMath.Sub(samples[i], samples[i - 1]));
            }
            length = lengths[lengths.Length - 1];
        }

        internal Vector3 Start { get { return points[0]; } }
        internal Vector3 End { get { return points[points.Length - 1]; } }

        Vector3 Point(int segment, float t, bool closed)
        {
            if (points.Length == 1) return points[0];
            if (segment >= points.Length - 1) return points[points.Length - 1];
            Vector3 p1 = points[segment], p2 = points[segment + 1];
            if (type == PathType.Linear) return TweenMath.Lerp(p1, p2, t);
            Vector3 p0 = Control(segment - 1, closed, p1, p2), p3 = Control(segment + 2, closed, p2, p1);
            float t2 = t * t, t3 = t2 * t;
            return new Vector3(CatmullRom(p0.x, p1.x, p2.x, p3.x, t, t2, t3), CatmullRom(p0.y, p1.y, p2.y, p3.y, t, t2, t3),
                CatmullRom(p0.z, p1.z, p2.z, p3.z, t, t2, t3));
        }

        // Beyond an open end the control point mirrors the neighbour; a closed path wraps around.
        Vector3 Control(int i, bool closed, Vector3 end, Vector3 neighbour)
        {
            if (i >= 0 && i < points.Length) return points[i];
            if (closed && points.Length > 2) return points[i < 0 ? points.Length - 2 : 1];
            return TweenMath.Sub(TweenMath.Scale(end, 2f), neighbour);
        }

        static float CatmullRom(float p0, float p1, float p2, float p3, float t, float t2, float t3)
        {
            return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }

        /// <summary>The point at fraction perc (0..1) of the path's length.</summary>
        internal Vector3 PointAt(float perc)
        {
            if (samples.Length == 1 || length <= 0f) return samples[samples.Length - 1];
            float d = Math.Clamp(perc, 0f, 1f) * length;
            int hi = Array.BinarySearch(lengths, d);
            if (hi >= 0) return samples[hi];
            hi = Math.Min(~hi, samples.Length - 1);
            int lo = hi - 1;
            float span = lengths[hi] - lengths[lo];
            return TweenMath.Lerp(samples[lo], samples[hi], span > 0f ? (d - lengths[lo]) / span : 0f);
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    /// <summary>
    /// DOTween's PathOptions also holds orientation settings such as orientType, lookAhead and
    /// lockRotationAxis; this one keeps only the mode, closing and the position lock, and the path
    /// plugin here only sets positions, never rotation.
    /// </summary>
    public struct PathOptions
    {
        public PathMode mode;
        public bool isClosedPath;
        public AxisConstraint lockPositionAxis;
    }
}

namespace DG.Tweening
{
    internal sealed class PathPlugin : TweenPlugin<Vector3, Path, PathOptions>
    {
        internal override void SetStartAndChange(TweenerCore<Vector3, Path, PathOptions> t)
        {
            Vector3 start = t.getter();
            t.endValue.Build(start, t.isRelative, t.plugOptions.isClosedPath);
            t.changeValue = t.endValue;
        }

        internal override float Distance(TweenerCore<Vector3, Path, PathOptions> t) { return t.endValue.length; }

        internal override Vector3 Evaluate(TweenerCore<Vector3, Path, PathOptions> t, float e, int loopIndex)
        {
            Path p = t.endValue;
            Vector3 v = p.PointAt(e);
            if (loopIndex != 0) v = TweenMath.Add(v, TweenMath.Scale(TweenMath.Sub(p.End, p.Start), loopIndex));
            AxisConstraint lockAxis = t.plugOptions.lockPositionAxis;
            if (lockAxis != AxisConstraint.None)
            {
                Vector3 s = p.Start;
                v = new Vector3((lockAxis & AxisConstraint.X) != 0 ? s.x : v.x, (lockAxis & AxisConstraint.Y) != 0 ? s.y : v.y,
                    (lockAxis & AxisConstraint.Z) != 0 ? s.z : v.z);
            }
            return v;
        }
    }
}
