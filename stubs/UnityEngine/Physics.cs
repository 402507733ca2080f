// Stand-in for Unity's physics, written from the game's calls: bodies with gravity, forces and
// damping, colliders taken as axis-aligned boxes, trigger and collision messages, raycasts.
// Of friction only the plain part: a body resting on top of one moved by MovePosition goes along
// sideways.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }
    public enum RigidbodyInterpolation { None, Interpolate }
    public enum CollisionDetectionMode { Discrete, Continuous }

    public class Rigidbody : Component
    {
        public Vector3 linearVelocity;
        public float mass = 1f, linearDamping, angularDamping = 0.05f;
        public bool useGravity = true, isKinematic;
        /// <summary>
        /// Interpolation and collisionDetectionMode are stored, but Step reads neither. In Unity
        /// they smooth the drawn motion between physics steps and keep fast bodies from passing
        /// through colliders.
        /// </summary>
        public RigidbodyInterpolation interpolation;
        public CollisionDetectionMode collisionDetectionMode;
        internal Vector3 acceleration, velocityChange;
        internal Vector3? moveTo;

        public Vector3 position { get => transform.position; set => transform.position = value; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: acceleration += force / mass; break;
                case ForceMode.Impulse: velocityChange += force / mass; break;
            }
        }

        /// <summary>
        /// The torque is dropped; Unity's AddTorque changes the body's angular velocity.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { }

        // The body is there after the next physics step.
        public void MovePosition(Vector3 position) => moveTo = position;
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        public PhysicsMaterial material;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal abstract Vector3 HalfSize { get; }

        // The axis-aligned box in world space; rotation is ignored.
        internal (Vector3 min, Vector3 max) Box()
        {
            Vector3 c = transform.position;
            Vector3 s = transform.lossyScale;
            Vector3 h = Vector3.Scale(HalfSize, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
            return (c - h, c + h);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 HalfSize => size / 2f;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2f;
        public int direction = 1;

        internal override Vector3 HalfSize
        {
            get
            {
                float along = Mathf.Max(height / 2f, radius);
                return new Vector3(direction == 0 ? along : radius, direction == 1 ? along : radius, direction == 2 ? along : radius);
            }
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
    }

    public static class Physics
    {
        const float Skin = 1e-3f;
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        static HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            gravity = new Vector3(0f, -9.81f, 0f);
            triggers.Clear();
            contacts.Clear();
        }

        internal static void Step(float dt)
        {
            foreach (var (a, b) in contacts)
            {
                Carry(a, b);
                Carry(b, a);
            }
            foreach (var rb in Engine.Live<Rigidbody>())
            {
                if (rb.moveTo.HasValue) rb.position = rb.moveTo.Value;
                rb.moveTo = null;
                if (!rb.isKinematic)
                {
                    Vector3 v = rb.linearVelocity + rb.acceleration * dt + rb.velocityChange;
                    if (rb.useGravity) v += gravity * dt;
                    v *= 1f / (1f + rb.linearDamping * dt);
                    rb.linearVelocity = v;
                    rb.position += v * dt;
                }
                rb.acceleration = rb.velocityChange = Vector3.zero;
            }

            var colliders = Engine.Live<Collider>().ToArray();
            var nowTriggers = new HashSet<(Collider, Collider)>();
            var nowContacts = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || ra == rb || a.destroyed || b.destroyed) continue;
                    var pair = (a, b);
                    Vector3 overlap = Overlap(a.Box(), b.Box());
                    float least = Mathf.Min(overlap.x, Mathf.Min(overlap.y, overlap.z));
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (least <= 0f) continue;
                        nowTriggers.Add(pair);
                        // Only the entry is reported while a trigger pair stays overlapping; Unity
                        // also sends OnTriggerStay on each physics step.
                        if (triggers.Add(pair)) Message(a, b, "OnTriggerEnter");
                        continue;
                    }
                    if (least < -Skin) continue;
                    if (least > 0f) PushOut(a, b, ra, rb);
                    nowContacts.Add(pair);
                    // Pairs where neither side has a non-kinematic body, such as a kinematic body
                    // against a collider with no body, still get collision messages here; in Unity
                    // such pairs send none.
                    Message(a, b, contacts.Add(pair) ? "OnCollisionEnter" : "OnCollisionStay");
                }
            }
            foreach (var (a, b) in triggers.Except(nowTriggers).ToArray())
            {
                if (a && b) Message(a, b, "OnTriggerExit");
            }
            foreach (var (a, b) in contacts.Except(nowContacts).ToArray())
            {
                if (a && b) Message(a, b, "OnCollisionExit");
            }
            triggers = nowTriggers;
            contacts = nowContacts;
        }

        // A body on top of a platform moved by MovePosition takes its horizontal displacement.
        static void Carry(Collider top, Collider under)
        {
            Rigidbody body = top.attachedRigidbody, platform = under.attachedRigidbody;
            if (!top || !under || body == null || body.isKinematic || platform == null || !platform.moveTo.HasValue) return;
            if (top.Box().min.y < under.Box().max.y - Skin) return;
            Vector3 shift = platform.moveTo.Value - platform.position;
            body.position += new Vector3(shift.x, 0f, shift.z);
        }

        static Vector3 Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) => new Vector3(
            Mathf.Min(a.max.x, b.max.x) - Mathf.Max(a.min.x, b.min.x),
            Mathf.Min(a.max.y, b.max.y) - Mathf.Max(a.min.y, b.min.y),
            Mathf.Min(a.max.z, b.max.z) - Mathf.Max(a.min.z, b.min.z));

        // Pushes the moving body out along the axis where the shortest move separates the two,
        // and stops it on that axis.
        static void PushOut(Collider a, Collider b, Rigidbody ra, Rigidbody rb)
        {
            bool moveA = ra != null && !ra.isKinematic;
            if (!moveA && (rb == null || rb.isKinematic)) return;
            var (minA, maxA) = moveA ? a.Box() : b.Box();
            var (minB, maxB) = moveA ? b.Box() : a.Box();
            Rigidbody body = moveA ? ra : rb;
            Vector3 up = maxB - minA, down = maxA - minB;
            Vector3 push = new Vector3(up.x < down.x ? up.x : -down.x, 0f, 0f);
            float best = Mathf.Min(up.x, down.x);
            if (Mathf.Min(up.y, down.y) < best)
            {
                best = Mathf.Min(up.y, down.y);
                push = new Vector3(0f, up.y < down.y ? up.y : -down.y, 0f);
            }
            if (Mathf.Min(up.z, down.z) < best) push = new Vector3(0f, 0f, up.z < down.z ? up.z : -down.z);
            body.position += push;
            Vector3 v = body.linearVelocity;
            if (push.x * v.x < 0f) v.x = 0f;
            if (push.y * v.y < 0f) v.y = 0f;
            if (push.z * v.z < 0f) v.z = 0f;
            body.linearVelocity = v;
        }

        static void Message(Collider a, Collider b, string message)
        {
            bool trigger = message.StartsWith("OnTrigger");
            Engine.Send(a.gameObject, message, trigger ? b : new Collision { gameObject = b.gameObject });
            Engine.Send(b.gameObject, message, trigger ? a : new Collision { gameObject = a.gameObject });
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = ~4)
            => Cast(origin, direction, maxDistance, layerMask, out _);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = ~4)
            => Cast(ray.origin, ray.direction, maxDistance, layerMask, out hitInfo);

        // The nearest box in the mask; a box that holds the origin is not hit.
        static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, out RaycastHit hit)
        {
            hit = default;
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            bool found = false;
            foreach (var c in Engine.Live<Collider>())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                var (min, max) = c.Box();
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
                    float d = axis == 0 ? dir.x : axis == 1 ? dir.y : dir.z;
                    float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
                    float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
                    if (Mathf.Abs(d) < 1e-8f)
                    {
                        if (o < lo || o > hi) far = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Mathf.Max(near, Mathf.Min(t1, t2));
                    far = Mathf.Min(far, Mathf.Max(t1, t2));
                }
                if (near > far || near < 0f || near > best) continue;
                best = near;
                found = true;
                hit = new RaycastHit { point = origin + dir * near };
            }
            return found;
        }
    }
}
