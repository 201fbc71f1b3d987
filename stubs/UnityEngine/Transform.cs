// Stand-in for the Unity engine's Transform, RectTransform and RectTransformUtility: the hierarchy
// and its local/world maths. A RectTransform has its anchors and pivot at the centre, so its
// anchoredPosition is its local x/y and its rect is sizeDelta around the origin.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform _Parent;
        internal readonly List<Transform> _Children = new List<Transform>();

        private Vector3 _LocalPosition;
        private Quaternion _LocalRotation = Quaternion.identity;
        private Vector3 _LocalScale = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent { get { return _Parent; } }

        public Vector3 localPosition
        {
            get { return _LocalPosition; }
            set { _LocalPosition = value; }
        }

        /// <summary>
        /// World space: the parent's TransformPoint of the local position.
        /// </summary>
        public Vector3 position
        {
            get { return _Parent == null ? _LocalPosition : _Parent.TransformPoint(_LocalPosition); }
            set { _LocalPosition = _Parent == null ? value : _Parent.InverseTransformPoint(value); }
        }

        public Quaternion localRotation
        {
            get { return _LocalRotation; }
            set { _LocalRotation = value; }
        }

        public Quaternion rotation
        {
            get { return _Parent == null ? _LocalRotation : _Parent.rotation * _LocalRotation; }
            set { _LocalRotation = _Parent == null ? value : Quaternion.Inverse(_Parent.rotation) * value; }
        }

        public Vector3 localScale
        {
            get { return _LocalScale; }
            set { _LocalScale = value; }
        }

        internal Vector3 lossyScale
        {
            get
            {
                if (_Parent == null)
                {
                    return _LocalScale;
                }
                Vector3 parentScale = _Parent.lossyScale;
                return new Vector3(parentScale.x * _LocalScale.x, parentScale.y * _LocalScale.y, parentScale.z * _LocalScale.z);
            }
        }

        public int childCount { get { return _Children.Count; } }

        public Transform GetChild(int index)
        {
            return _Children[index];
        }

        /// <summary>
        /// Local point to world space, through every parent.
        /// </summary>
        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 scaled = new Vector3(position.x * _LocalScale.x, position.y * _LocalScale.y, position.z * _LocalScale.z);
            Vector3 local = _LocalPosition + Quaternion.Rotate(_LocalRotation, scaled);
            return _Parent == null ? local : _Parent.TransformPoint(local);
        }

        internal Vector3 InverseTransformPoint(Vector3 position)
        {
            if (_Parent != null)
            {
                position = _Parent.InverseTransformPoint(position);
            }
            Vector3 unrotated = Quaternion.Rotate(Quaternion.Inverse(_LocalRotation), position - _LocalPosition);
            return new Vector3(Divide(unrotated.x, _LocalScale.x), Divide(unrotated.y, _LocalScale.y), Divide(unrotated.z, _LocalScale.z));
        }

        private static float Divide(float value, float scale)
        {
            return scale == 0f ? 0f : value / scale;
        }

        /// <summary>
        /// Rotates by the euler angles (degrees) in local space.
        /// </summary>
        public void Rotate(Vector3 eulers)
        {
            _LocalRotation = _LocalRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        /// <summary>
        /// Moves this transform to the end of parent's children (null: a root). With
        /// worldPositionStays the world position, rotation and scale are kept, otherwise the local
        /// values.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;

            Engine.Link(this, parent);

            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = parent == null ? Vector3.one : parent.lossyScale;
                _LocalScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }

            bool isActive = gameObject.activeInHierarchy;
            if (wasActive != isActive)
            {
                Engine.PropagateActivation(gameObject, isActive);
            }
        }

        private List<Transform> Siblings
        {
            get { return _Parent == null ? Engine._Roots : _Parent._Children; }
        }

        public int GetSiblingIndex()
        {
            return Siblings.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> siblings = Siblings;
            siblings.Remove(this);
            if (index < 0)
            {
                index = 0;
            }
            if (index > siblings.Count)
            {
                index = siblings.Count;
            }
            siblings.Insert(index, this);
        }

        /// <summary>
        /// Enumerates a snapshot of the children, so the loop may destroy or move them.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _Children.ToArray().GetEnumerator();
        }

        internal virtual void CopyLocalValues(Transform source)
        {
            _LocalPosition = source._LocalPosition;
            _LocalRotation = source._LocalRotation;
            _LocalScale = source._LocalScale;
        }
    }

    public sealed class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        private Vector2 _SizeDelta = new Vector2(100f, 100f);

        internal RectTransform()
        {
        }

        public Vector2 sizeDelta
        {
            get { return _SizeDelta; }
            set { _SizeDelta = value; }
        }

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>
        /// The size around the centre pivot, in local space.
        /// </summary>
        public Rect rect
        {
            get { return new Rect(-_SizeDelta.x * 0.5f, -_SizeDelta.y * 0.5f, _SizeDelta.x, _SizeDelta.y); }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal)
            {
                _SizeDelta.x = size;
            }
            else
            {
                _SizeDelta.y = size;
            }
        }

        internal override void CopyLocalValues(Transform source)
        {
            base.CopyLocalValues(source);
            if (source is RectTransform rectTransform)
            {
                _SizeDelta = rectTransform._SizeDelta;
            }
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// The screen point seen through cam (null: the screen itself is world space) on the
        /// rect's plane, in the rect's local space.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 world = cam == null ? new Vector3(screenPoint.x, screenPoint.y, 0f) : cam.ScreenToWorldPoint(screenPoint);
            world.z = rect.position.z;
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }
    }
}
