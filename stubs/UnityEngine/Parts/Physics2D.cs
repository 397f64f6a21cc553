// Stand-in for UnityEngine 2D physics (not the real library): colliders with world-space shapes, OverlapPoint and RaycastAll; bodies hold their fields (no simulation).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal Vector2 World(Vector2 local) => transform.TransformPoint(local + offset);
        internal Vector2 Local(Vector2 world) => (Vector2)transform.InverseTransformPoint(world) - offset;
        public virtual bool OverlapPoint(Vector2 point) => false;
        // Corners of the shape in world space (circle: polygon of 32 sides).
        internal virtual Vector2[] Outline() => new Vector2[0];
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public override bool OverlapPoint(Vector2 p) { var l = Local(p); return Mathf.Abs(l.x) <= size.x / 2 && Mathf.Abs(l.y) <= size.y / 2; }
        internal override Vector2[] Outline()
        {
            Vector2 h = size / 2;
            return new[] { World(new Vector2(-h.x, -h.y)), World(new Vector2(h.x, -h.y)), World(new Vector2(h.x, h.y)), World(new Vector2(-h.x, h.y)) };
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        float WorldRadius { get { var s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
        public override bool OverlapPoint(Vector2 p) => (p - World(Vector2.zero)).magnitude <= WorldRadius;
        internal override Vector2[] Outline()
        {
            var pts = new Vector2[32]; Vector2 c = World(Vector2.zero); float r = WorldRadius;
            for (int i = 0; i < 32; i++) { float a = i * Mathf.PI * 2 / 32; pts[i] = c + new Vector2(Mathf.Cos(a), Mathf.Sin(a)) * r; }
            return pts;
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        public override bool OverlapPoint(Vector2 p)
        {
            var l = Local(p); bool inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
                if ((points[i].y > l.y) != (points[j].y > l.y) &&
                    l.x < (points[j].x - points[i].x) * (l.y - points[i].y) / (points[j].y - points[i].y) + points[i].x) inside = !inside;
            return inside;
        }
        internal override Vector2[] Outline() => Array.ConvertAll(points, World);
    }

    public enum ForceMode2D { Force, Impulse }

    /// <summary>
    /// No simulation runs here. AddForce changes velocity at once, whereas Unity's Rigidbody2D
    /// collects forces and applies them in the next physics step, so its velocity reads unchanged
    /// right after the call.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f, mass = 1f;
        // A force acts over one fixed step; an impulse at once.
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f);
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
        public Collider2D collider, otherCollider;
    }

    // Built by the host when it reports a collision (OnCollisionEnter2D ...).
    public class Collision2D
    {
        public Collider2D collider, otherCollider;
        public ContactPoint2D[] contacts = new ContactPoint2D[0];
        public GameObject gameObject => collider ? collider.gameObject : null;
    }

    /// <summary>
    /// Only collider, point and distance are filled here. Unity's RaycastHit2D also carries normal,
    /// fraction, transform and rigidbody.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        // A ray starting inside a collider hits it at distance 0 (as with the default query settings).
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit2D>();
            var dir = direction.normalized;
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.OverlapPoint(origin))
                {
                    hits.Add(new RaycastHit2D { collider = c, point = origin });
                    continue;
                }
                // Each shape is hit through its world outline, so a circle is met on its 32-sided
                // polygon. That point lies a little farther along the ray than the true circle
                // edge that Unity's raycast reports.
                var pts = c.Outline();
                float best = float.PositiveInfinity;
                for (int i = 0; i < pts.Length; i++)
                {
                    Vector2 a = pts[i], e = pts[(i + 1) % pts.Length] - a;
                    float den = dir.x * e.y - dir.y * e.x;
                    if (Mathf.Abs(den) < 1e-9f) continue;
                    Vector2 ao = a - origin;
                    float t = (ao.x * e.y - ao.y * e.x) / den, s = (ao.x * dir.y - ao.y * dir.x) / den;
                    if (t >= 0 && s >= 0 && s <= 1 && t < best) best = t;
                }
                if (best > distance || float.IsPositiveInfinity(best)) continue;
                var p = origin + dir * best;
                hits.Add(new RaycastHit2D { collider = c, point = p, distance = best });
            }
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            return hits.ToArray();
        }
    }
}
