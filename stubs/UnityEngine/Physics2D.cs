// Stand-in for Unity's 2D physics: box colliders placed by their transforms, overlap and line queries with layer masks, and trigger/collision messages when colliders start, keep and stop overlapping (no forces or bodies).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        internal static readonly List<Collider2D> s_Enabled = new List<Collider2D>();

        [SerializeField] internal bool m_IsTrigger;
        [SerializeField] internal Vector2 m_Offset;

        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }
        public Vector2 offset { get => m_Offset; set => m_Offset = value; }

        // The collider's outline in world space.
        internal abstract Shape2D Shape();

        void OnEnable()
        {
            if (!s_Enabled.Contains(this)) s_Enabled.Add(this);
        }

        void OnDisable() => s_Enabled.Remove(this);

        internal static IEnumerable<Collider2D> InLayers(int layerMask)
            => s_Enabled.ToArray().Where(c => c.isActiveAndEnabled && (layerMask & (1 << c.gameObject.layer)) != 0);
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] internal Vector2 m_Size = Vector2.one;

        public Vector2 size { get => m_Size; set => m_Size = value; }

        internal override Shape2D Shape()
        {
            Vector2 h = m_Size * 0.5f;
            return Shape2D.Polygon(
                transform.TransformPoint(m_Offset + new Vector2(-h.x, -h.y)),
                transform.TransformPoint(m_Offset + new Vector2(h.x, -h.y)),
                transform.TransformPoint(m_Offset + new Vector2(h.x, h.y)),
                transform.TransformPoint(m_Offset + new Vector2(-h.x, h.y)));
        }
    }

    // What a collider receives in OnCollisionEnter2D/Stay2D/Exit2D: the other collider and its object.
    public class Collision2D
    {
        internal Collision2D(Collider2D other) { collider = other; }

        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        internal RaycastHit2D(Collider2D collider, float distance)
        {
            this.collider = collider;
            m_Distance = distance;
        }

        internal readonly float m_Distance;

        public Collider2D collider { get; }
    }

    public static class Physics2D
    {
        static readonly Contacts s_Contacts = new Contacts();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
            => OverlapCircleAll(point, radius, layerMask).FirstOrDefault();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
            => Overlapping(Shape2D.Circle(point, radius), layerMask);

        // The area is the box with the two given corners, in either order.
        public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask)
            => OverlapAreaAll(pointA, pointB, layerMask).FirstOrDefault();

        public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask)
        {
            Vector2 min = Vector2.Min(pointA, pointB), max = Vector2.Max(pointA, pointB);
            return Overlapping(Shape2D.Polygon(min, new Vector2(max.x, min.y), max, new Vector2(min.x, max.y)), layerMask);
        }

        // The nearest collider the line from start to end meets; a collider holding start is met at start.
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            var hits = LinecastAll(start, end, layerMask);
            return hits.Length > 0 ? hits[0] : default;
        }

        // Every collider the line meets, nearest first.
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask)
        {
            var hits = new List<RaycastHit2D>();
            foreach (var c in Collider2D.InLayers(layerMask))
            {
                if (!c.Shape().Cast(start, end, out float fraction)) continue;
                hits.Add(new RaycastHit2D(c, fraction * Vector2.Distance(start, end)));
            }
            return hits.OrderBy(h => h.m_Distance).ToArray();
        }

        static Collider2D[] Overlapping(Shape2D area, int layerMask)
            => Collider2D.InLayers(layerMask).Where(c => c.Shape().Overlaps(area)).ToArray();

        // Called by the frame loop once a frame.
        internal static void SendContactMessages()
        {
            // These messages come once per rendered frame here, while Unity sends them after each
            // fixed physics step.
            var colliders = Collider2D.s_Enabled.Where(c => c.isActiveAndEnabled).ToArray();
            var shapes = colliders.ToDictionary(c => c, c => c.Shape());
            s_Contacts.Update(colliders, (a, b) => shapes[a].Overlaps(shapes[b]));
        }
    }

    // A convex outline in the xy plane: a polygon (corners in order, either way round), as every collider is, or a circle, as a query area may be.
    internal readonly struct Shape2D
    {
        readonly Vector2[] m_Points;
        readonly Vector2 m_Center;
        readonly float m_Radius;

        Shape2D(Vector2[] points, Vector2 center, float radius)
        {
            m_Points = points;
            m_Center = center;
            m_Radius = radius;
        }

        internal static Shape2D Polygon(params Vector2[] points) => new Shape2D(points, default, 0f);
        internal static Shape2D Circle(Vector2 center, float radius) => new Shape2D(null, center, radius);

        bool IsCircle => m_Points == null;

        // The polygon's bounding box.
        Rect Box
        {
            get
            {
                Vector2 min = m_Points[0], max = m_Points[0];
                foreach (var p in m_Points)
                {
                    min = Vector2.Min(min, p);
                    max = Vector2.Max(max, p);
                }
                return new Rect(min, max - min);
            }
        }

        static float Cross(Vector2 a, Vector2 b) => a.x * b.y - a.y * b.x;

        // Whether the polygon holds p.
        internal bool Contains(Vector2 p)
        {
            Rect box = Box;
            if (p.x < box.xMin || p.x > box.xMax || p.y < box.yMin || p.y > box.yMax) return false;
            bool anyPositive = false, anyNegative = false;
            for (int i = 0; i < m_Points.Length; i++)
            {
                Vector2 a = m_Points[i], b = m_Points[(i + 1) % m_Points.Length];
                float side = Cross(b - a, p - a);
                if (side > 1e-6f) anyPositive = true;
                if (side < -1e-6f) anyNegative = true;
            }
            return !(anyPositive && anyNegative);
        }

        // Whether this polygon and the other shape (a polygon or a circle) meet.
        internal bool Overlaps(Shape2D other)
        {
            if (other.IsCircle)
            {
                if (Contains(other.m_Center)) return true;
                for (int i = 0; i < m_Points.Length; i++)
                {
                    if (DistanceToSegment(other.m_Center, m_Points[i], m_Points[(i + 1) % m_Points.Length]) <= other.m_Radius) return true;
                }
                return false;
            }
            return !Separates(m_Points, other.m_Points) && !Separates(other.m_Points, m_Points);
        }

        // True when one of a's edges is a line with all of b on its far side.
        static bool Separates(Vector2[] a, Vector2[] b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                Vector2 edge = a[(i + 1) % a.Length] - a[i];
                var axis = new Vector2(-edge.y, edge.x);
                if (axis.sqrMagnitude < 1e-12f) continue;
                float aMin = float.MaxValue, aMax = float.MinValue, bMin = float.MaxValue, bMax = float.MinValue;
                foreach (var p in a)
                {
                    float d = Vector2.Dot(axis, p);
                    aMin = Math.Min(aMin, d);
                    aMax = Math.Max(aMax, d);
                }
                foreach (var p in b)
                {
                    float d = Vector2.Dot(axis, p);
                    bMin = Math.Min(bMin, d);
                    bMax = Math.Max(bMax, d);
                }
                if (aMax < bMin || bMax < aMin) return true;
            }
            return false;
        }

        static float DistanceToSegment(Vector2 p, Vector2 a, Vector2 b)
        {
            Vector2 ab = b - a;
            float t = ab.sqrMagnitude > 0f ? Mathf.Clamp01(Vector2.Dot(p - a, ab) / ab.sqrMagnitude) : 0f;
            return Vector2.Distance(p, a + ab * t);
        }

        // Where, as a fraction from 0 (from) to 1 (to), the line first touches the polygon.
        internal bool Cast(Vector2 from, Vector2 to, out float fraction)
        {
            fraction = 0f;
            if (Contains(from)) return true;
            Vector2 d = to - from;
            float best = float.MaxValue;
            for (int i = 0; i < m_Points.Length; i++)
            {
                Vector2 a = m_Points[i], e = m_Points[(i + 1) % m_Points.Length] - a;
                float denom = Cross(d, e);
                if (Math.Abs(denom) < 1e-12f) continue;
                float t = Cross(a - from, e) / denom;
                float u = Cross(a - from, d) / denom;
                if (t >= 0f && t <= 1f && u >= 0f && u <= 1f) best = Math.Min(best, t);
            }
            if (best == float.MaxValue) return false;
            fraction = best;
            return true;
        }
    }

    // Tracks which colliders overlap from frame to frame and sends the Enter, Stay and Exit messages to both objects of each pair.
    internal sealed class Contacts
    {
        Dictionary<(int, int), (Collider2D a, Collider2D b, bool trigger)> m_Pairs = new Dictionary<(int, int), (Collider2D, Collider2D, bool)>();

        /// <summary>
        /// Every overlapping pair on different objects gets messages here. Unity sends them only
        /// when a Rigidbody2D is on one of the pair.
        /// </summary>
        internal void Update(IList<Collider2D> colliders, Func<Collider2D, Collider2D, bool> overlap)
        {
            var now = new Dictionary<(int, int), (Collider2D a, Collider2D b, bool trigger)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject) continue;
                    if (!overlap(a, b)) continue;
                    int ia = a.GetInstanceID(), ib = b.GetInstanceID();
                    now[ia < ib ? (ia, ib) : (ib, ia)] = (a, b, a.isTrigger || b.isTrigger);
                }
            }
            var before = m_Pairs;
            m_Pairs = now;
            foreach (var pair in before)
            {
                if (!now.TryGetValue(pair.Key, out var still) || still.trigger != pair.Value.trigger) Send(pair.Value, "Exit");
            }
            foreach (var pair in now)
            {
                bool kept = before.TryGetValue(pair.Key, out var old) && old.trigger == pair.Value.trigger;
                Send(pair.Value, kept ? "Stay" : "Enter");
            }
        }

        static void Send((Collider2D a, Collider2D b, bool trigger) pair, string phase)
        {
            string message = (pair.trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            Tell(pair.a, pair.b, message, pair.trigger);
            Tell(pair.b, pair.a, message, pair.trigger);
        }

        static void Tell(Collider2D self, Collider2D other, string message, bool trigger)
        {
            GameObject go = self.gameObject;
            if (go == null || go.m_Destroyed) return;
            Messages.Send(go, message, trigger ? other : new Collision2D(other));
        }
    }
}
