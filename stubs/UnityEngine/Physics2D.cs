// Stand-in for Unity's 2D physics: Physics2D, Rigidbody2D, the Collider2D family, Collision2D, ContactPoint2D, RaycastHit2D, LayerMask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }

    [Serializable]
    public struct LayerMask
    {
        // The project's layer table (Tags and Layers settings): Unity's built-in layers plus the ones the game names.
        static readonly string[] s_Names = BuildNames();
        static string[] BuildNames()
        {
            string[] n = new string[32];
            n[0] = "Default"; n[1] = "TransparentFX"; n[2] = "Ignore Raycast"; n[4] = "Water"; n[5] = "UI";
            n[8] = "Enemy"; n[9] = "Bomb";
            return n;
        }

        [SerializeField] int m_Mask;
        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < 32; i++) if (s_Names[i] != null && s_Names[i] == layerName) return i;
            return -1;
        }
    }

    public class Rigidbody2D : Component
    {
        Vector2 m_Velocity;
        RigidbodyConstraints2D m_Constraints;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public float gravityScale = 1f;
        public bool simulated = true;

        public RigidbodyConstraints2D constraints { get { return m_Constraints; } set { m_Constraints = value; m_Velocity = Constrain(m_Velocity); } }
        public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = bodyType == RigidbodyType2D.Static ? Vector2.zero : Constrain(value); } }
        public Vector2 position { get { return transform.position; } set { Vector3 p = transform.position; transform.position = new Vector3(value.x, value.y, p.z); } }

        Vector2 Constrain(Vector2 v)
        {
            if ((m_Constraints & RigidbodyConstraints2D.FreezePositionX) != 0) v.x = 0f;
            if ((m_Constraints & RigidbodyConstraints2D.FreezePositionY) != 0) v.y = 0f;
            return v;
        }

        // One physics step of motion: gravity for dynamic bodies, then the velocity moves the transform.
        internal void Step(float dt)
        {
            if (bodyType == RigidbodyType2D.Static) return;
            if (bodyType == RigidbodyType2D.Dynamic) m_Velocity = Constrain(m_Velocity + Physics2D.gravity * (gravityScale * dt));
            if (m_Velocity.x != 0f || m_Velocity.y != 0f) position = position + m_Velocity * dt;
        }
    }

    public class Collider2D : Behaviour
    {
        Vector2 m_Offset;
        public bool isTrigger;
        public Vector2 offset { get { return m_Offset; } set { m_Offset = value; } }

        public Rigidbody2D attachedRigidbody { get { return gameObject == null ? null : gameObject.GetComponentInParent<Rigidbody2D>(); } }
        public Bounds bounds
        {
            get
            {
                Shape2D s = WorldShape();
                if (s == null) return new Bounds(transform.position, Vector3.zero);
                Vector2 mn, mx; s.GetAabb(out mn, out mx);
                return new Bounds(new Vector3((mn.x + mx.x) * 0.5f, (mn.y + mx.y) * 0.5f, transform.position.z), new Vector3(mx.x - mn.x, mx.y - mn.y, 0f));
            }
        }

        // The collider's outline in world space (null when it has no area).
        internal virtual Shape2D WorldShape() { return null; }
        internal Vector2 WorldPoint(Vector2 local) { return transform.TransformPoint(new Vector3(local.x + m_Offset.x, local.y + m_Offset.y, 0f)); }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Shape2D WorldShape()
        {
            Vector3 s = transform.lossyScale;
            return Shape2D.Circle(WorldPoint(Vector2.zero), radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Shape2D WorldShape()
        {
            float hx = size.x * 0.5f, hy = size.y * 0.5f;
            return Shape2D.Polygon(new[] { WorldPoint(new Vector2(-hx, -hy)), WorldPoint(new Vector2(hx, -hy)), WorldPoint(new Vector2(hx, hy)), WorldPoint(new Vector2(-hx, hy)) });
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        Vector2[] m_Points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        public Vector2[] points { get { return (Vector2[])m_Points.Clone(); } set { m_Points = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }
        internal override Shape2D WorldShape()
        {
            if (m_Points.Length < 3) return null;
            Vector2[] w = new Vector2[m_Points.Length];
            for (int i = 0; i < w.Length; i++) w[i] = WorldPoint(m_Points[i]);
            return Shape2D.Polygon(w);
        }
    }

    public struct ContactPoint2D
    {
        internal Vector2 m_Point, m_Normal;
        internal Collider2D m_Collider, m_OtherCollider;
        public Vector2 point { get { return m_Point; } }
        public Vector2 normal { get { return m_Normal; } }
        public Collider2D collider { get { return m_Collider; } }
        public Collider2D otherCollider { get { return m_OtherCollider; } }
    }

    public class Collision2D
    {
        internal Collider2D m_Collider, m_OtherCollider;
        internal ContactPoint2D[] m_Contacts;
        /// <summary>
        /// MakeCollision fills this in, but no property exposes it, while Unity's Collision2D
        /// offers it as relativeVelocity.
        /// </summary>
        internal Vector2 m_RelativeVelocity;

        public Collider2D collider { get { return m_Collider; } }
        public Collider2D otherCollider { get { return m_OtherCollider; } }
        public Rigidbody2D rigidbody { get { return m_Collider == null ? null : m_Collider.attachedRigidbody; } }
        public GameObject gameObject { get { Rigidbody2D rb = rigidbody; return rb != null ? rb.gameObject : (m_Collider == null ? null : m_Collider.gameObject); } }
        public Transform transform { get { GameObject go = gameObject; return go == null ? null : go.transform; } }
        public ContactPoint2D[] contacts { get { return m_Contacts; } }
    }

    public struct RaycastHit2D
    {
        internal Vector2 m_Centroid, m_Point, m_Normal;
        internal float m_Distance, m_Fraction;
        internal Collider2D m_Collider;

        public Vector2 point { get { return m_Point; } }
        public Vector2 normal { get { return m_Normal; } }
        public float distance { get { return m_Distance; } }
        public float fraction { get { return m_Fraction; } }
        public Collider2D collider { get { return m_Collider; } }
        public Rigidbody2D rigidbody { get { return m_Collider == null ? null : m_Collider.attachedRigidbody; } }
        public Transform transform { get { Rigidbody2D rb = rigidbody; return rb != null ? rb.transform : (m_Collider == null ? null : m_Collider.transform); } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.m_Collider != null; }
    }

    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        public static Vector2 gravity = new Vector2(0f, -9.81f);
        public static bool queriesHitTriggers = true;

        // The layer collision matrix (Physics 2D settings): bit j of s_Ignore[i] set = layers i and j never touch.
        static readonly int[] s_Ignore = new int[32];
        public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            if (layer1 < 0 || layer1 > 31 || layer2 < 0 || layer2 > 31) throw new ArgumentOutOfRangeException("layer", "Layer numbers must be between 0 and 31.");
            if (ignore) { s_Ignore[layer1] |= 1 << layer2; s_Ignore[layer2] |= 1 << layer1; }
            else { s_Ignore[layer1] &= ~(1 << layer2); s_Ignore[layer2] &= ~(1 << layer1); }
        }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return (s_Ignore[layer1 & 31] & (1 << (layer2 & 31))) != 0; }

        sealed class Touch { public Collider2D a, b; public bool trigger; public bool seen; }
        static readonly Dictionary<long, Touch> s_Touching = new Dictionary<long, Touch>();
        // Forgets which pairs were touching (a fresh player process); EngineLoop.Reset calls it.
        internal static void ResetState() { s_Touching.Clear(); }

        // One fixed step: moves rigidbodies, then finds every touching collider pair and sends
        // OnTrigger*2D / OnCollision*2D (Enter, Stay, Exit) to both sides.
        public static bool Simulate(float step)
        {
            if (step < 0f) return false;
            // Bodies move only by their velocity and gravity here. Overlapping non-trigger
            // colliders get their messages but are never pushed apart, and no velocity changes.
            // Unity instead resolves the contact and changes the bodies' velocities.
            foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
                if (rb.simulated) rb.Step(step);

            List<Collider2D> cols = new List<Collider2D>();
            List<Shape2D> shapes = new List<Shape2D>();
            List<Rigidbody2D> bodies = new List<Rigidbody2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!c.isActiveAndEnabled) continue;
                Rigidbody2D rb = c.attachedRigidbody;
                if (rb != null && !rb.simulated) continue;
                Shape2D s = c.WorldShape();
                if (s == null) continue;
                cols.Add(c); shapes.Add(s); bodies.Add(rb);
            }

            List<KeyValuePair<string, KeyValuePair<Collider2D, Collider2D>>> sends = new List<KeyValuePair<string, KeyValuePair<Collider2D, Collider2D>>>();
            List<Vector2> points = new List<Vector2>();
            foreach (Touch t in s_Touching.Values) t.seen = false;
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    Rigidbody2D ra = bodies[i], rbb = bodies[j];
                    if (ra == null && rbb == null) continue;
                    if (ra != null && (object)ra == rbb) continue;
                    if (GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && !IsDynamic(ra) && !IsDynamic(rbb)) continue;
                    if (!shapes[i].AabbOverlaps(shapes[j]) || !shapes[i].Overlaps(shapes[j])) continue;

                    long key = Key(a, b);
                    Touch t;
                    if (s_Touching.TryGetValue(key, out t) && t.trigger != trigger)
                    {
                        Queue(sends, t.trigger ? "OnTriggerExit2D" : "OnCollisionExit2D", t.a, t.b);
                        s_Touching.Remove(key);
                        t = null;
                    }
                    if (t == null)
                    {
                        t = new Touch { a = a, b = b, trigger = trigger };
                        s_Touching[key] = t;
                        Queue(sends, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", a, b);
                    }
                    else Queue(sends, trigger ? "OnTriggerStay2D" : "OnCollisionStay2D", a, b);
                    t.seen = true;
                }
            }
            List<long> gone = new List<long>();
            foreach (KeyValuePair<long, Touch> kv in s_Touching)
                if (!kv.Value.seen) { gone.Add(kv.Key); Queue(sends, kv.Value.trigger ? "OnTriggerExit2D" : "OnCollisionExit2D", kv.Value.a, kv.Value.b); }
            foreach (long k in gone) s_Touching.Remove(k);

            // Exits first, then enters and stays, each message to both objects.
            List<KeyValuePair<string, KeyValuePair<Collider2D, Collider2D>>> ordered = sends.FindAll(x => x.Key.EndsWith("Exit2D"));
            ordered.AddRange(sends.FindAll(x => !x.Key.EndsWith("Exit2D")));
            foreach (KeyValuePair<string, KeyValuePair<Collider2D, Collider2D>> s in ordered)
            {
                Collider2D a = s.Value.Key, b = s.Value.Value;
                bool trigger = s.Key.StartsWith("OnTrigger");
                if (trigger) { Deliver(a, s.Key, b); Deliver(b, s.Key, a); }
                else
                {
                    Vector2 p, n;
                    // Each collision here carries exactly one contact point, built from the
                    // shapes' overlap. Unity can report more than one contact point for a pair of
                    // polygons.
                    ContactOf(a, b, out p, out n);
                    Deliver(a, s.Key, MakeCollision(a, b, p, n));
                    Deliver(b, s.Key, MakeCollision(b, a, p, -n));
                }
            }
            return true;
        }

        static void Queue(List<KeyValuePair<string, KeyValuePair<Collider2D, Collider2D>>> sends, string msg, Collider2D a, Collider2D b)
        {
            sends.Add(new KeyValuePair<string, KeyValuePair<Collider2D, Collider2D>>(msg, new KeyValuePair<Collider2D, Collider2D>(a, b)));
        }
        static bool IsDynamic(Rigidbody2D rb) { return rb != null && rb.bodyType == RigidbodyType2D.Dynamic; }
        static long Key(Collider2D a, Collider2D b)
        {
            long x = (uint)a.GetInstanceID(), y = (uint)b.GetInstanceID();
            return x < y ? (x << 32) | y : (y << 32) | x;
        }

        // Unity sends the message to the collider's object and, if different, to its rigidbody's object.
        static void Deliver(Collider2D self, string msg, object arg)
        {
            if (self == null) return;
            GameObject go = self.gameObject;
            go.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
            Rigidbody2D rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != go && rb.gameObject != null) rb.gameObject.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
        }

        static void ContactOf(Collider2D a, Collider2D b, out Vector2 point, out Vector2 normal)
        {
            Shape2D sa = a == null ? null : a.WorldShape(), sb = b == null ? null : b.WorldShape();
            if (sa == null || sb == null) { point = a != null ? (Vector2)a.transform.position : (b != null ? (Vector2)b.transform.position : Vector2.zero); normal = Vector2.up; return; }
            point = sa.ContactPoint(sb);
            Vector2 d = sa.Center - sb.Center;
            normal = d.sqrMagnitude > 1e-12f ? d.normalized : Vector2.up;
        }

        static Collision2D MakeCollision(Collider2D self, Collider2D other, Vector2 point, Vector2 normal)
        {
            Rigidbody2D rs = self == null ? null : self.attachedRigidbody, ro = other == null ? null : other.attachedRigidbody;
            Vector2 vs = rs != null ? rs.velocity : Vector2.zero, vo = ro != null ? ro.velocity : Vector2.zero;
            ContactPoint2D cp = new ContactPoint2D { m_Point = point, m_Normal = normal, m_Collider = self, m_OtherCollider = other };
            return new Collision2D { m_Collider = other, m_OtherCollider = self, m_Contacts = new[] { cp }, m_RelativeVelocity = vo - vs };
        }

        // Sweeps a box rotated by angle (degrees) from origin along direction and returns every collider it touches, nearest first.
        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction) { return BoxCastAll(origin, size, angle, direction, Mathf.Infinity, DefaultRaycastLayers); }
        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance) { return BoxCastAll(origin, size, angle, direction, distance, DefaultRaycastLayers); }
        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            Vector2 dir = direction.sqrMagnitude > 1e-12f ? direction.normalized : Vector2.zero;
            if (float.IsNaN(distance) || distance < 0f) distance = 0f;
            if (float.IsInfinity(distance)) distance = 100000f;
            float hx = Math.Abs(size.x) * 0.5f, hy = Math.Abs(size.y) * 0.5f;
            float rad = angle * Mathf.Deg2Rad, cs = (float)Math.Cos(rad), sn = (float)Math.Sin(rad);
            Vector2[] local = { new Vector2(-hx, -hy), new Vector2(hx, -hy), new Vector2(hx, hy), new Vector2(-hx, hy) };
            Func<float, Shape2D> boxAt = t =>
            {
                Vector2[] w = new Vector2[4];
                for (int i = 0; i < 4; i++) w[i] = new Vector2(origin.x + dir.x * t + local[i].x * cs - local[i].y * sn, origin.y + dir.y * t + local[i].x * sn + local[i].y * cs);
                return Shape2D.Polygon(w);
            };
            Shape2D start = boxAt(0f), end = boxAt(distance);
            Vector2 smn, smx, emn, emx;
            start.GetAabb(out smn, out smx); end.GetAabb(out emn, out emx);
            Vector2 sweepMin = new Vector2(Math.Min(smn.x, emn.x), Math.Min(smn.y, emn.y)), sweepMax = new Vector2(Math.Max(smx.x, emx.x), Math.Max(smx.y, emx.y));
            float stepLen = Math.Max(Math.Min(hx, hy), 0.01f);
            int steps = Math.Min((int)Math.Ceiling(distance / stepLen), 4096);

            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!c.isActiveAndEnabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.isTrigger && !queriesHitTriggers) continue;
                Shape2D s = c.WorldShape();
                if (s == null) continue;
                Vector2 mn, mx; s.GetAabb(out mn, out mx);
                if (mx.x < sweepMin.x || mn.x > sweepMax.x || mx.y < sweepMin.y || mn.y > sweepMax.y) continue;
                float hitT = -1f;
                if (start.Overlaps(s)) hitT = 0f;
                else
                {
                    for (int k = 1; k <= steps && hitT < 0f; k++)
                    {
                        float t = distance * k / Math.Max(steps, 1);
                        if (!boxAt(t).Overlaps(s)) continue;
                        float lo = distance * (k - 1) / Math.Max(steps, 1), hi = t;
                        for (int it = 0; it < 16; it++) { float mid = (lo + hi) * 0.5f; if (boxAt(mid).Overlaps(s)) hi = mid; else lo = mid; }
                        hitT = hi;
                    }
                }
                if (hitT < 0f) continue;
                Shape2D at = boxAt(hitT);
                Vector2 p = at.ContactPoint(s), nrm = at.Center - p;
                hits.Add(new RaycastHit2D
                {
                    m_Centroid = at.Center, m_Point = p, m_Normal = nrm.sqrMagnitude > 1e-12f ? nrm.normalized : -dir,
                    m_Distance = hitT, m_Fraction = distance > 0f ? hitT / distance : 0f, m_Collider = c
                });
            }
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            return hits.ToArray();
        }
    }

    // World-space outline of a collider: a circle or a closed polygon (convex or not).
    internal sealed class Shape2D
    {
        public bool isCircle;
        public Vector2 c;
        public float r;
        public Vector2[] pts;

        public static Shape2D Circle(Vector2 center, float radius) { return new Shape2D { isCircle = true, c = center, r = radius }; }
        public static Shape2D Polygon(Vector2[] points)
        {
            Vector2 sum = Vector2.zero;
            foreach (Vector2 p in points) sum += p;
            return new Shape2D { pts = points, c = sum / points.Length };
        }
        public Vector2 Center { get { return c; } }

        public void GetAabb(out Vector2 mn, out Vector2 mx)
        {
            if (isCircle) { mn = new Vector2(c.x - r, c.y - r); mx = new Vector2(c.x + r, c.y + r); return; }
            float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
            foreach (Vector2 p in pts) { x0 = Math.Min(x0, p.x); y0 = Math.Min(y0, p.y); x1 = Math.Max(x1, p.x); y1 = Math.Max(y1, p.y); }
            mn = new Vector2(x0, y0); mx = new Vector2(x1, y1);
        }
        public bool AabbOverlaps(Shape2D o)
        {
            Vector2 a0, a1, b0, b1; GetAabb(out a0, out a1); o.GetAabb(out b0, out b1);
            return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y;
        }

        public bool Contains(Vector2 p)
        {
            if (isCircle) return (p - c).sqrMagnitude <= r * r;
            bool inside = false;
            for (int i = 0, j = pts.Length - 1; i < pts.Length; j = i++)
                if ((pts[i].y > p.y) != (pts[j].y > p.y) && p.x < (pts[j].x - pts[i].x) * (p.y - pts[i].y) / (pts[j].y - pts[i].y) + pts[i].x) inside = !inside;
            return inside;
        }

        public bool Overlaps(Shape2D o)
        {
            if (isCircle && o.isCircle) { float rr = r + o.r; return (c - o.c).sqrMagnitude <= rr * rr; }
            if (isCircle) return o.Overlaps(this);
            if (o.isCircle)
            {
                if (Contains(o.c)) return true;
                return (ClosestOnEdges(o.c) - o.c).sqrMagnitude <= o.r * o.r;
            }
            for (int i = 0; i < pts.Length; i++)
                for (int j = 0; j < o.pts.Length; j++)
                {
                    Vector2 x;
                    if (SegmentHit(pts[i], pts[(i + 1) % pts.Length], o.pts[j], o.pts[(j + 1) % o.pts.Length], out x)) return true;
                }
            return Contains(o.pts[0]) || o.Contains(pts[0]);
        }

        // A point where the two shapes meet: the middle of the overlap for circles, the nearest point of the
        // polygon's edge (or the circle's centre inside it), else the mean of edge crossings and contained corners.
        public Vector2 ContactPoint(Shape2D o)
        {
            if (isCircle && o.isCircle)
            {
                Vector2 d = o.c - c; float len = d.magnitude;
                if (len < 1e-6f) return c;
                float overlap = r + o.r - len;
                return c + d / len * (r - overlap * 0.5f);
            }
            if (isCircle) return o.ContactPoint(this);
            if (o.isCircle) return Contains(o.c) ? o.c : ClosestOnEdges(o.c);
            Vector2 sum = Vector2.zero; int n = 0;
            for (int i = 0; i < pts.Length; i++)
                for (int j = 0; j < o.pts.Length; j++)
                {
                    Vector2 x;
                    if (SegmentHit(pts[i], pts[(i + 1) % pts.Length], o.pts[j], o.pts[(j + 1) % o.pts.Length], out x)) { sum += x; n++; }
                }
            foreach (Vector2 p in pts) if (o.Contains(p)) { sum += p; n++; }
            foreach (Vector2 p in o.pts) if (Contains(p)) { sum += p; n++; }
            return n > 0 ? sum / n : (c + o.c) * 0.5f;
        }

        Vector2 ClosestOnEdges(Vector2 p)
        {
            Vector2 best = pts[0]; float bestD = float.MaxValue;
            for (int i = 0; i < pts.Length; i++)
            {
                Vector2 a = pts[i], b = pts[(i + 1) % pts.Length], ab = b - a;
                float l2 = ab.sqrMagnitude;
                float t = l2 > 0f ? Mathf.Clamp01(Vector2.Dot(p - a, ab) / l2) : 0f;
                Vector2 q = a + ab * t;
                float d = (q - p).sqrMagnitude;
                if (d < bestD) { bestD = d; best = q; }
            }
            return best;
        }

        static bool SegmentHit(Vector2 p1, Vector2 p2, Vector2 q1, Vector2 q2, out Vector2 at)
        {
            at = Vector2.zero;
            Vector2 r = p2 - p1, s = q2 - q1;
            float den = r.x * s.y - r.y * s.x;
            Vector2 qp = q1 - p1;
            if (Math.Abs(den) < 1e-12f)
            {
                if (Math.Abs(qp.x * r.y - qp.y * r.x) > 1e-9f) return false;
                float rr = Vector2.Dot(r, r);
                if (rr < 1e-12f) return false;
                float t0 = Vector2.Dot(qp, r) / rr, t1 = t0 + Vector2.Dot(s, r) / rr;
                float lo = Math.Max(0f, Math.Min(t0, t1)), hi = Math.Min(1f, Math.Max(t0, t1));
                if (lo > hi) return false;
                at = p1 + r * ((lo + hi) * 0.5f);
                return true;
            }
            float t = (qp.x * s.y - qp.y * s.x) / den, u = (qp.x * r.y - qp.y * r.x) / den;
            if (t < 0f || t > 1f || u < 0f || u > 1f) return false;
            at = p1 + r * t;
            return true;
        }
    }
}
