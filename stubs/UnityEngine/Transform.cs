// Stand-in for the Unity engine's API (UnityEngine): Transform, the parent chain of local position,
// rotation and scale that gives world space.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Transform _parent;
        private readonly List<Transform> _children = new List<Transform>();
        private Vector3 _localPosition = Vector3.zero;
        private Quaternion _localRotation = Quaternion.identity;
        private Vector3 _localScale = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        /// <summary>Product of the local scales up the chain (ignores skew, as an approximation).</summary>
        public Vector3 lossyScale { get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); } }

        public Transform parent { get { return _parent; } }
        public int childCount { get { return _children.Count; } }
        public Transform GetChild(int index) { return _children[index]; }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            for (Transform t = p; t != null; t = t._parent)
            {
                if (t == this)
                {
                    Debug.LogError("Cannot make a transform a child of itself or of its children.");
                    return;
                }
            }
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 worldPosition = position, scale = lossyScale;
            Quaternion worldRotation = rotation;
            // No OnTransformParentChanged or OnTransformChildrenChanged message is sent here,
            // while Unity sends them to the moved transform and to its old and new parents.
            SetParentSilently(p);
            if (worldPositionStays)
            {
                rotation = worldRotation;
                position = worldPosition;
                _localScale = p == null ? scale : Divide(scale, p.lossyScale);
            }
            gameObject.ActivationChanged(wasActive);
        }

        internal void SetParentSilently(Transform p)
        {
            if (_parent != null)
            {
                _parent._children.Remove(this);
            }
            _parent = p;
            if (p != null)
            {
                p._children.Add(this);
            }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = _localPosition + _localRotation * Vector3.Scale(_localScale, point);
            return _parent == null ? p : _parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = _parent == null ? point : _parent.InverseTransformPoint(point);
            return Divide(Quaternion.Inverse(_localRotation) * (p - _localPosition), _localScale);
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        private static Vector3 Divide(Vector3 v, Vector3 s)
        {
            return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
        }
    }
}
