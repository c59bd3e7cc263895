// Stand-in for the Unity engine: the transform hierarchy. Scale is only stored.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        private Quaternion localRotationValue = Quaternion.identity;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Quaternion localRotation
        {
            get { return localRotationValue; }
            set { localRotationValue = value.Normalized(); }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                var worldPosition = position;
                var worldRotation = rotation;
                SetParentLocal(value);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        /// <summary>
        /// Unlike Unity, whose world position also applies the parent's scale, this stub ignores
        /// localScale here and in the setter.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value.Normalized(); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public Vector3 InverseTransformDirection(Vector3 direction)
        {
            return Quaternion.Inverse(rotation) * direction;
        }

        internal void SetParentLocal(Transform value)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }

            parentTransform = value;
            if (value != null)
            {
                value.children.Add(this);
            }
        }

        internal IEnumerable<Transform> Hierarchy()
        {
            return new[] { this }.Concat(children.ToList().SelectMany(x => x.Hierarchy()));
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>
        /// Bottom-left, top-left, top-right, bottom-right around the position.
        /// </summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            // Unlike Unity, which places the corners by the pivot, rotation and scale, this stub
            // centres them on the position and ignores rotation and scale.
            var half = new Vector3(sizeDelta.x / 2f, sizeDelta.y / 2f, 0f);
            corners[0] = position + new Vector3(-half.x, -half.y, 0f);
            corners[1] = position + new Vector3(-half.x, half.y, 0f);
            corners[2] = position + half;
            corners[3] = position + new Vector3(half.x, -half.y, 0f);
        }
    }
}
