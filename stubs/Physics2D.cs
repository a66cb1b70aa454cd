// Stand-in for Unity's 2D physics (UnityEngine), not the real engine: axis-aligned boxes with no
// rotation, gravity, push-out, contact and trigger messages, and a raycast.
using System;
using System.Collections.Generic;
using System.Linq;
using Pairs = System.Collections.Generic.HashSet<(UnityEngine.BoxCollider2D, UnityEngine.BoxCollider2D)>;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public enum ForceMode2D
    {
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        /// <summary>
        /// The mode is ignored and the force is added straight to velocity; Unity divides an
        /// impulse by the body's mass, so the two agree only for a mass of 1.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;

        /// <summary>
        /// The box is centred on the transform with no offset or scale, while Unity's BoxCollider2D
        /// also applies its offset and the transform's scale.
        /// </summary>
        internal Vector2 min => (Vector2)transform.position - size * 0.5f;
        internal Vector2 max => (Vector2)transform.position + size * 0.5f;

        // Negative on an axis where the boxes are apart.
        internal Vector2 Overlap(BoxCollider2D other) => new Vector2(
            Math.Min(max.x, other.max.x) - Math.Max(min.x, other.min.x),
            Math.Min(max.y, other.max.y) - Math.Max(min.y, other.min.y));
    }

    public class Collision2D
    {
        /// <summary>
        /// Carries only the other object; Unity's Collision2D also gives the colliders, contact
        /// points and relative velocity.
        /// </summary>
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        private static Pairs touching = new Pairs();
        private static Pairs overlapping = new Pairs();

        private static List<BoxCollider2D> Boxes() =>
            Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<BoxCollider2D>()).Where(b => b != null).ToList();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D hit = new RaycastHit2D();
            foreach (BoxCollider2D box in Boxes().Where(b => (layerMask & (1 << b.gameObject.layer)) != 0))
            {
                // Where the ray crosses each side; a zero direction gives infinities.
                float x1 = (box.min.x - origin.x) / direction.x, x2 = (box.max.x - origin.x) / direction.x;
                float y1 = (box.min.y - origin.y) / direction.y, y2 = (box.max.y - origin.y) / direction.y;
                float enter = Math.Max(0, Math.Max(Math.Min(x1, x2), Math.Min(y1, y2)));
                if (enter <= Math.Min(Math.Max(x1, x2), Math.Max(y1, y2)) && enter <= distance)
                {
                    distance = enter;
                    hit.collider = box;
                }
            }
            return hit;
        }

        // Moves the bodies, then sends the contacts and trigger overlaps that began or ended.
        internal static void Step()
        {
            List<BoxCollider2D> boxes = Boxes();
            Pairs nowTouching = new Pairs();
            Pairs nowOverlapping = new Pairs();
            foreach (BoxCollider2D body in boxes)
            {
                Rigidbody2D rb = body.GetComponent<Rigidbody2D>();
                if (rb == null)
                {
                    continue;
                }
                // Gravity is fixed at 9.81 downward, while Unity uses the settable
                // Physics2D.gravity, whose default is the same.
                rb.velocity += Vector2.down * (9.81f * rb.gravityScale * Time.deltaTime);
                body.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
                foreach (BoxCollider2D other in boxes.Where(b => b != body))
                {
                    bool trigger = body.isTrigger || other.isTrigger;
                    Vector2 overlap = body.Overlap(other);
                    if (!trigger && overlap.x > 0 && overlap.y > 0)
                    {
                        PushOut(body.transform, rb, other.transform.position, overlap);
                        overlap = body.Overlap(other);
                    }
                    // A trigger counts while the boxes overlap, a contact while they touch.
                    float skin = trigger ? 0 : 0.01f;
                    if (overlap.x > -skin && overlap.y > -skin)
                    {
                        (trigger ? nowOverlapping : nowTouching).Add((body, other));
                    }
                }
            }
            Notify(touching, nowTouching, "OnCollisionEnter2D");
            Notify(nowTouching, touching, "OnCollisionExit2D");
            Notify(overlapping, nowOverlapping, "OnTriggerEnter2D");
            Notify(nowOverlapping, overlapping, "OnTriggerExit2D");
            touching = nowTouching;
            overlapping = nowOverlapping;
        }

        // Out along the shorter overlap, losing the velocity on that axis; landing also stops sliding.
        private static void PushOut(Transform body, Rigidbody2D rb, Vector3 other, Vector2 overlap)
        {
            if (overlap.x < overlap.y)
            {
                body.position.x += body.position.x < other.x ? -overlap.x : overlap.x;
                rb.velocity.x = 0;
            }
            else if (body.position.y > other.y)
            {
                body.position.y += overlap.y;
                rb.velocity = Vector2.zero;
            }
            else
            {
                body.position.y -= overlap.y;
                rb.velocity.y = 0;
            }
        }

        private static void Notify(Pairs before, Pairs now, string message)
        {
            foreach ((BoxCollider2D a, BoxCollider2D b) in now.Except(before))
            {
                foreach ((BoxCollider2D self, BoxCollider2D other) in new[] { (a, b), (b, a) })
                {
                    object argument = message.StartsWith("OnCollision") ? new Collision2D { gameObject = other.gameObject } : other;
                    Engine.Send(self.gameObject, message, argument);
                }
            }
        }
    }
}
