// Stand-in for the Unity engine: 2D colliders, bodies and line casts computed from the shapes
// that are in the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        static int nextId;
        internal readonly int id = ++nextId;
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody => gameObject.GetComponent<Rigidbody2D>();
        internal virtual float Radius => 0f;
        internal Vector2 Center => (Vector2)transform.position + offset;

        internal bool Overlaps(Collider2D other) =>
            (Center - other.Center).sqrMagnitude < (Radius + other.Radius) * (Radius + other.Radius);

        /// <summary>Fraction along the segment where it first touches this shape, or -1; 0 when it
        /// starts inside.</summary>
        internal float Intersect(Vector2 a, Vector2 b)
        {
            Vector2 d = b - a, f = a - Center;
            float r = Radius;
            float c = f.sqrMagnitude - r * r;
            if (c <= 0f) return 0f;
            float qa = d.sqrMagnitude;
            if (qa == 0f) return -1f;
            float qb = 2f * (f.x * d.x + f.y * d.y);
            float disc = qb * qb - 4f * qa * c;
            if (disc < 0f) return -1f;
            float t = (-qb - (float)Math.Sqrt(disc)) / (2f * qa);
            return t >= 0f && t <= 1f ? t : -1f;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius => radius;
    }

    public class Rigidbody2D : Component
    {
        static int moves;
        internal Vector2? target;
        /// <summary>When MovePosition was last called; trigger events go out in that order.</summary>
        internal int moved;
        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }
        /// <summary>As in Unity, the body gets there at the next physics step, not at once.</summary>
        public void MovePosition(Vector2 p)
        {
            target = p;
            moved = ++moves;
        }

        internal void Step()
        {
            if (target == null) return;
            position = target.Value;
            target = null;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        internal float fraction;
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics2D
    {
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = -1)
        {
            var all = LinecastAll(start, end, layerMask);
            return all.Length > 0 ? all[0] : new RaycastHit2D();
        }

        /// <summary>Every enabled collider of an active object on a layer in the mask that the
        /// segment touches, nearest first (triggers and shapes the segment starts in included).</summary>
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask = -1)
        {
            var hits = new List<RaycastHit2D>();
            foreach (var c in Engine.Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t = c.Intersect(start, end);
                if (t < 0f) continue;
                hits.Add(new RaycastHit2D { collider = c, fraction = t });
            }
            return hits.OrderBy(h => h.fraction).ToArray();
        }
    }
}
