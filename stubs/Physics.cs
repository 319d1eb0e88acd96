// Stand-in for Unity's 2D physics: box triggers and raycasts, turned and scaled with their transforms.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
        public Vector2 offset;

        internal Vector2[] Corners()
        {
            Vector2 half = size / 2;
            return new[] { Corner(-half.x, -half.y), Corner(half.x, -half.y), Corner(half.x, half.y), Corner(-half.x, half.y) };
        }

        Vector2 Corner(float x, float y) => transform.TransformPoint(new Vector3(offset.x + x, offset.y + y, 0));

        /// <summary>
        /// Where along the ray (in world units) it enters this box, if within distance.
        /// </summary>
        internal float? Enter(Vector2 origin, Vector2 direction, float distance)
        {
            Vector3 start = transform.InverseTransformPoint(origin);
            Vector3 step = transform.InverseTransformPoint(origin + direction.normalized) - start;
            float near = 0, far = distance;
            bool hit = Slab(start.x - offset.x, step.x, size.x / 2, ref near, ref far) && Slab(start.y - offset.y, step.y, size.y / 2, ref near, ref far);
            return hit ? near : null;
        }

        static bool Slab(float start, float step, float half, ref float near, ref float far)
        {
            if (Math.Abs(step) < 1e-9f)
            {
                return Math.Abs(start) <= half;
            }
            float a = (-half - start) / step, b = (half - start) / step;
            near = Math.Max(near, Math.Min(a, b));
            far = Math.Min(far, Math.Max(a, b));
            return near <= far;
        }
    }

    /// <summary>
    /// Only collider and distance are carried, where Unity's RaycastHit2D also gives point, normal
    /// and fraction; a miss keeps distance at float.MaxValue, while Unity's missed hit reads 0.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        /// <summary>
        /// The nearest active box on the masked layers that the ray meets within distance.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D nearest = new RaycastHit2D { distance = float.MaxValue };
            // Only box colliders are cast against, unlike Unity, which tests every Collider2D
            // shape.
            foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D>().Where(b => (layerMask & (1 << b.gameObject.layer)) != 0))
            {
                float? enter = box.Enter(origin, direction, distance);
                if (enter < nearest.distance)
                {
                    nearest = new RaycastHit2D { collider = box, distance = enter.Value };
                }
            }
            return nearest;
        }

        /// <summary>
        /// Calls OnTriggerEnter2D on both objects of each pair of boxes that began to overlap
        /// since the last step; a pair is called again only after it has parted.
        /// </summary>
        internal static void Step()
        {
            // Every overlapping pair gets OnTriggerEnter2D whatever its isTrigger flags, while
            // Unity needs a trigger and a Rigidbody2D in the pair; OnTriggerStay2D and
            // OnTriggerExit2D are never sent here.
            BoxCollider2D[] boxes = Object.FindObjectsOfType<BoxCollider2D>();
            Vector2[][] corners = boxes.Select(b => b.Corners()).ToArray();
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Length; i++)
            {
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    if (Overlap(corners[i], corners[j]) && Overlap(corners[j], corners[i]))
                    {
                        now.Add((boxes[i], boxes[j]));
                    }
                }
            }
            (BoxCollider2D, BoxCollider2D)[] entered = now.Where(pair => !touching.Contains(pair)).ToArray();
            touching = now;
            foreach ((BoxCollider2D a, BoxCollider2D b) in entered)
            {
                Touch(a, b);
                Touch(b, a);
            }
        }

        static void Touch(Collider2D self, Collider2D other)
        {
            foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                behaviour.Call("OnTriggerEnter2D", other);
            }
        }

        /// <summary>
        /// False when one of a's edge normals separates the two boxes.
        /// </summary>
        static bool Overlap(Vector2[] a, Vector2[] b)
        {
            for (int i = 0; i < 2; i++)
            {
                Vector2 edge = a[i + 1] - a[i];
                Vector2 axis = new Vector2(-edge.y, edge.x);
                float minA = a.Min(p => Dot(p, axis)), maxA = a.Max(p => Dot(p, axis));
                float minB = b.Min(p => Dot(p, axis)), maxB = b.Max(p => Dot(p, axis));
                if (maxA < minB || maxB < minA)
                {
                    return false;
                }
            }
            return true;
        }

        static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;
    }
}
