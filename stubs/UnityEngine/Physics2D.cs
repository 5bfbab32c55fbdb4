// Stand-in for the Unity engine (2D colliders and bodies); not Unity's code. Shapes are axis
// aligned boxes and circles, scaled with their objects.
using System;

namespace UnityEngine
{
    /// <summary>A 2D shape that mouse messages and trigger contacts use.</summary>
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        /// <summary>The body on this object or a parent; colliders without one stay still.</summary>
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        internal Vector2 Center { get { return transform.TransformPoint(offset); } }

        internal Vector2 Scale
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(s.x), Math.Abs(s.y));
            }
        }

        public abstract bool OverlapPoint(Vector2 point);

        /// <summary>Half the width and height of the box around the shape.</summary>
        internal abstract Vector2 Extents { get; }

        internal bool Overlaps(Collider2D other)
        {
            CircleCollider2D circleA = this as CircleCollider2D;
            CircleCollider2D circleB = other as CircleCollider2D;
            if (circleA != null && circleB != null)
                return Vector2.Distance(Center, other.Center) <= circleA.WorldRadius + circleB.WorldRadius;
            if (circleA != null || circleB != null)
            {
                CircleCollider2D circle = circleA ?? circleB;
                Collider2D box = circleA != null ? other : this;
                Vector2 c = circle.Center, b = box.Center, e = box.Extents;
                Vector2 nearest = new Vector2(Mathf.Clamp(c.x, b.x - e.x, b.x + e.x), Mathf.Clamp(c.y, b.y - e.y, b.y + e.y));
                return Vector2.Distance(c, nearest) <= circle.WorldRadius;
            }
            Vector2 d = Center - other.Center;
            Vector2 sum = Extents + other.Extents;
            return Math.Abs(d.x) <= sum.x && Math.Abs(d.y) <= sum.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 Extents { get { return Vector2.Scale(size, Scale) / 2f; } }

        public override bool OverlapPoint(Vector2 point)
        {
            Vector2 d = point - Center;
            Vector2 e = Extents;
            return Math.Abs(d.x) <= e.x && Math.Abs(d.y) <= e.y;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius { get { return radius * Math.Max(Scale.x, Scale.y); } }
        internal override Vector2 Extents { get { return new Vector2(WorldRadius, WorldRadius); } }

        public override bool OverlapPoint(Vector2 point) { return Vector2.Distance(point, Center) <= WorldRadius; }
    }

    /// <summary>Marks the colliders of its object and children as moving, so they raise trigger contacts.</summary>
    public class Rigidbody2D : Component
    {
    }
}
