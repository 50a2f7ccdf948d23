// Stand-in for the Unity engine: plain 2D physics with boxes, gravity, push-out, contact messages and rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4
    }

    public class Rigidbody2D : Component
    {
        public bool simulated = true;
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;

        /// <summary>
        /// No mass is used here: the force changes velocity as it would for a body of mass 1, where
        /// Unity divides by the body's mass.
        /// </summary>
        public void AddForce(Vector2 force)
        {
            velocity += force * Time.deltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1), offset;
        public bool isTrigger;

        /// <summary>
        /// Rotation and scale are ignored, so every collider here is an upright box, where Unity
        /// turns and scales colliders with their transform.
        /// </summary>
        internal Vector2 center => (Vector2)transform.position + offset;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    /// <summary>
    /// Tested as a box of size, not as the polygon Unity's class would use.
    /// </summary>
    public class PolygonCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D
    {
        const float gravity = -9.81f, contactSlop = 0.001f;
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float length = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y), nearest = float.PositiveInfinity;
            foreach (Collider2D collider in Colliders())
            {
                float near = 0, far = float.PositiveInfinity;
                if (Slab(origin.x, direction.x, collider.center.x, collider.size.x, ref near, ref far)
                    && Slab(origin.y, direction.y, collider.center.y, collider.size.y, ref near, ref far) && near < nearest)
                {
                    nearest = near;
                    hit.collider = collider;
                    hit.distance = near * length;
                }
            }
            return hit;
        }

        static bool Slab(float origin, float direction, float center, float size, ref float near, ref float far)
        {
            float low = center - size / 2, high = center + size / 2;
            if (direction == 0)
            {
                return origin >= low && origin <= high;
            }
            float first = (low - origin) / direction, second = (high - origin) / direction;
            near = Math.Max(near, Math.Min(first, second));
            far = Math.Min(far, Math.Max(first, second));
            return near <= far;
        }

        // A collider on an object whose body is not simulated takes no part.
        static List<Collider2D> Colliders() => Engine.Live<Collider2D>().Where(c => c.enabled && c.GetComponent<Rigidbody2D>()?.simulated != false).ToList();

        static Vector2 Overlap(Collider2D a, Collider2D b)
        {
            Vector2 apart = a.center - b.center;
            return new Vector2((a.size.x + b.size.x) / 2 - Math.Abs(apart.x), (a.size.y + b.size.y) / 2 - Math.Abs(apart.y));
        }

        internal static void Step()
        {
            List<Collider2D> colliders = Colliders();
            foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>().Where(b => b.simulated))
            {
                if ((body.constraints & RigidbodyConstraints2D.FreezePositionX) != 0)
                {
                    body.velocity.x = 0;
                }
                if ((body.constraints & RigidbodyConstraints2D.FreezePositionY) != 0)
                {
                    body.velocity.y = 0;
                }
                else
                {
                    body.velocity.y += gravity * Time.deltaTime;
                }
                body.transform.position += new Vector3(body.velocity.x, body.velocity.y) * Time.deltaTime;
                foreach (Collider2D own in colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
                {
                    // Only colliders on objects with no Rigidbody2D push bodies out, so two bodies
                    // pass through each other, where Unity would separate them.
                    foreach (Collider2D solid in colliders.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() == null))
                    {
                        Vector2 overlap = Overlap(own, solid), apart = own.center - solid.center;
                        if (overlap.x <= 0 || overlap.y <= 0)
                        {
                            continue;
                        }
                        if (overlap.x < overlap.y)
                        {
                            body.transform.position += new Vector3(apart.x < 0 ? -overlap.x : overlap.x, 0);
                            body.velocity.x = 0;
                        }
                        else
                        {
                            body.transform.position += new Vector3(0, apart.y < 0 ? -overlap.y : overlap.y);
                            body.velocity.y = 0;
                        }
                    }
                }
            }
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Vector2 overlap = Overlap(colliders[i], colliders[j]);
                    if (overlap.x > -contactSlop && overlap.y > -contactSlop && colliders[i].gameObject != colliders[j].gameObject)
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now.Where(pair => !touching.Contains(pair)))
            {
                Touch(a, b, "Enter");
            }
            foreach ((Collider2D a, Collider2D b) in touching.Where(pair => !now.Contains(pair)))
            {
                Touch(a, b, "Exit");
            }
            touching = now;
        }

        /// <summary>
        /// Messages go for any touching pair, even two colliders without bodies, which Unity does
        /// not report to each other.
        /// </summary>
        static void Touch(Collider2D a, Collider2D b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Engine.Send(a.gameObject, "OnTrigger" + phase + "2D", b);
                Engine.Send(b.gameObject, "OnTrigger" + phase + "2D", a);
            }
            else
            {
                Engine.Send(a.gameObject, "OnCollision" + phase + "2D", new Collision2D { gameObject = b.gameObject });
                Engine.Send(b.gameObject, "OnCollision" + phase + "2D", new Collision2D { gameObject = a.gameObject });
            }
        }
    }
}
