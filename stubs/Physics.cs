// Plain stand-in for the Unity engine's physics: axis-aligned box colliders, rigidbodies that move
// by their velocity, fall and rest on top of solid colliders, trigger and collision messages, and
// sphere queries.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody body) return body;
                return null;
            }
        }

        internal virtual Vector3 min => transform.position;
        internal virtual Vector3 max => transform.position;
    }

    // The box keeps to the world axes whatever the rotation.
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3 min => transform.position + center - size / 2;
        internal override Vector3 max => transform.position + center + size / 2;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1;
        internal Vector3 force;

        public Quaternion rotation
        {
            get => transform.rotation;
            set => transform.rotation = value;
        }

        public void AddForce(Vector3 force) => this.force += force;
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
    }

    public class Collision
    {
        internal Collision(GameObject gameObject) => this.gameObject = gameObject;
        public GameObject gameObject { get; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
            Overlap(position, radius, layerMask).Length > 0;

        public static Collider[] OverlapSphere(Vector3 position, float radius) => Overlap(position, radius, ~0);

        static Collider[] Overlap(Vector3 p, float radius, int layerMask) =>
            Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && (Closest(c, p) - p).sqrMagnitude <= radius * radius).ToArray();

        static Vector3 Closest(Collider c, Vector3 p) =>
            new Vector3(Mathf.Clamp(p.x, c.min.x, c.max.x), Mathf.Clamp(p.y, c.min.y, c.max.y), Mathf.Clamp(p.z, c.min.z, c.max.z));

        static Collider[] Colliders() => Engine.Live().OfType<Collider>().Where(c => c.enabled).ToArray();

        internal static void Reset()
        {
            triggers.Clear();
            contacts.Clear();
        }

        // One fixed step: move the bodies, then send the trigger and collision messages.
        internal static void Step()
        {
            Collider[] all = Colliders();
            foreach (Rigidbody body in Engine.Live().OfType<Rigidbody>())
            {
                Vector3 force = body.force;
                body.force = Vector3.zero;
                if (body.isKinematic) continue;
                body.velocity += (force / body.mass + (body.useGravity ? gravity : Vector3.zero)) * Time.fixedDeltaTime;
                Collider own = body.GetComponent<Collider>();
                float oldMiddle = own == null ? 0 : (own.min.y + own.max.y) / 2;
                body.transform.position += body.velocity * Time.fixedDeltaTime;
                if (own == null || !own.enabled || own.isTrigger) continue;

                // Comes to rest on top of a solid collider that it was above.
                foreach (Collider other in all.Where(o => !o.isTrigger && o.attachedRigidbody != body))
                    if (Touch(own, other, 0) && oldMiddle >= other.max.y)
                    {
                        // Solid colliders only lift a body onto their top; from the side or below
                        // the body passes through, unlike Unity, which pushes bodies apart in any
                        // direction.
                        body.transform.position += new Vector3(0, other.max.y - own.min.y, 0);
                        if (body.velocity.y < 0) body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
                    }
            }

            all = Colliders();
            var nowTriggers = new HashSet<(Collider, Collider)>();
            var nowContacts = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
                    // Any attached body, kinematic or not, lets a pair send messages here, while
                    // Unity sends collision messages only when one of the bodies is not kinematic.
                    if ((bodyA == null && bodyB == null) || bodyA == bodyB) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!Touch(a, b, trigger ? 0 : 0.01f)) continue;
                    if (trigger)
                    {
                        nowTriggers.Add((a, b));
                        if (!triggers.Contains((a, b))) Both(a, b, "OnTriggerEnter");
                        Both(a, b, "OnTriggerStay");
                    }
                    else if (nowContacts.Add((a, b)) && !contacts.Contains((a, b)))
                    {
                        // Only OnCollisionEnter is sent; this stub has no OnCollisionStay or
                        // OnCollisionExit, which Unity sends.
                        Message(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
                        Message(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject));
                    }
                }

            // As in Unity, a collider that is switched off or removed sends no exit.
            foreach (var (a, b) in triggers.Where(p => !nowTriggers.Contains(p) && all.Contains(p.Item1) && all.Contains(p.Item2)))
                Both(a, b, "OnTriggerExit");
            triggers = nowTriggers;
            contacts = nowContacts;
        }

        static bool Touch(Collider a, Collider b, float margin) =>
            a.min.x < b.max.x + margin && b.min.x < a.max.x + margin &&
            a.min.y < b.max.y + margin && b.min.y < a.max.y + margin &&
            a.min.z < b.max.z + margin && b.min.z < a.max.z + margin;

        static void Both(Collider a, Collider b, string message)
        {
            Message(a.gameObject, message, b);
            Message(b.gameObject, message, a);
        }

        static void Message(GameObject target, string message, object arg)
        {
            foreach (Component c in target.components.ToArray()) Engine.Send(c, message, arg);
        }
    }
}
