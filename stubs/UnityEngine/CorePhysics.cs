// Stand-in for Unity's physics, plain: bodies fall under gravity, active enabled box colliders are
// axis-aligned boxes, and a new overlap sends OnCollisionEnter or OnTriggerEnter to both objects.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Gravity is fixed and has no setter, unlike Unity's Physics.gravity, which scripts can
        /// change.
        /// </summary>
        public static Vector3 gravity
        {
            get { return new Vector3(0f, -9.81f, 0f); }
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                if (body.isKinematic)
                {
                    continue;
                }
                if (body.useGravity)
                {
                    body.velocity = body.velocity + gravity * dt;
                }
                body.transform.position = body.transform.position + body.velocity * dt;
            }
            List<Collider> colliders = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c.enabled)
                {
                    colliders.Add(c);
                }
            }
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // Overlapping pairs only send messages and bodies are never pushed apart.
                    // Unity resolves contacts so that solid bodies do not pass through each other.
                    Touch(colliders[i], colliders[j]);
                }
            }
            s_Touching.RemoveWhere(pair => !Object.Alive(pair.Item1) || !Object.Alive(pair.Item2) || !colliders.Contains(pair.Item1) || !colliders.Contains(pair.Item2));
        }

        static void Touch(Collider a, Collider b)
        {
            Rigidbody bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
            if ((bodyA == null && bodyB == null) || bodyA == bodyB)
            {
                return;
            }
            bool trigger = a.isTrigger || b.isTrigger;
            if (!trigger && (bodyA == null || bodyA.isKinematic) && (bodyB == null || bodyB.isKinematic))
            {
                return;
            }
            (Collider, Collider) key = (a, b);
            a.GetBox(out Vector3 minA, out Vector3 maxA);
            b.GetBox(out Vector3 minB, out Vector3 maxB);
            bool overlap = minA.x <= maxB.x && maxA.x >= minB.x && minA.y <= maxB.y && maxA.y >= minB.y && minA.z <= maxB.z && maxA.z >= minB.z;
            if (!overlap)
            {
                s_Touching.Remove(key);
                return;
            }
            if (!s_Touching.Add(key))
            {
                return;
            }
            // Only the Enter message is sent, once for each new overlap. Unity also sends
            // OnTriggerStay or OnCollisionStay while the objects touch, and the matching Exit
            // message when they separate.
            if (trigger)
            {
                a.gameObject.SendMessage("OnTriggerEnter", b);
                b.gameObject.SendMessage("OnTriggerEnter", a);
            }
            else
            {
                a.gameObject.SendMessage("OnCollisionEnter", new Collision(b));
                b.gameObject.SendMessage("OnCollisionEnter", new Collision(a));
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;
        public Vector3 velocity { get; set; }

        public void AddForce(Vector3 force)
        {
            if (!isKinematic)
            {
                velocity = velocity + force * (0.02f / mass);
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal virtual void GetBox(out Vector3 min, out Vector3 max)
        {
            // A collider that is not a BoxCollider is treated as a single point at its transform
            // position. Unity's sphere, capsule and mesh colliders have their own shapes.
            min = max = transform.position;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                Vector3 p = transform.TransformPoint(center + new Vector3(corner.x * size.x, corner.y * size.y, corner.z * size.z));
                min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
            }
        }
    }

    public class Collision
    {
        readonly Collider m_Collider;

        public Collision(Collider other)
        {
            m_Collider = other;
        }

        public Collider collider
        {
            get { return m_Collider; }
        }
    }
}
