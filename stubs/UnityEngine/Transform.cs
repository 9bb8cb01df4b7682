// Stands in for Unity's Transform and RectTransform: local position, rotation and scale under a
// parent, world values computed through the parents.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// World values are folded through the parent chain on every read, and SetParent keeps the
    /// world pose as Unity's one-argument SetParent does.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.ToWorld(localPosition); }
            set { localPosition = parentT == null ? value : parentT.ToLocal(value); }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        /// <summary>
        /// Read-only here, while Unity's parent setter reparents the transform.
        /// </summary>
        public Transform parent => parentT;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        // Keeps the world position, rotation and scale, as Unity's SetParent(parent) does.
        public void SetParent(Transform p)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = LossyScale();
            if (parentT == null)
            {
                Host.Roots.Remove(gameObject);
            }
            else
            {
                parentT.children.Remove(this);
            }
            parentT = p;
            if (p == null)
            {
                Host.Roots.Add(gameObject);
            }
            else
            {
                p.children.Add(this);
            }
            position = pos;
            rotation = rot;
            Vector3 ps = p == null ? Vector3.one : p.LossyScale();
            localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            gameObject.ActiveChanged(was);
        }

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.x != 0f || dir.y != 0f || dir.z != 0f)
            {
                rotation = Quaternion.LookRotation(dir);
            }
        }

        Vector3 LossyScale()
        {
            Vector3 s = localScale;
            for (Transform p = parentT; p != null; p = p.parentT)
            {
                s = new Vector3(s.x * p.localScale.x, s.y * p.localScale.y, s.z * p.localScale.z);
            }
            return s;
        }

        // A point in this transform's space, in world space.
        Vector3 ToWorld(Vector3 p)
        {
            Vector3 s = localScale;
            Vector3 q = localRotation * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z) + localPosition;
            return parentT == null ? q : parentT.ToWorld(q);
        }

        // A world point, in this transform's space.
        Vector3 ToLocal(Vector3 w)
        {
            Vector3 q = parentT == null ? w : parentT.ToLocal(w);
            Vector3 p = Quaternion.Inverse(localRotation) * (q - localPosition);
            Vector3 s = localScale;
            return new Vector3(Div(p.x, s.x), Div(p.y, s.y), Div(p.z, s.z));
        }

        static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }
    }

    /// <summary>
    /// Only sizeDelta is kept, with no anchors, pivot or layout, unlike Unity's RectTransform.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }
}
