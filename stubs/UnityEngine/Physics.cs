// Stand-in for Unity's physics (Rigidbody, Collider, SphereCollider, BoxCollider, Physics,
// RaycastHit, Collision, PhysicMaterial), plain: velocity with drag, gravity unless the body rests
// on a non-trigger collider below it, forces, trigger and collision enter messages, ray, line and
// sphere queries (a ray doesn't report a collider it starts inside). Shapes come from the
// transform's position and scale; rotation is ignored. No bounce and no friction model.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class PhysicMaterial : Object
    {
        public float bounciness;
        public PhysicMaterial() { }
        public PhysicMaterial(string name) { this.name = name; }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
        public PhysicMaterial material;
        public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();

        internal virtual Vector3 Center => transform.position;
        /// <summary>Half the box a collider fills, axis aligned.</summary>
        internal virtual Vector3 Extents => Vector3.zero;
        internal virtual float Distance(Vector3 p) => 0f;
        internal virtual bool Raycast(Vector3 o, Vector3 d, out float t) { t = 0; return false; }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;
        internal override Vector3 Center => transform.TransformPoint(center);
        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }
        internal override Vector3 Extents => Vector3.one * WorldRadius;
        internal override float Distance(Vector3 p) => Math.Max(0f, Vector3.Distance(p, Center) - WorldRadius);
        internal override bool Raycast(Vector3 o, Vector3 d, out float t)
        {
            Vector3 m = o - Center;
            float b = Vector3.Dot(m, d), c = m.sqrMagnitude - WorldRadius * WorldRadius;
            t = 0;
            if (c <= 0) return true;
            float disc = b * b - c;
            if (b > 0 || disc < 0) return false;
            t = -b - (float)Math.Sqrt(disc);
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
        internal override Vector3 Center => transform.position + Vector3.Scale(center, transform.lossyScale);
        internal override Vector3 Extents
        {
            get { Vector3 e = Vector3.Scale(size, transform.lossyScale) * 0.5f; return new Vector3(Math.Abs(e.x), Math.Abs(e.y), Math.Abs(e.z)); }
        }
        internal override float Distance(Vector3 p)
        {
            Vector3 c = Center, e = Extents;
            float dx = Math.Max(0, Math.Abs(p.x - c.x) - e.x), dy = Math.Max(0, Math.Abs(p.y - c.y) - e.y), dz = Math.Max(0, Math.Abs(p.z - c.z) - e.z);
            return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }
        internal override bool Raycast(Vector3 o, Vector3 d, out float t)
        {
            Vector3 c = Center, e = Extents;
            float tmin = 0, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float lo = c[i] - e[i], hi = c[i] + e[i];
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo || o[i] > hi) { t = 0; return false; }
                    continue;
                }
                float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                if (tmin > tmax) { t = 0; return false; }
            }
            t = tmin;
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f, drag;
        public bool useGravity = true, isKinematic;
        internal Vector3 force;

        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: force += f / mass; break;
                case ForceMode.Acceleration: force += f; break;
                case ForceMode.Impulse: velocity += f / mass; break;
                case ForceMode.VelocityChange: velocity += f; break;
            }
        }

        /// <summary>Pushes away from the centre, shifted down by upwardsModifier, fading linearly to nothing at the radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius,
            float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 p = transform.position;
            float dist = Vector3.Distance(p, explosionPosition);
            if (explosionRadius > 0 && dist > explosionRadius) return;
            Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
            Vector3 dir = (p - from).normalized;
            float fade = explosionRadius > 0 ? 1f - dist / explosionRadius : 1f;
            AddForce(dir * explosionForce * fade, mode);
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
    }

    public class Collision
    {
        public Collider collider;
        public Vector3 relativeVelocity;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = -1;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        const float Skin = 0.02f;

        internal static void Clear() => contacts.Clear();

        static List<Collider> Colliders() =>
            Engine.FindAll(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToList();

        static bool InMask(Collider c, int mask) => (mask & (1 << c.gameObject.layer)) != 0;

        /// <summary>The top of a non-trigger box under the body's centre, if one is close below it.</summary>
        static bool Ground(Collider own, List<Collider> all, float bottom, float prevBottom, out float top)
        {
            Vector3 p = own.Center;
            top = float.NegativeInfinity;
            foreach (Collider c in all)
            {
                if (c.isTrigger || c.gameObject == own.gameObject || !(c is BoxCollider)) continue;
                Vector3 cc = c.Center, e = c.Extents;
                if (Math.Abs(p.x - cc.x) > e.x || Math.Abs(p.z - cc.z) > e.z) continue;
                float t = cc.y + e.y;
                if (prevBottom >= t - Skin && bottom <= t + Skin && t > top) top = t;
            }
            return !float.IsNegativeInfinity(top);
        }

        internal static void Step(float dt)
        {
            List<Collider> all = Colliders();
            foreach (Rigidbody rb in Engine.FindAll(typeof(Rigidbody)).Cast<Rigidbody>().ToList())
            {
                if (rb.isKinematic) continue;
                rb.velocity += rb.force * dt;
                rb.force = Vector3.zero;
                Collider own = rb.GetComponent<Collider>();
                float ext = own != null ? own.Extents.y : 0f;
                Vector3 pos = rb.transform.position;
                float bottom = pos.y - ext;
                bool grounded = own != null && rb.velocity.y <= 0 && Ground(own, all, bottom, bottom, out _);
                if (rb.useGravity && !grounded) rb.velocity += gravity * dt;
                if (grounded && rb.velocity.y < 0) rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
                rb.velocity *= Mathf.Clamp01(1f - rb.drag * dt);
                rb.transform.position = pos + rb.velocity * dt;
                if (own != null && rb.velocity.y <= 0 && Ground(own, all, rb.transform.position.y - ext, bottom, out float top))
                {
                    Vector3 p = rb.transform.position;
                    rb.transform.position = new Vector3(p.x, top + ext, p.z);
                    rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
                }
            }

            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider a in all)
            {
                if (a.attachedRigidbody == null) continue;
                foreach (Collider b in all)
                {
                    if (b == a || b.gameObject == a.gameObject || !Overlap(a, b)) continue;
                    var key = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                    if (now.Add(key) && !contacts.Contains(key)) Enter(key.Item1, key.Item2);
                }
            }
            contacts = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider sa) return b.Distance(sa.Center) < sa.WorldRadius + 1e-3f;
            if (b is SphereCollider sb) return a.Distance(sb.Center) < sb.WorldRadius + 1e-3f;
            Vector3 ca = a.Center, cb = b.Center, ea = a.Extents, eb = b.Extents;
            for (int i = 0; i < 3; i++) if (Math.Abs(ca[i] - cb[i]) > ea[i] + eb[i] + 1e-3f) return false;
            return true;
        }

        static void Enter(Collider a, Collider b)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                if (self.destroyed) continue;
                object arg = trigger ? (object)other : new Collision { collider = other, relativeVelocity = (other.attachedRigidbody?.velocity ?? Vector3.zero) - (self.attachedRigidbody?.velocity ?? Vector3.zero) };
                foreach (Component c in self.gameObject.components.ToList())
                    if (c is MonoBehaviour m && m.enabled && !m.destroyed)
                        Engine.CallMessage(m, trigger ? "OnTriggerEnter" : "OnCollisionEnter", new[] { arg });
            }
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity,
            int layerMask = DefaultRaycastLayers)
        {
            Vector3 d = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (Collider c in Colliders())
                if (InMask(c, layerMask) && c.Distance(origin) > 0 && c.Raycast(origin, d, out float t) && t <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, distance = t, point = origin + d * t });
            return hits.ToArray();
        }

        /// <summary>The nearest collider on the ray.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
        {
            hit = RaycastAll(ray.origin, ray.direction, maxDistance).OrderBy(h => h.distance).FirstOrDefault();
            return hit.collider != null;
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers) =>
            RaycastAll(start, end - start, Vector3.Distance(start, end), layerMask).Length > 0;

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) =>
            Colliders().Where(c => InMask(c, layerMask) && c.Distance(position) <= radius).ToArray();
    }
}
