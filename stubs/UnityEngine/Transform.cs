/*
 * Stand-in for the engine's Transform and RectTransform: local position, rotation and scale, a
 * parent and ordered children. A world position is the parent's position plus the parent's scale
 * times the local position (rotation is not applied). Every object gets a RectTransform.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get { return parentTransform; } }

        public int childCount { get { return children.Count; } }

        internal Vector3 lossyScale
        {
            get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
            set { localPosition = parent == null ? value : Vector3.Divide(value - parent.position, parent.lossyScale); }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position, scale = lossyScale;
            Host.Attach(this, p);
            if (!worldPositionStays) return;
            position = world;
            localScale = p == null ? scale : Vector3.Divide(scale, p.lossyScale);
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }
    }

    public class RectTransform : Transform
    {
    }
}
