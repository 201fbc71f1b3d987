// Stand-in for the Unity engine's 2D physics queries: box colliders and point overlap.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        internal abstract bool OverlapPoint(Vector2 point);
    }

    public sealed class BoxCollider2D : Collider2D
    {
        private Vector2 _Size = new Vector2(1f, 1f);
        private Vector2 _Offset;

        /// <summary>
        /// In local space, so it follows the object's position, rotation and scale.
        /// </summary>
        public Vector2 size
        {
            get { return _Size; }
            set { _Size = value; }
        }

        public Vector2 offset
        {
            get { return _Offset; }
            set { _Offset = value; }
        }

        internal override bool OverlapPoint(Vector2 point)
        {
            Vector3 local = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
            float dx = local.x - _Offset.x;
            float dy = local.y - _Offset.y;
            return dx >= -_Size.x * 0.5f && dx <= _Size.x * 0.5f && dy >= -_Size.y * 0.5f && dy <= _Size.y * 0.5f;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Every enabled collider on an active object that holds the world point, lowest z first.
        /// </summary>
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            List<Collider2D> hits = new List<Collider2D>();
            Engine._Colliders.RemoveAll(c => c._Destroyed);
            foreach (Collider2D collider in Engine._Colliders)
            {
                if (collider.enabled && collider.gameObject.activeInHierarchy && collider.OverlapPoint(point))
                {
                    hits.Add(collider);
                }
            }
            // OrderBy is stable: equal depths keep creation order.
            return hits.OrderBy(c => c.transform.position.z).ToArray();
        }
    }
}
