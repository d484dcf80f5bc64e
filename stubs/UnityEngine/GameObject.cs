// Stand-in for Unity's GameObject: a named node of the scene that carries components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Each object starts with its own Transform as its first component and joins the scene roots
    /// unless Engine.s_buildingAsset is set; the component lookups and SendMessage skip destroyed
    /// components.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_inScene;
        Transform m_transform;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_inScene = !Engine.s_buildingAsset;
            if (m_inScene) Engine.s_roots.Add(this);
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return m_transform; } }
        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed || !m_activeSelf) return false;
                Transform p = m_transform.m_parent;
                return p == null ? m_inScene : p.m_gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            Engine.ChangeHierarchy(this, () => m_activeSelf = value);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return m_transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components) if (!c.m_destroyed && c is T t) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> l = new List<T>();
            foreach (Component c in m_components) if (!c.m_destroyed && c is T t) l.Add(t);
            return l.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> l = new List<T>();
            foreach (GameObject go in Engine.Subtree(this))
                if (includeInactive || go.activeInHierarchy)
                    foreach (Component c in go.m_components) if (!c.m_destroyed && c is T t) l.Add(t);
            return l.ToArray();
        }

        // Calls the named method on every MonoBehaviour of this object that has it (none needed).
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in m_components.ToArray())
                if (c is MonoBehaviour && !c.m_destroyed) Engine.Send(c, methodName, value);
        }

        // Active objects only: a root name, a '/' path from a root, or else any object of that name.
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.Trim('/');
            int slash = path.IndexOf('/');
            foreach (GameObject root in Engine.s_roots.ToArray())
            {
                if (!root.activeInHierarchy) continue;
                if (slash < 0 ? root.name == path : root.name == path.Substring(0, slash))
                {
                    Transform t = slash < 0 ? root.transform : root.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            }
            if (slash >= 0) return null;
            foreach (GameObject root in Engine.s_roots.ToArray())
                foreach (GameObject go in Engine.Subtree(root))
                    if (go.name == path && go.activeInHierarchy) return go;
            return null;
        }
    }
}
