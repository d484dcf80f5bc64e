// Stand-in for Unity's UnityEngine.Object: the base of every engine object, with Unity's "destroyed equals null" rule.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// The m_destroyed flag drives equality, bool conversion and the null checks of Destroy and
    /// DestroyImmediate.
    /// </summary>
    public class Object
    {
        string m_name = "";
        internal bool m_destroyed;

        public virtual string name { get { return m_name; } set { m_name = value ?? ""; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other)
        {
            if (other == null) return IsNull(this);
            Object o = other as Object;
            return !ReferenceEquals(o, null) && this == o;
        }

        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        internal Object CloneShallow() { return (Object)MemberwiseClone(); }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        // Destroyed at the end of the frame; a GameObject takes its children with it.
        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            Engine.QueueDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj)) Engine.DestroyNow(obj);
        }

        // The active components of that type in the scene.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are gathered, so T = GameObject gives an empty array here, unlike
            // Unity, which returns the active game objects.
            List<T> found = new List<T>();
            foreach (GameObject root in Engine.s_roots.ToArray())
                foreach (GameObject go in Engine.Subtree(root))
                    foreach (Component c in go.m_components)
                        if (c is T t && !c.m_destroyed && go.activeInHierarchy) found.Add(t);
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent); }
    }
}
