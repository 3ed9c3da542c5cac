// Stand-in for the Unity engine (UnityEngine): plain physics. No gravity; every collider is the box
// of its object's world scale around its position, rotation ignored. Bodies move by their velocity;
// a body whose box starts to overlap another collider gets trigger or collision messages once per
// contact, and a solid contact reflects its velocity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal Vector3 Center => transform.position;
        internal Vector3 Half
        {
            get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2; }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public bool isKinematic;
        public bool freezeRotation;

        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        public void AddForce(float x, float y, float z) => AddForce(x, y, z, ForceMode.Force);

        public void AddForce(float x, float y, float z, ForceMode mode)
        {
            if (!isKinematic)
            {
                velocity += Change(new Vector3(x, y, z), mode);
            }
        }

        public void AddRelativeTorque(float x, float y, float z)
        {
            if (!isKinematic && !freezeRotation)
            {
                // The torque is divided by mass, whereas Unity divides by the body's inertia
                // tensor, so spin rates differ from Unity's.
                angularVelocity += Change(rotation * new Vector3(x, y, z), ForceMode.Force);
            }
        }

        /// <summary>A force acts over one physics step; an impulse at once.</summary>
        Vector3 Change(Vector3 f, ForceMode mode) => f / mass * (mode == ForceMode.Force ? Time.fixedDeltaTime : 1f);
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() => touching.Clear();

        static IEnumerable<Collider> Colliders() =>
            Engine.Live().SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled);

        internal static void Step(float dt)
        {
            List<Rigidbody> bodies = Engine.Live().SelectMany(g => g.components).OfType<Rigidbody>().ToList();
            foreach (Rigidbody rb in bodies.Where(b => !b.isKinematic))
            {
                rb.transform.position += rb.velocity * dt;
                if (!rb.freezeRotation && rb.angularVelocity.sqrMagnitude > 0)
                {
                    rb.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * dt * Mathf.Rad2Deg, rb.angularVelocity) * rb.rotation;
                }
            }
            List<Collider> colliders = Colliders().ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Rigidbody rb in bodies)
            {
                Collider a = rb.GetComponent<Collider>();
                if (a == null || !a.enabled)
                {
                    continue;
                }
                foreach (Collider b in colliders)
                {
                    if (b == a || !a.enabled || !b.enabled || !Overlap(a, b, out Vector3 normal, out float depth))
                    {
                        continue;
                    }
                    var key = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
                    if (!now.Add(key) || touching.Contains(key))
                    {
                        continue;
                    }
                    if (a.isTrigger || b.isTrigger)
                    {
                        Engine.Send(a.gameObject, "OnTriggerEnter", b);
                        Engine.Send(b.gameObject, "OnTriggerEnter", a);
                        continue;
                    }
                    Rigidbody other = b.GetComponent<Rigidbody>();
                    if (rb.isKinematic && (other == null || other.isKinematic))
                    {
                        continue;
                    }
                    Bounce(rb, normal, depth);
                    Bounce(other, -normal, depth);
                    Engine.Send(a.gameObject, "OnCollisionEnter", Hit(b, normal));
                    Engine.Send(b.gameObject, "OnCollisionEnter", Hit(a, -normal));
                }
            }
            touching = now;
        }

        /// <summary>
        /// The contact point is the other collider's centre, while Unity reports points where the
        /// two surfaces touch.
        /// </summary>
        static Collision Hit(Collider other, Vector3 normal) => new Collision
        {
            collider = other,
            gameObject = other.gameObject,
            contacts = new[] { new ContactPoint { point = other.Center, normal = normal } },
        };

        static void Bounce(Rigidbody rb, Vector3 normal, float depth)
        {
            if (rb == null || rb.isKinematic)
            {
                return;
            }
            rb.transform.position += normal * depth;
            float into = Vector3.Dot(rb.velocity, normal);
            if (into < 0)
            {
                // Velocity into the surface is fully reflected, a perfect bounce. Unity's default
                // physics material has zero bounciness and stops that motion instead.
                rb.velocity -= normal * (2 * into);
            }
        }

        /// <summary>Box overlap; the normal points from b toward a along the axis of least depth.</summary>
        static bool Overlap(Collider a, Collider b, out Vector3 normal, out float depth)
        {
            Vector3 d = a.Center - b.Center, ha = a.Half, hb = b.Half;
            float[] over = { ha.x + hb.x - Math.Abs(d.x), ha.y + hb.y - Math.Abs(d.y), ha.z + hb.z - Math.Abs(d.z) };
            int axis = Array.IndexOf(over, over.Min());
            depth = over[axis];
            float[] dir = { d.x, d.y, d.z };
            float sign = dir[axis] < 0 ? -1 : 1;
            normal = new Vector3(axis == 0 ? sign : 0, axis == 1 ? sign : 0, axis == 2 ? sign : 0);
            return depth > 0;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) =>
            Raycast(origin, direction, out hitInfo, Mathf.Infinity, ~(1 << 2));

        /// <summary>The nearest enabled collider (triggers too) in front of the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            direction = direction.normalized;
            float[] o = { origin.x, origin.y, origin.z }, dir = { direction.x, direction.y, direction.z };
            foreach (Collider c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Vector3 center = c.Center, half = c.Half;
                float[] lo = { center.x - half.x, center.y - half.y, center.z - half.z };
                float[] hi = { center.x + half.x, center.y + half.y, center.z + half.z };
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(dir[i]) < 1e-9f)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i])
                        {
                            far = -1;
                        }
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near >= 0 && near <= far && near < hitInfo.distance)
                {
                    hitInfo = new RaycastHit { collider = c, point = origin + direction * near, distance = near };
                }
            }
            return hitInfo.collider != null;
        }
    }
}
