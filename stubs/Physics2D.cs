// Stand-in for Unity's 2D physics: velocity moves bodies, box triggers report entering overlaps, point raycasts.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Bodies move only by this velocity in Step, with no gravity, mass or drag; Unity's
        /// default dynamic Rigidbody2D is also pulled down by gravity.
        /// </summary>
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        // World box from position and lossy scale; rotation is ignored.
        internal virtual void Box(out Vector2 min, out Vector2 max)
        {
            min = max = transform.position;
        }

        internal Rigidbody2D attachedBody
        {
            get
            {
                for (Transform t = transform; !(t is null); t = t.parent)
                {
                    Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal bool Live
        {
            get { return !destroyed && gameObject.activeInHierarchy; }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override void Box(out Vector2 min, out Vector2 max)
        {
            Vector3 p = transform.position;
            Vector3 s = transform.lossyScale;
            Vector2 center = new Vector2(p.x, p.y);
            Vector2 half = new Vector2(Mathf.Abs(size.x * s.x) / 2, Mathf.Abs(size.y * s.y) / 2);
            min = new Vector2(center.x - half.x, center.y - half.y);
            max = new Vector2(center.x + half.x, center.y + half.y);
        }
    }

    public struct RaycastHit2D
    {
        readonly Collider2D hitCollider;

        internal RaycastHit2D(Collider2D hitCollider)
        {
            this.hitCollider = hitCollider;
        }

        public Transform transform
        {
            get { return hitCollider != null ? hitCollider.transform : null; }
        }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.hitCollider != null;
        }
    }

    public static class Physics2D
    {
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        // A point query at origin: the first-created live collider containing it, triggers included.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            // direction and distance are ignored and only a box containing origin is hit, unlike
            // Unity, which casts along direction up to distance.
            foreach (Collider2D c in Host.colliders)
            {
                if (!c.Live)
                {
                    continue;
                }
                c.Box(out Vector2 min, out Vector2 max);
                if (origin.x >= min.x && origin.x <= max.x && origin.y >= min.y && origin.y <= max.y)
                {
                    return new RaycastHit2D(c);
                }
            }
            return new RaycastHit2D();
        }

        internal static void Clear()
        {
            touching.Clear();
        }

        // One fixed step: move the bodies, then report pairs that began to overlap.
        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Host.bodies.ToArray())
            {
                if (!body.destroyed && body.gameObject.activeInHierarchy)
                {
                    Vector3 p = body.transform.position;
                    body.transform.position = new Vector3(p.x + body.velocity.x * dt, p.y + body.velocity.y * dt, p.z);
                }
            }

            List<Collider2D> live = new List<Collider2D>();
            List<Vector2> mins = new List<Vector2>();
            List<Vector2> maxs = new List<Vector2>();
            foreach (Collider2D c in Host.colliders)
            {
                if (c.Live)
                {
                    c.Box(out Vector2 min, out Vector2 max);
                    live.Add(c);
                    mins.Add(min);
                    maxs.Add(max);
                }
            }

            HashSet<(int, int)> now = new HashSet<(int, int)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i];
                    Collider2D b = live[j];
                    // Pairs with no trigger are skipped, so solid colliders pass through each
                    // other, where Unity keeps them apart and sends collision messages.
                    if (a.gameObject == b.gameObject || (!a.isTrigger && !b.isTrigger))
                    {
                        continue;
                    }
                    if (mins[i].x >= maxs[j].x || mins[j].x >= maxs[i].x || mins[i].y >= maxs[j].y || mins[j].y >= maxs[i].y)
                    {
                        continue;
                    }
                    Rigidbody2D bodyA = a.attachedBody;
                    Rigidbody2D bodyB = b.attachedBody;
                    if ((bodyA is null && bodyB is null) || ReferenceEquals(bodyA, bodyB))
                    {
                        continue;
                    }
                    (int, int) key = (a.GetInstanceID(), b.GetInstanceID());
                    now.Add(key);
                    if (!touching.Contains(key))
                    {
                        entered.Add((a, b));
                    }
                }
            }
            touching = now;

            // Only pairs that began to overlap are reported; Unity also reports overlaps that go
            // on and ones that end.
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                Host.SendTrigger(a.gameObject, b);
                Host.SendTrigger(b.gameObject, a);
            }
        }
    }
}
