// Stand-in for Unity's 2D physics: box colliders (z rotation honoured), trigger and collision messages,
// gravity for simulated bodies, which rest on colliders that have no simulated body, and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool simulated = true;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new(1, 1), offset;
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 normal, point;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> triggers = new(), contacts = new();

        internal static void Clear()
        {
            triggers.Clear();
            contacts.Clear();
        }

        static List<BoxCollider2D> Colliders() => Object.FindObjectsOfType<BoxCollider2D>(false).Where(c => c.enabled).ToList();

        static bool Simulated(GameObject g) => g.GetComponent<Rigidbody2D>() is { simulated: true };

        internal static void Step()
        {
            var colliders = Colliders();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            var solid = colliders.Where(c => !c.isTrigger && !Simulated(c.gameObject)).Select(c => (collider: c, box: new Box(c))).ToList();
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>(false).Where(r => r.simulated))
            {
                Transform t = body.transform;
                body.velocity += Vector2.down * (9.81f * Time.fixedDeltaTime);
                t.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
                foreach (var a in colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
                {
                    var moving = new Box(a);
                    foreach (var (b, box) in solid)
                    {
                        if (!Overlap(moving, box, out var normal, out float depth)) continue;
                        touching.Add((a, b));
                        // Ground-like faces lift the body straight up, so it does not slide down a slope.
                        if (normal.y > 0.7f)
                        {
                            t.position += new Vector3(0, depth / normal.y);
                            body.velocity = new Vector2(body.velocity.x, 0);
                        }
                        else t.position += (Vector3)(normal * depth);
                        moving = new Box(a);
                    }
                }
            }
            foreach (var (a, b) in touching.Except(contacts))
            {
                Engine.Broadcast(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
                Engine.Broadcast(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
            }
            contacts = touching;

            var overlapping = new HashSet<(Collider2D, Collider2D)>();
            var boxes = colliders.Select(c => new Box(c)).ToList();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && Overlap(boxes[i], boxes[j], out _, out _))
                        overlapping.Add((a, b));
                }
            Tell(overlapping.Except(triggers), "OnTriggerEnter2D");
            Tell(triggers.Except(overlapping), "OnTriggerExit2D");
            triggers = overlapping;
        }

        static void Tell(IEnumerable<(Collider2D, Collider2D)> pairs, string message)
        {
            foreach (var (a, b) in pairs.ToList())
            {
                Engine.Broadcast(a.gameObject, message, b);
                Engine.Broadcast(b.gameObject, message, a);
            }
        }

        /// <summary>A collider's box where it stands now: its corners, and its own x and y axes in the world.</summary>
        sealed class Box
        {
            public readonly Vector2[] corners;
            public readonly Vector2 u, v;

            public Box(BoxCollider2D c)
            {
                Transform t = c.transform;
                Vector3 s = t.lossyScale;
                u = t.rotation * Vector3.right;
                v = t.rotation * Vector3.up;
                Vector2 center = (Vector2)t.position + c.offset.x * s.x * u + c.offset.y * s.y * v;
                Vector2 hx = u * (c.size.x * Mathf.Abs(s.x) / 2), hy = v * (c.size.y * Mathf.Abs(s.y) / 2);
                corners = new[] { center + hx + hy, center + hx - hy, center - hx - hy, center - hx + hy };
            }
        }

        /// <summary>Separating axes: the normal and depth that push a out of b along the shallowest axis.</summary>
        static bool Overlap(Box a, Box b, out Vector2 normal, out float depth)
        {
            var (pa, pb) = (a.corners, b.corners);
            normal = Vector2.zero;
            depth = float.MaxValue;
            foreach (var axis in new[] { a.u, a.v, b.u, b.v })
            {
                float a0 = pa.Min(p => Vector2.Dot(p, axis)), a1 = pa.Max(p => Vector2.Dot(p, axis));
                float b0 = pb.Min(p => Vector2.Dot(p, axis)), b1 = pb.Max(p => Vector2.Dot(p, axis));
                float o = MathF.Min(a1, b1) - MathF.Max(a0, b0);
                if (o <= 0) return false;
                if (o < depth)
                {
                    depth = o;
                    normal = a0 + a1 < b0 + b1 ? -axis : axis;
                }
            }
            return true;
        }

        /// <summary>The nearest enabled collider on the mask, triggers included; a ray starting inside one hits it at once.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            Vector2 d = direction.normalized;
            foreach (var c in Colliders().Where(c => (layerMask >> c.gameObject.layer & 1) != 0))
            {
                var box = new Box(c);
                var (p, u, v) = (box.corners, box.u, box.v);
                Vector2 center = (p[0] + p[2]) / 2, normal = -d;
                float enter = 0, exit = distance;
                foreach (var axis in new[] { u, v })
                {
                    float half = Vector2.Dot(p[0] - center, axis), o = Vector2.Dot(origin - center, axis), s = Vector2.Dot(d, axis);
                    if (MathF.Abs(s) < 1e-6f)
                    {
                        if (MathF.Abs(o) > half) enter = float.MaxValue;
                        continue;
                    }
                    float t0 = (-half - o) / s, t1 = (half - o) / s;
                    if (t0 > t1) (t0, t1) = (t1, t0);
                    if (t0 > enter)
                    {
                        enter = t0;
                        normal = s > 0 ? -axis : axis;
                    }
                    exit = MathF.Min(exit, t1);
                }
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hit = new RaycastHit2D { collider = c, normal = normal, point = origin + d * enter };
                }
            }
            return hit;
        }
    }
}
