// Stand-in for the Unity engine: Transform, RectTransform and RectTransformUtility. A world
// position is the parent's world position plus the local one; rotation and scale are not summed.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        Vector3 local;
        Vector3 scale = Vector3.one;
        Quaternion turn = Quaternion.identity;

        public Vector3 localPosition
        {
            get { return local; }
            set { local = value; }
        }

        public Vector3 localScale
        {
            get { return scale; }
            set { scale = value; }
        }

        public Quaternion rotation
        {
            get { return turn; }
            set { turn = value; }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? local : parentTransform.position + local; }
            set { local = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            Engine.Wake(gameObject);
        }

        public Transform GetChild(int index)
        {
            while (gameObject.blank && children.Count <= index)
            {
                Blanks.Create("child" + children.Count, this, true);
            }
            return children[index];
        }

        /// <summary>
        /// Rotation and scale are ignored here, while Unity applies both in TransformPoint.
        /// </summary>
        public Vector3 TransformPoint(Vector3 point)
        {
            return position + point;
        }
    }

    public sealed class RectTransform : Transform
    {
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// The camera is ignored and the result is always true, which Unity returns only when the
        /// point falls on the rectangle's plane.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }
}
