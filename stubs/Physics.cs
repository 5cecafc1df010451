// Stand-in for the game engine's physics: plain rigid bodies with gravity, axis-aligned box colliders,
// push-out from static colliders, OnCollisionEnter on the first touch, and OverlapSphere.
using System.Collections.Generic;

namespace UnityEngine
{
    [System.Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public RigidbodyConstraints constraints;

        public Vector3 position { get => transform.position; set => transform.position = value; }

        // A force over one fixed step on a body of mass 1.
        public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
        /// <summary>
        /// The transform moves at once in this stub, while Unity applies MovePosition during the
        /// next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;

        internal bool Moves => !isKinematic && (constraints & RigidbodyConstraints.FreezePosition) != RigidbodyConstraints.FreezePosition;
    }

    public class Collider : Behaviour
    {
        internal Rigidbody Body => GetComponent<Rigidbody>();
        internal bool Moves => Body != null && Body.Moves;
        internal virtual (Vector3 min, Vector3 max) Box => (transform.position, transform.position);
    }

    // An axis-aligned box: its size scaled by the transform, its rotation not followed.
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override (Vector3 min, Vector3 max) Box
        {
            get
            {
                Vector3 c = transform.TransformPoint(center), s = Vector3.Scale(transform.lossyScale, size) / 2;
                s = new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z));
                return (c - s, c + s);
            }
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        const float touch = 0.01f;

        internal static List<Collider> Colliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is Collider col && col.enabled) list.Add(col);
                }
            }
            return list;
        }

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            List<Collider> colliders = Colliders();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                Rigidbody rb = go.GetComponent<Rigidbody>();
                if (rb == null || !go.activeInHierarchy || !rb.Moves) continue;
                rb.velocity += gravity * dt;
                RigidbodyConstraints c = rb.constraints;
                if ((c & RigidbodyConstraints.FreezePositionX) != 0) rb.velocity.x = 0;
                if ((c & RigidbodyConstraints.FreezePositionY) != 0) rb.velocity.y = 0;
                if ((c & RigidbodyConstraints.FreezePositionZ) != 0) rb.velocity.z = 0;
                rb.transform.position += rb.velocity * dt;
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!a.Moves && !b.Moves) continue;
                    if (!Separate(a, b)) continue;
                    now.Add((a, b));
                    if (!contacts.Contains((a, b))) entered.Add((a, b));
                }
            }
            contacts.Clear();
            contacts.UnionWith(now);
            foreach ((Collider a, Collider b) in entered)
            {
                Notify(a.gameObject, b);
                Notify(b.gameObject, a);
            }
        }

        static void Notify(GameObject target, Collider other)
        {
            if (target.destroyed || other.destroyed) return;
            Collision collision = new Collision { gameObject = other.gameObject };
            foreach (Component c in target.components.ToArray())
            {
                // Disabled scripts get no OnCollisionEnter in this stub, while Unity also sends
                // collision events to disabled scripts.
                if (c is MonoBehaviour m && m.enabled && target.activeInHierarchy) Engine.Send(m, "OnCollisionEnter", collision);
            }
        }

        // Pushes the moving one(s) out along the axis of least overlap; true when the two touch.
        static bool Separate(Collider a, Collider b)
        {
            (Vector3 amin, Vector3 amax) = a.Box;
            (Vector3 bmin, Vector3 bmax) = b.Box;
            float[] push = { bmax.x - amin.x, amax.x - bmin.x, bmax.y - amin.y, amax.y - bmin.y, bmax.z - amin.z, amax.z - bmin.z };
            int axis = 0;
            for (int k = 0; k < 6; k++)
            {
                if (push[k] < -touch) return false;
                if (push[k] < push[axis]) axis = k;
            }
            if (push[axis] <= 0) return true;
            // Direction that moves a out of b.
            Vector3 dir = axis == 0 ? Vector3.right : axis == 1 ? -Vector3.right : axis == 2 ? Vector3.up : axis == 3 ? -Vector3.up : axis == 4 ? Vector3.forward : -Vector3.forward;
            float share = a.Moves && b.Moves ? 0.5f : 1;
            if (a.Moves) Push(a.Body, dir, push[axis] * share);
            if (b.Moves) Push(b.Body, -dir, push[axis] * share);
            return true;
        }

        static void Push(Rigidbody rb, Vector3 dir, float distance)
        {
            rb.transform.position += dir * distance;
            float into = Vector3.Dot(rb.velocity, dir);
            if (into < 0) rb.velocity -= dir * into;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().FindAll(c =>
            {
                (Vector3 min, Vector3 max) = c.Box;
                Vector3 closest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
                return (closest - position).sqrMagnitude <= radius * radius;
            }).ToArray();
        }
    }
}
