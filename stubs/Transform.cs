// Stand-in for Unity's Transform and RectTransform: not Unity. Rotation is about z alone, all this 2D game uses.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        Vector3 _localPosition;
        float _localAngle;
        Vector3 _localScale = Vector3.one;

        internal Transform CopyValues()
        {
            var copy = (Transform)ShallowCopy();
            copy._parent = null;
            typeof(Transform).GetField("_children", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(copy, new List<Transform>());
            return copy;
        }

        public Transform parent
        {
            get { return _parent; }
            // the world position, angle and scale stay
            set
            {
                Vector3 worldPosition = position, worldScale = lossyScale;
                float worldAngle = Angle;
                bool wasActive = gameObject.activeInHierarchy;
                Engine.Version++;
                if (_parent != null) _parent._children.Remove(this);
                _parent = value;
                if (value != null) value._children.Add(this);
                position = worldPosition;
                Angle = worldAngle;
                var parentScale = value == null ? Vector3.one : value.lossyScale;
                _localScale = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
                if (wasActive != gameObject.activeInHierarchy) Engine.ActivationChanged(gameObject, !wasActive);
            }
        }

        public IEnumerator GetEnumerator() { return new List<Transform>(_children).GetEnumerator(); }

        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        internal float Angle
        {
            get { return _parent == null ? _localAngle : _parent.Angle + _localAngle; }
            set { _localAngle = _parent == null ? value : value - _parent.Angle; }
        }

        public Vector3 eulerAngles
        {
            // Only z is ever non-zero here, wrapped into 0 to 360, so a 3D rotation set through
            // rotation loses its x and y parts.
            get { return new Vector3(0, 0, Mathf.Repeat(Angle, 360f)); }
            set { Angle = value.z; }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(0, 0, Angle); }
            set { Angle = value.eulerAngles.z; }
        }

        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

        public Vector3 lossyScale
        {
            get
            {
                if (_parent == null) return _localScale;
                var p = _parent.lossyScale;
                return new Vector3(p.x * _localScale.x, p.y * _localScale.y, p.z * _localScale.z);
            }
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            var scaled = new Vector3(point.x * _localScale.x, point.y * _localScale.y, point.z * _localScale.z);
            var local = _localPosition + Quaternion.Euler(0, 0, _localAngle) * scaled;
            return _parent == null ? local : _parent.TransformPoint(local);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            var local = _parent == null ? point : _parent.InverseTransformPoint(point);
            var unrotated = Quaternion.Euler(0, 0, -_localAngle) * (local - _localPosition);
            return new Vector3(unrotated.x / _localScale.x, unrotated.y / _localScale.y, unrotated.z / _localScale.z);
        }

        // Moves in the object's own space, as Unity's Translate does by default.
        public void Translate(Vector3 translation) { position += rotation * translation; }

        /// <summary>
        /// Only the z angle is kept and x and y are ignored, unlike Unity, which rotates in all
        /// three axes.
        /// </summary>
        public void Rotate(Vector3 eulers) { _localAngle += eulers.z; }

        public void Rotate(float xAngle, float yAngle, float zAngle) { _localAngle += zAngle; }
    }

    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// Only stored here: unlike Unity, it does not size a rect or feed any layout.
        /// </summary>
        public Vector2 sizeDelta { get; set; }
    }
}
