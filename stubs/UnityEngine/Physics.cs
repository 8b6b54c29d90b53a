// Stand-in for Unity's physics: colliders as world-space axis-aligned boxes, ray/sphere/box casts,
// rigidbodies, the character controller and trigger messages. No rotation is simulated.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 origin { get; }
        public Vector3 direction { get; }
    }

    public struct RaycastHit
    {
        internal Collider hitCollider;
        internal int triangle;
        public Collider collider { get { return hitCollider; } }
        public Transform transform { get { return hitCollider == null ? null : hitCollider.transform; } }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        /// <summary>Shapes are boxes, so no triangle is ever hit: -1, as Unity gives for non-mesh hits.</summary>
        public int triangleIndex { get { return triangle; } }
    }

    /// <summary>World-space axis-aligned box that a collider fills.</summary>
    internal sealed class Box
    {
        internal const float Eps = 1e-4f;
        internal readonly float[] lo = { float.MaxValue, float.MaxValue, float.MaxValue };
        internal readonly float[] hi = { float.MinValue, float.MinValue, float.MinValue };

        internal void Add(Vector3 p)
        {
            float[] v = { p.x, p.y, p.z };
            for (int i = 0; i < 3; i++) { lo[i] = Math.Min(lo[i], v[i]); hi[i] = Math.Max(hi[i], v[i]); }
        }

        internal void Add(Box b)
        {
            for (int i = 0; i < 3; i++) { lo[i] = Math.Min(lo[i], b.lo[i]); hi[i] = Math.Max(hi[i], b.hi[i]); }
        }

        /// <summary>Overlap on every axis except skip (-1: all); faces that only touch do not count.</summary>
        internal bool Overlaps(Box b, int skip = -1)
        {
            for (int i = 0; i < 3; i++)
                if (i != skip && (hi[i] <= b.lo[i] + Eps || lo[i] >= b.hi[i] - Eps)) return false;
            return true;
        }
    }

    public class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>(new PairComparer());

        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        // Called by the frame loop once per fixed step: rigidbodies, trigger messages.
        internal static void Simulate()
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
                if (body.gameObject.activeInHierarchy) body.Step(Time.fixedDeltaTime);
            Triggers();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, float.PositiveInfinity); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return First(Cast(origin, direction, maxDistance, Vector3.zero, false, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal), out hitInfo); }
        public static bool Raycast(Ray ray, float maxDistance) { return Cast(ray.origin, ray.direction, maxDistance, Vector3.zero, false, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal).Count > 0; }
        /// <summary>
        /// Every RaycastAll overload returns its hits sorted nearest first, which callers may come
        /// to rely on; Unity's RaycastAll gives its results in no defined order.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction) { return RaycastAll(origin, direction, float.PositiveInfinity); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) { return Cast(origin, direction, maxDistance, Vector3.zero, false, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal).ToArray(); }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return RaycastAll(ray.origin, ray.direction, maxDistance); }
        public static bool SphereCast(Ray ray, float radius, float maxDistance) { return SphereCast(ray, radius, maxDistance, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal); }
        /// <summary>
        /// Here and in SphereCastAll the sphere is swept as a cube whose half extent is the radius,
        /// so an edge or corner of a box can be hit sooner than, or where, Unity's true sphere
        /// would pass it by.
        /// </summary>
        public static bool SphereCast(Ray ray, float radius, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) { return Cast(ray.origin, ray.direction, maxDistance, Vector3.one * radius, false, layerMask, queryTriggerInteraction).Count > 0; }
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance) { return SphereCastAll(origin, radius, direction, maxDistance, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal); }
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) { return Cast(origin, direction, maxDistance, Vector3.one * radius, true, layerMask, queryTriggerInteraction).ToArray(); }
        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) { return SphereCastAll(ray.origin, radius, ray.direction, maxDistance, layerMask, queryTriggerInteraction); }
        public static RaycastHit[] BoxCastAll(Vector3 center, Vector3 halfExtents, Vector3 direction) { return Cast(center, direction, float.PositiveInfinity, halfExtents, true, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal).ToArray(); }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask)
        {
            float[] p = { position.x, position.y, position.z };
            foreach (var c in Live())
            {
                var b = c.WorldBox();
                if (b == null || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float sq = 0;
                for (int i = 0; i < 3; i++)
                {
                    float d = Math.Max(b.lo[i] - p[i], Math.Max(0, p[i] - b.hi[i]));
                    sq += d * d;
                }
                if (sq <= radius * radius) return true;
            }
            return false;
        }

        /// <summary>Enabled colliders on active objects.</summary>
        internal static List<Collider> Live()
        {
            var list = new List<Collider>();
            foreach (var c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && c.gameObject.activeInHierarchy) list.Add(c);
            return list;
        }

        internal static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

        static bool First(List<RaycastHit> hits, out RaycastHit hit)
        {
            hit = hits.Count > 0 ? hits[0] : default(RaycastHit);
            return hits.Count > 0;
        }

        /// <summary>
        /// Sweeps a box of the given half extent (zero for a ray) along the direction and returns every
        /// collider it meets, nearest first. Colliders the swept shape starts inside are left out, except
        /// for the *All volume casts (overlaps), which give them at distance 0, as Unity does. A shape that starts touching
        /// a collider counts as inside it.
        /// </summary>
        static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float maxDistance, Vector3 extent, bool overlaps, int layerMask, QueryTriggerInteraction query)
        {
            Vector3 dir = direction.normalized;
            float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z }, g = { extent.x, extent.y, extent.z };
            var hits = new List<RaycastHit>();
            foreach (var c in Live())
            {
                // QueryTriggerInteraction.UseGlobal acts here as Collide, so trigger colliders are
                // hit; Unity instead follows Physics.queriesHitTriggers, which is true by default,
                // so the two differ only when that setting is turned off.
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || (c.isTrigger && query == QueryTriggerInteraction.Ignore)) continue;
                var b = c.WorldBox();
                float t;
                int axis;
                if (b == null || !Enter(b, o, d, g, out t, out axis) || t > maxDistance) continue;
                var hit = new RaycastHit { hitCollider = c, triangle = -1 };
                if (t < Box.Eps) // starting inside or touching: Unity's contact offset counts a touch as an overlap
                {
                    if (!overlaps) continue;
                    hit.normal = -dir;
                }
                else
                {
                    float[] n = new float[3];
                    n[axis] = d[axis] > 0 ? -1 : 1;
                    hit.normal = new Vector3(n[0], n[1], n[2]);
                    hit.distance = t;
                    hit.point = origin + dir * t - hit.normal * g[axis];
                }
                hits.Add(hit);
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        /// <summary>Slab test of a ray against the box grown by g: t is the entry distance (negative when the origin is inside).</summary>
        static bool Enter(Box b, float[] o, float[] d, float[] g, out float t, out int axis)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            axis = 1;
            for (int i = 0; i < 3; i++)
            {
                float lo = b.lo[i] - g[i], hi = b.hi[i] + g[i];
                if (d[i] == 0)
                {
                    if (o[i] < lo || o[i] > hi) { t = 0; return false; }
                    continue;
                }
                float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > near) { near = t1; axis = i; }
                far = Math.Min(far, t2);
            }
            t = near;
            return near <= far && far >= 0;
        }

        /// <summary>
        /// Moves the mover's transform by motion, one axis at a time (y first), stopping at the faces of
        /// solid colliders outside its own hierarchy. Colliders it already overlaps do not block it.
        /// </summary>
        internal static CollisionFlags Sweep(Transform mover, Collider[] own, Vector3 motion)
        {
            Box me = null;
            foreach (var c in own)
            {
                var b = c.enabled && !c.isTrigger ? c.WorldBox() : null;
                if (b == null) continue;
                if (me == null) me = b; else me.Add(b);
            }
            if (me == null)
            {
                mover.position += motion;
                return CollisionFlags.None;
            }
            var solids = new List<Box>();
            foreach (var c in Live())
            {
                var b = !c.isTrigger && !Under(c.transform, mover) ? c.WorldBox() : null;
                if (b != null && !b.Overlaps(me)) solids.Add(b);
            }
            float[] m = { motion.x, motion.y, motion.z };
            var flags = CollisionFlags.None;
            foreach (int i in new[] { 1, 0, 2 })
            {
                float want = m[i];
                foreach (var s in solids)
                {
                    if (!me.Overlaps(s, i)) continue;
                    if (m[i] > 0 && me.hi[i] <= s.lo[i] + Box.Eps && me.hi[i] + m[i] > s.lo[i]) m[i] = Math.Max(0, s.lo[i] - me.hi[i]);
                    else if (m[i] < 0 && me.lo[i] >= s.hi[i] - Box.Eps && me.lo[i] + m[i] < s.hi[i]) m[i] = Math.Min(0, s.hi[i] - me.lo[i]);
                }
                if (m[i] != want) flags |= i != 1 ? CollisionFlags.Sides : want < 0 ? CollisionFlags.Below : CollisionFlags.Above;
                me.lo[i] += m[i];
                me.hi[i] += m[i];
            }
            mover.position += new Vector3(m[0], m[1], m[2]);
            return flags;
        }

        static bool Under(Transform t, Transform root)
        {
            for (; t != null; t = t.parent)
                if (t == root) return true;
            return false;
        }

        /// <summary>
        /// Compares trigger overlaps with the previous step and sends OnTriggerEnter/OnTriggerExit to
        /// both sides. As in Unity, one side must move (a Rigidbody or a CharacterController), colliders
        /// of one rigidbody ignore each other, and a pair ended by disabling or destroying gets no exit.
        /// </summary>
        static void Triggers()
        {
            var live = Live();
            var boxes = live.ConvertAll(c => c.WorldBox());
            var now = new HashSet<(Collider, Collider)>(touching.Comparer);
            for (int i = 0; i < live.Count; i++)
            {
                var a = live[i];
                var body = a.attachedRigidbody;
                if (boxes[i] == null || (body == null && !(a is CharacterController))) continue;
                for (int j = 0; j < live.Count; j++)
                {
                    var b = live[j];
                    if (i != j && boxes[j] != null && (a.isTrigger || b.isTrigger) && boxes[i].Overlaps(boxes[j]) && (body == null || !ReferenceEquals(body, b.attachedRigidbody)))
                        now.Add((a, b));
                }
            }
            // Only OnTriggerEnter and OnTriggerExit are sent; Unity also sends OnTriggerStay to
            // both sides on every fixed step while a pair keeps overlapping.
            foreach (var p in now)
                if (!touching.Contains(p)) { Send(p.Item1, "OnTriggerEnter", p.Item2); Send(p.Item2, "OnTriggerEnter", p.Item1); }
            foreach (var p in touching)
                if (!now.Contains(p) && Alive(p.Item1) && Alive(p.Item2)) { Send(p.Item1, "OnTriggerExit", p.Item2); Send(p.Item2, "OnTriggerExit", p.Item1); }
            touching = now;
        }

        static bool Alive(Collider c) { return c != null && c.enabled && c.gameObject.activeInHierarchy; }

        /// <summary>To the collider's object, and to its rigidbody's object when that is another one.</summary>
        static void Send(Collider self, string message, Collider other)
        {
            self.gameObject.SendMessage(message, other);
            var body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, other);
        }

        sealed class PairComparer : IEqualityComparer<(Collider, Collider)>
        {
            public bool Equals((Collider, Collider) p, (Collider, Collider) q)
            {
                return (ReferenceEquals(p.Item1, q.Item1) && ReferenceEquals(p.Item2, q.Item2)) || (ReferenceEquals(p.Item1, q.Item2) && ReferenceEquals(p.Item2, q.Item1));
            }
            public int GetHashCode((Collider, Collider) p) { return RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2); }
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        /// <summary>Points, in the transform's local space, whose enclosing box is the shape; null for none.</summary>
        internal virtual Vector3[] LocalPoints() { return null; }

        internal static Vector3[] Corners(Vector3 center, Vector3 half)
        {
            var points = new Vector3[8];
            for (int i = 0; i < 8; i++)
                points[i] = center + new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z);
            return points;
        }

        /// <summary>The shape carried through the transform (position, rotation, scale), as a world box.</summary>
        internal Box WorldBox()
        {
            var points = LocalPoints();
            if (points == null || points.Length == 0) return null;
            var box = new Box();
            foreach (var p in points) box.Add(transform.TransformPoint(p));
            return box;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3[] LocalPoints() { return Corners(center, size / 2); }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        /// <summary>
        /// TransformPoint scales each axis on its own, so a non-uniformly scaled sphere becomes a
        /// stretched box; Unity keeps the collider a sphere and scales its radius by the largest
        /// axis of the scale.
        /// </summary>
        internal override Vector3[] LocalPoints() { return Corners(center, Vector3.one * radius); }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;
        /// <summary>
        /// The capsule always stands along local y; Unity's CapsuleCollider has a direction
        /// property that can lay it along x or z, which this stub lacks.
        /// </summary>
        internal override Vector3[] LocalPoints() { return Corners(center, new Vector3(radius, Math.Max(height / 2, radius), radius)); }
    }

    public class MeshCollider : Collider
    {
        Mesh mesh;
        public bool convex { get; set; }
        /// <summary>Unity fills it from the object's MeshFilter when the collider is added; here on first read.</summary>
        public Mesh sharedMesh
        {
            get
            {
                var filter = mesh == null ? GetComponent<MeshFilter>() : null;
                if (filter != null) mesh = filter.mesh;
                return mesh;
            }
            set { mesh = value; }
        }
        internal override Vector3[] LocalPoints() { return sharedMesh == null ? null : sharedMesh.vertices; }
    }

    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }

        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 from = transform.position;
            // No stepOffset, slopeLimit or skinWidth is applied, so any face stops the motion on
            // its axis where Unity's controller would climb a low ledge or slide along a slope,
            // and no OnControllerColliderHit message is sent for the colliders the move touches.
            var flags = Physics.Sweep(transform, new Collider[] { this }, motion);
            isGrounded = (flags & CollisionFlags.Below) != 0;
            velocity = Time.deltaTime > 0 ? (transform.position - from) / Time.deltaTime : Vector3.zero;
            return flags;
        }

        internal override Vector3[] LocalPoints() { return Corners(center, new Vector3(radius, Math.Max(height / 2, radius), radius)); }
    }

    public sealed class Rigidbody : Component
    {
        Vector3 change;

        public Vector3 velocity { get; set; }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float angularDrag { get; set; } = 0.05f;
        public float mass { get; set; } = 1;
        /// <summary>Rotation is never simulated, so FreezeRotation always holds.</summary>
        public RigidbodyConstraints constraints { get; set; }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        /// <summary>The velocity change is applied at the next fixed step.</summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            float dt = Time.fixedDeltaTime;
            change += mode == ForceMode.Force ? force * (dt / mass) : mode == ForceMode.Acceleration ? force * dt : mode == ForceMode.Impulse ? force / mass : force;
        }

        /// <summary>No rotation is simulated, so only the linear part of the force acts.</summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) { AddForce(force, mode); }

        /// <summary>One fixed step: forces, gravity, then the move, which stops at solid colliders.</summary>
        internal void Step(float dt)
        {
            Vector3 v = velocity + change;
            change = Vector3.zero;
            if (isKinematic) return;
            if (useGravity) v += Physics.gravity * dt;
            Vector3 want = v * dt, from = transform.position;
            // Colliders of other rigidbodies are fixed walls for this sweep: nothing is pushed and
            // no momentum passes between bodies, unlike in Unity's solver.
            Physics.Sweep(transform, GetComponents<Collider>(), want);
            Vector3 got = transform.position - from;
            // Only a blocked axis loses its speed; the other axes keep theirs with no friction,
            // while Unity's default physic material (friction 0.6) slows a body that slides along
            // a surface.
            if (Math.Abs(got.x - want.x) > 1e-5f) v.x = 0;
            if (Math.Abs(got.y - want.y) > 1e-5f) v.y = 0;
            if (Math.Abs(got.z - want.z) > 1e-5f) v.z = 0;
            velocity = v;
        }
    }
}
