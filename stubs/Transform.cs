// Stand-in for Unity's Transform and RectTransform: local and world pose with parents, children in order; state only.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Vector3 localPositionValue;
        Quaternion localRotationValue = Quaternion.identity;
        Vector3 localScaleValue = Vector3.one;
        Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform()
        {
        }

        /// <summary>
        /// Internal here, so scripts cannot use localPosition or localRotation, which are public in
        /// Unity.
        /// </summary>
        internal Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        internal Quaternion localRotation
        {
            get { return localRotationValue; }
            set { localRotationValue = value; }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; }
        }

        /// <summary>
        /// Read-only here, while Unity's localEulerAngles can also be set.
        /// </summary>
        public Vector3 localEulerAngles
        {
            get { return localRotationValue.eulerAngles; }
        }

        public Vector3 position
        {
            get { return parentValue is null ? localPositionValue : parentValue.TransformPoint(localPositionValue); }
            set { localPositionValue = parentValue is null ? value : parentValue.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentValue is null ? localRotationValue : Quaternion.Product(parentValue.rotation, localRotationValue); }
            set { localRotationValue = parentValue is null ? value : Quaternion.Product(Quaternion.Inverse(parentValue.rotation), value); }
        }

        // World scale, ignoring rotation between the levels.
        internal Vector3 lossyScale
        {
            get { return parentValue is null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue); }
        }

        public Vector3 right
        {
            get { return Quaternion.Rotate(rotation, Vector3.right); }
        }

        public Transform parent
        {
            get { return parentValue; }
            set { SetParent(value, true); }
        }

        internal Transform root
        {
            get { return parentValue is null ? this : parentValue.root; }
        }

        // The child goes last among its new siblings; worldPositionStays keeps its world pose.
        internal void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            if (!(parentValue is null))
            {
                parentValue.children.Remove(this);
            }
            parentValue = newParent;
            if (!(newParent is null))
            {
                newParent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                localScaleValue = newParent is null ? worldScale : Divide(worldScale, newParent.lossyScale);
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotationValue = Quaternion.Product(localRotationValue, Quaternion.Euler(xAngle, yAngle, zAngle));
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // A direct child by name, inactive too; "a/b" walks down.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next is null)
                {
                    return null;
                }
                t = next;
            }
            return t;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localPositionValue + Quaternion.Rotate(localRotationValue, Vector3.Scale(localScaleValue, p));
            return parentValue is null ? local : parentValue.TransformPoint(local);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = parentValue is null ? p : parentValue.InverseTransformPoint(p);
            return Divide(Quaternion.Rotate(Quaternion.Inverse(localRotationValue), local - localPositionValue), localScaleValue);
        }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        // Used when a clone is built: pose and place under parent, without moving anything else.
        internal void Place(Transform from, Transform newParent)
        {
            localPositionValue = from.localPositionValue;
            localRotationValue = from.localRotationValue;
            localScaleValue = from.localScaleValue;
            if (!(newParent is null))
            {
                parentValue = newParent;
                newParent.children.Add(this);
            }
        }

        // Takes the place of old in the hierarchy (RectTransform replacing a Transform).
        internal void TakeOver(Transform old)
        {
            localPositionValue = old.localPositionValue;
            localRotationValue = old.localRotationValue;
            localScaleValue = old.localScaleValue;
            parentValue = old.parentValue;
            if (!(parentValue is null))
            {
                parentValue.children[parentValue.children.IndexOf(old)] = this;
            }
            children.AddRange(old.children);
            foreach (Transform child in children)
            {
                child.parentValue = this;
            }
            old.children.Clear();
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// No anchors, pivot or size, unlike Unity's RectTransform; it carries only the Transform
        /// pose.
        /// </summary>
        internal RectTransform()
        {
        }
    }
}
