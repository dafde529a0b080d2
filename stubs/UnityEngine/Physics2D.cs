// Stand-in for Unity's 2D physics: Collider2D, BoxCollider2D, CircleCollider2D, Rigidbody2D, Physics2D, RaycastHit2D, and the
// 3D Collider/BoxCollider the scripts only switch on and off. Plain and axis-aligned: shapes take the transform's position and
// lossy scale (rotation is ignored); a body moves by velocity each step; gravity is kept as state but not applied (the game is
// top-down and every script sets velocities itself); trigger overlaps call OnTriggerEnter2D once per contact.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        [SerializeField] private bool m_IsTrigger;
        [SerializeField] private Vector2 m_Offset;

        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }
        public Vector2 offset { get => m_Offset; set => m_Offset = value; }

        /// <summary>The Rigidbody2D on this object or the nearest parent.</summary>
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        /// <summary>World-space bounds (axis-aligned).</summary>
        public Bounds bounds => new Bounds(WorldCenter, WorldExtents * 2f);

        public bool OverlapPoint(Vector2 point)
        {
            Vector2 c = WorldCenter;
            float r = WorldRadius;
            if (r >= 0f) return (point - c).sqrMagnitude <= r * r;
            Vector2 e = WorldExtents;
            return Math.Abs(point.x - c.x) <= e.x && Math.Abs(point.y - c.y) <= e.y;
        }

        internal Vector2 WorldCenter
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return (Vector2)transform.position + new Vector2(m_Offset.x * s.x, m_Offset.y * s.y);
            }
        }

        /// <summary>Half size of the world-space box (for a circle: radius on both axes).</summary>
        internal virtual Vector2 WorldExtents => Vector2.zero;

        /// <summary>World radius for a circle, negative for a box.</summary>
        internal virtual float WorldRadius => -1f;

        internal override void OnEngineAdded()
        {
            base.OnEngineAdded();
            Physics2D.Register(this);
        }

        internal override void OnEngineRemoved()
        {
            Physics2D.Unregister(this);
            base.OnEngineRemoved();
        }
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 m_Size = new Vector2(1f, 1f);

        public Vector2 size { get => m_Size; set => m_Size = value; }

        internal override Vector2 WorldExtents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(m_Size.x * s.x) / 2f, Math.Abs(m_Size.y * s.y) / 2f);
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        [SerializeField] private float m_Radius = 0.5f;

        public float radius { get => m_Radius; set => m_Radius = value; }

        internal override float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return m_Radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }

        internal override Vector2 WorldExtents { get { float r = WorldRadius; return new Vector2(r, r); } }
    }

    public class Rigidbody2D : Component
    {
        [SerializeField] private bool m_IsKinematic;
        [SerializeField] private float m_GravityScale = 1f;
        private Vector2 m_Velocity;

        /// <summary>World units per second; Physics2D.Step moves the body by velocity * Time.deltaTime.</summary>
        public Vector2 velocity { get => m_Velocity; set => m_Velocity = value; }
        public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }
        /// <summary>Kept as state only: no gravity is applied.</summary>
        public float gravityScale { get => m_GravityScale; set => m_GravityScale = value; }

        internal override void OnEngineAdded()
        {
            base.OnEngineAdded();
            Physics2D.Register(this);
        }

        internal override void OnEngineRemoved()
        {
            Physics2D.Unregister(this);
            base.OnEngineRemoved();
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);   // all but "Ignore Raycast"

        private static readonly List<Collider2D> s_Colliders = new List<Collider2D>();
        private static readonly List<Rigidbody2D> s_Bodies = new List<Rigidbody2D>();
        private static HashSet<long> s_Contacts = new HashSet<long>();
        private static readonly Dictionary<Type, MethodInfo> s_EnterMethods = new Dictionary<Type, MethodInfo>();

        internal static void Register(Collider2D c) { if (!s_Colliders.Contains(c)) s_Colliders.Add(c); }
        internal static void Unregister(Collider2D c) { s_Colliders.Remove(c); }
        internal static void Register(Rigidbody2D b) { if (!s_Bodies.Contains(b)) s_Bodies.Add(b); }
        internal static void Unregister(Rigidbody2D b) { s_Bodies.Remove(b); }

        /// <summary>
        /// The enabled collider (on an active object, in layerMask) that contains origin; when several do, the smallest.
        /// Direction and distance are not followed: a ray only finds what lies under its start point.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Collider2D best = null;
            float bestArea = float.MaxValue;
            foreach (Collider2D c in s_Colliders.ToArray())
            {
                if (c == null || !c.isActiveAndEnabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (!c.OverlapPoint(origin)) continue;
                Vector2 e = c.WorldExtents;
                float area = e.x * e.y;
                if (area < bestArea)
                {
                    best = c;
                    bestArea = area;
                }
            }
            RaycastHit2D hit = new RaycastHit2D();
            if (best != null)
            {
                hit.collider = best;
                hit.point = origin;
            }
            return hit;
        }

        /// <summary>
        /// One physics step (Engine calls it after LateUpdate): moves every body on an active object by velocity * Time.deltaTime,
        /// then, for each pair of enabled colliders on active objects where one has a Rigidbody2D and one is a trigger, calls
        /// OnTriggerEnter2D(other) on the first step they overlap, on each MonoBehaviour of both colliders' objects (and of their
        /// bodies' objects).
        /// </summary>
        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody2D body in s_Bodies.ToArray())
            {
                if (body == null || !body.gameObject.activeInHierarchy || body.velocity == Vector2.zero) continue;
                body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
            }

            List<Collider2D> live = new List<Collider2D>();
            List<Rigidbody2D> bodies = new List<Rigidbody2D>();
            foreach (Collider2D c in s_Colliders.ToArray())
            {
                if (c == null || !c.isActiveAndEnabled) continue;
                live.Add(c);
                bodies.Add(c.attachedRigidbody);
            }

            HashSet<long> contacts = new HashSet<long>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    Rigidbody2D ra = bodies[i], rb = bodies[j];
                    if (ra == null && rb == null) continue;
                    if (ra != null && ra == rb) continue;
                    if (a.gameObject == b.gameObject) continue;
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (!a.isActiveAndEnabled || !b.isActiveAndEnabled) continue;   // a callback may have switched one off
                    if (!Overlap(a, b)) continue;
                    long key = Key(a, b);
                    contacts.Add(key);
                    if (s_Contacts.Contains(key)) continue;
                    SendEnter(a, ra, b);
                    SendEnter(b, rb, a);
                }
            }
            s_Contacts = contacts;
        }

        private static long Key(Collider2D a, Collider2D b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            if (x > y) { int t = x; x = y; y = t; }
            return ((long)x << 32) | (uint)y;
        }

        private static void SendEnter(Collider2D self, Rigidbody2D body, Collider2D other)
        {
            Send(self.gameObject, other);
            if (body != null && body.gameObject != self.gameObject) Send(body.gameObject, other);
        }

        private static void Send(GameObject target, Collider2D other)
        {
            foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>())
            {
                if (mb == null) continue;
                MethodInfo m = EnterMethod(mb.GetType());
                if (m == null) continue;
                try
                {
                    m.Invoke(mb, new object[] { other });
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException ?? e);
                }
            }
        }

        // the most derived OnTriggerEnter2D(Collider2D) of any visibility, as Unity finds it
        private static MethodInfo EnterMethod(Type type)
        {
            if (s_EnterMethods.TryGetValue(type, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod("OnTriggerEnter2D", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, new[] { typeof(Collider2D) }, null);
                if (found != null && !found.IsAbstract) break;
                found = null;
            }
            s_EnterMethods[type] = found;
            return found;
        }

        private static bool Overlap(Collider2D a, Collider2D b)
        {
            float ra = a.WorldRadius, rb = b.WorldRadius;
            Vector2 ca = a.WorldCenter, cb = b.WorldCenter;
            if (ra >= 0f && rb >= 0f) return (ca - cb).sqrMagnitude <= (ra + rb) * (ra + rb);
            if (ra >= 0f) return BoxCircle(cb, b.WorldExtents, ca, ra);
            if (rb >= 0f) return BoxCircle(ca, a.WorldExtents, cb, rb);
            Vector2 ea = a.WorldExtents, eb = b.WorldExtents;
            return Math.Abs(ca.x - cb.x) <= ea.x + eb.x && Math.Abs(ca.y - cb.y) <= ea.y + eb.y;
        }

        private static bool BoxCircle(Vector2 center, Vector2 extents, Vector2 circle, float radius)
        {
            Vector2 closest = new Vector2(Mathf.Clamp(circle.x, center.x - extents.x, center.x + extents.x),
                                          Mathf.Clamp(circle.y, center.y - extents.y, center.y + extents.y));
            return (circle - closest).sqrMagnitude <= radius * radius;
        }
    }

    // 3D colliders: the scripts only switch them on and off.
    public class Collider : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
    }

    public class BoxCollider : Collider
    {
    }
}
