// Stand-in for Unity's Transform: parent, ordered children, and local/world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Position, rotation and lossyScale are worked out on each read by walking up the parents;
    /// SetParent with worldPositionStays saves the world values first and writes them back after
    /// the move.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
        public Transform root { get { return m_parent == null ? this : m_parent.root; } }
        public int childCount { get { return m_children.Count; } }
        public Transform GetChild(int index) { return m_children[index]; }
        public int GetSiblingIndex() { return m_parent == null ? Engine.s_roots.IndexOf(m_gameObject) : m_parent.m_children.IndexOf(this); }
        /// <summary>
        /// This walks a copy of the children taken at the call, so moving children out during a
        /// foreach misses none, unlike Unity, whose enumerator reads the live child list by index.
        /// </summary>
        public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 lossyScale { get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = localPosition + localRotation * Vector3.Scale(localScale, p);
            return m_parent == null ? q : m_parent.TransformPoint(q);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = m_parent == null ? p : m_parent.InverseTransformPoint(p);
            q = Quaternion.Inverse(localRotation) * (q - localPosition);
            return new Vector3(Div(q.x, localScale.x), Div(q.y, localScale.y), Div(q.z, localScale.z));
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }


        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, m_parent) || ReferenceEquals(parent, this)) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            Engine.ChangeHierarchy(m_gameObject, () =>
            {
                if (m_parent != null) m_parent.m_children.Remove(this);
                else Engine.s_roots.Remove(m_gameObject);
                m_parent = parent;
                if (parent != null) parent.m_children.Add(this);
                else { m_gameObject.m_inScene = true; Engine.s_roots.Add(m_gameObject); }
            });
            if (!worldPositionStays) return;
            rotation = rot;
            position = pos;
            Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
            localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
        }

        // A '/' path relative to this transform; inactive children count; a trailing '/' is ignored.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.TrimEnd('/').Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in t.m_children) if (c.m_gameObject.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
    }
}
