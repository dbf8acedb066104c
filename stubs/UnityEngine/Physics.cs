// Stand-in for the Unity engine: 2D boxes with one simple physics step a frame, and 3D trigger boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual Vector2 halfSize => Vector2.zero;
        internal Vector2 min => (Vector2)transform.position - halfSize;
        internal Vector2 max => (Vector2)transform.position + halfSize;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        /// <summary>
        /// The box is centred on the transform and ignores rotation, unlike Unity's BoxCollider2D,
        /// which has an offset and turns with the object.
        /// </summary>
        internal override Vector2 halfSize =>
            new Vector2(size.x * Math.Abs(transform.localScale.x) / 2, size.y * Math.Abs(transform.localScale.y) / 2);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 linearVelocity;
        public float gravityScale = 1f;
        public float mass = 1f;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            linearVelocity = linearVelocity + force * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime) / mass;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        const float Contact = 0.001f;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static List<T> Live<T>() where T : Component => Engine.objects
            .Where(g => g.activeInHierarchy && !g.pendingDestroy).SelectMany(g => g.components).OfType<T>()
            .Where(c => !(c is Behaviour b) || b.enabled).ToList();

        static bool Overlap(Collider2D a, Collider2D b, float margin) =>
            a.min.x < b.max.x + margin && b.min.x < a.max.x + margin && a.min.y < b.max.y + margin && b.min.y < a.max.y + margin;

        internal static void Step(float dt)
        {
            List<Collider2D> colliders = Live<Collider2D>();
            foreach (Rigidbody2D body in Live<Rigidbody2D>())
            {
                // Gravity is a fixed 9.81 downward here, unlike Unity, where Physics2D.gravity can
                // be changed.
                body.linearVelocity = body.linearVelocity + Vector2.up * (-9.81f * body.gravityScale * dt);
                body.transform.position = body.transform.position + (Vector3)(body.linearVelocity * dt);
                Collider2D own = body.GetComponent<Collider2D>();
                if (own == null || own.isTrigger) continue;
                foreach (Collider2D other in colliders)
                {
                    if (other.isTrigger || other.gameObject == body.gameObject || !Overlap(own, other, 0)) continue;
                    // Out along the axis of least overlap, and no more speed along it.
                    float right = other.max.x - own.min.x, left = own.max.x - other.min.x;
                    float up = other.max.y - own.min.y, down = own.max.y - other.min.y;
                    float dx = right < left ? right : -left, dy = up < down ? up : -down;
                    if (Math.Abs(dx) < Math.Abs(dy))
                    {
                        body.transform.position = body.transform.position + new Vector3(dx, 0, 0);
                        body.linearVelocity = new Vector2(0, body.linearVelocity.y);
                    }
                    else
                    {
                        body.transform.position = body.transform.position + new Vector3(0, dy, 0);
                        body.linearVelocity = new Vector2(body.linearVelocity.x, 0);
                    }
                }
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    // A pair with a trigger passes here even when neither object has a
                    // Rigidbody2D, unlike Unity, which sends trigger messages only when one of
                    // them has a body.
                    if (!trigger && a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    if (!Overlap(a, b, trigger ? 0 : Contact)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    // Only enter messages are sent. Unity also sends the Stay and Exit messages
                    // for triggers and collisions, which never arrive from this stub.
                    if (trigger)
                    {
                        Send(a.gameObject, "OnTriggerEnter2D", b);
                        Send(b.gameObject, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            touching = now;
        }

        internal static void Send(GameObject g, string message, object argument)
        {
            if (g.destroyed || !g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) b.Call(message, argument);
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) => Live<Collider2D>().Where(c =>
        {
            float x = Math.Clamp(point.x, c.min.x, c.max.x) - point.x, y = Math.Clamp(point.y, c.min.y, c.max.y) - point.y;
            return x * x + y * y <= radius * radius;
        }).ToArray();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            Collider2D nearest = null;
            float best = float.MaxValue;
            foreach (Collider2D c in Live<Collider2D>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                // Slab test of the segment against the box.
                float tMin = 0, tMax = distance;
                bool hit = true;
                foreach (var (o, v, lo, hi) in new[] { (origin.x, d.x, c.min.x, c.max.x), (origin.y, d.y, c.min.y, c.max.y) })
                {
                    if (Math.Abs(v) < 1e-6f) { if (o < lo || o > hi) hit = false; continue; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    tMin = Math.Max(tMin, Math.Min(t1, t2));
                    tMax = Math.Min(tMax, Math.Max(t1, t2));
                }
                if (hit && tMin <= tMax && tMin < best) { best = tMin; nearest = c; }
            }
            // Only the collider is filled in, unlike Unity's hit, which also carries the point,
            // normal and distance.
            return new RaycastHit2D { collider = nearest };
        }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    /// <summary>Marks a 3D body; it does not move.</summary>
    public class Rigidbody : Component { }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> inside = new HashSet<(Collider, Collider)>();

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position, sa = a.transform.localScale, sb = b.transform.localScale;
            // The box is centred on the transform and ignores rotation, unlike Unity's
            // BoxCollider, which has a center and turns with the object.
            return Math.Abs(pa.x - pb.x) * 2 < a.size.x * Math.Abs(sa.x) + b.size.x * Math.Abs(sb.x)
                && Math.Abs(pa.y - pb.y) * 2 < a.size.y * Math.Abs(sa.y) + b.size.y * Math.Abs(sb.y)
                && Math.Abs(pa.z - pb.z) * 2 < a.size.z * Math.Abs(sa.z) + b.size.z * Math.Abs(sb.z);
        }

        internal static void Step()
        {
            List<BoxCollider> colliders = Physics2D.Live<BoxCollider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider a = colliders[i], b = colliders[j];
                    if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject) continue;
                    if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) continue;
                    if (!Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (inside.Contains((a, b))) continue;
                    Physics2D.Send(a.gameObject, "OnTriggerEnter", b);
                    Physics2D.Send(b.gameObject, "OnTriggerEnter", a);
                }
            foreach (var (a, b) in inside.Where(p => !now.Contains(p) && p.Item1 != null && p.Item2 != null
                && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy))
            {
                Physics2D.Send(a.gameObject, "OnTriggerExit", b);
                Physics2D.Send(b.gameObject, "OnTriggerExit", a);
            }
            inside = now;
        }
    }
}
