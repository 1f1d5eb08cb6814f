// Stand-in for the Unity engine (not Unity's code): Transform, parent-relative position and
// rotation (no scale).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        /// <summary>
        /// Here parent has a private setter, so only SetParent can change it; Unity's
        /// Transform.parent also has a public setter.
        /// </summary>
        public Transform parent { get; private set; }

        public Transform root
        {
            get { return parent == null ? this : parent.root; }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        /// <summary>
        /// Each angle in 0 to 360.
        /// </summary>
        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            parent = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }
    }
}
