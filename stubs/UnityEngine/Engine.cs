// Stand-in for the Unity player's inner loop: message dispatch, activation, coroutines, deferred destroy, cloning, scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        /// <summary>
        /// Every frame advances the clock by exactly this step, so Time.deltaTime never varies,
        /// unlike Unity, where it follows the real length of each frame.
        /// </summary>
        public const double Step = 1.0 / 30.0;

        internal static readonly List<GameObject> s_roots = new List<GameObject>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static readonly List<Object> s_destroyQueue = new List<Object>();
        internal static readonly List<Component> s_awakeQueue = new List<Component>();
        internal static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<GameObject>> s_prefabBuilders = new Dictionary<string, Func<GameObject>>();
        internal static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();
        internal static readonly List<GameObject> s_assets = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

        static readonly HashSet<string> s_reported = new HashSet<string>();
        internal static double s_time;
        internal static int s_frame;
        internal static int s_suspend;
        internal static bool s_buildingAsset;
        internal static string s_pendingScene;
        internal static string s_sceneName;

        // ---- messages ----

        static MethodInfo Find(Type type, string name)
        {
            if (s_methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { found = m; break; }
                if (found != null) break;
            }
            s_methods[(type, name)] = found;
            return found;
        }

        // Calls the named method of the most derived type, private ones too; an IEnumerator result runs as a coroutine.
        internal static void Send(Component c, string name, object arg = null)
        {
            if (!(c is MonoBehaviour mb)) return;
            MethodInfo m = Find(c.GetType(), name);
            if (m == null) return;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            object result;
            try { result = m.Invoke(c, args); }
            catch (TargetInvocationException e) { Report(c, name, e.InnerException); return; }
            if (result is IEnumerator routine) mb.StartCoroutine(routine);
        }

        internal static void Report(Component c, string where, Exception e)
        {
            EngineHost.Exceptions.Add(e);
            string line = "[exception] " + c.GetType().Name + "." + where + ": " + e.GetType().Name + ": " + e.Message;
            // An exception whose printed line matches one already shown is still recorded but is
            // not printed again until Reset, whereas Unity logs every occurrence.
            if (!s_reported.Add(line)) return;
            EngineHost.Print(line);
            Console.Error.WriteLine(e);
        }

        // ---- activation ----

        internal static void Added(Component c)
        {
            if (s_suspend > 0) s_awakeQueue.Add(c);
            else if (c.m_gameObject.activeInHierarchy) Activate(c);
        }

        static void Activate(Component c)
        {
            if (c.m_destroyed) return;
            if (!c.m_awoken)
            {
                if (s_suspend > 0) return;
                c.m_awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.m_enabled && !c.m_destroyed && c.m_gameObject.activeInHierarchy) Send(c, "OnEnable");
        }

        internal static void Flush()
        {
            while (s_awakeQueue.Count > 0)
            {
                Component[] batch = s_awakeQueue.ToArray();
                s_awakeQueue.Clear();
                foreach (Component c in batch)
                    if (!c.m_destroyed && !c.m_awoken && c.m_gameObject.activeInHierarchy) Activate(c);
            }
        }

        // Applies a change to the hierarchy and sends OnEnable/OnDisable where activeInHierarchy changed.
        internal static void ChangeHierarchy(GameObject go, Action change)
        {
            List<GameObject> sub = Subtree(go);
            bool[] before = new bool[sub.Count];
            for (int i = 0; i < sub.Count; i++) before[i] = sub[i].activeInHierarchy;
            change();
            for (int i = 0; i < sub.Count; i++)
            {
                GameObject g = sub[i];
                bool now = g.activeInHierarchy;
                if (now == before[i] || g.m_destroyed) continue;
                foreach (Component c in g.m_components.ToArray())
                {
                    if (now) Activate(c);
                    else if (c.m_awoken && c is Behaviour b && b.m_enabled && !c.m_destroyed) Send(c, "OnDisable");
                }
                if (!now) foreach (Coroutine co in s_coroutines) if (ReferenceEquals(co.m_owner.m_gameObject, g)) co.m_done = true;
            }
        }

        internal static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> l = new List<GameObject>();
            AddSubtree(go.transform, l);
            return l;
        }

        static void AddSubtree(Transform t, List<GameObject> l)
        {
            l.Add(t.m_gameObject);
            foreach (Transform c in t.m_children) AddSubtree(c, l);
        }

        internal static string PathOf(GameObject go)
        {
            if (ReferenceEquals(go, null)) return "";
            Transform p = go.transform.m_parent;
            return p == null ? go.name : PathOf(p.m_gameObject) + "/" + go.name;
        }

        internal static bool InScene(GameObject go)
        {
            Transform t = go.transform;
            while (t.m_parent != null) t = t.m_parent;
            return t.m_gameObject.m_inScene && !go.m_destroyed;
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj)
        {
            if (!s_destroyQueue.Contains(obj)) s_destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed) return;
            if (obj is GameObject go)
            {
                List<GameObject> sub = Subtree(go);
                foreach (GameObject g in sub)
                {
                    bool active = g.activeInHierarchy;
                    foreach (Component c in g.m_components.ToArray()) EndComponent(c, active);
                }
                Transform p = go.transform.m_parent;
                if (p != null) p.m_children.Remove(go.transform);
                else { s_roots.Remove(go); s_assets.Remove(go); }
                foreach (GameObject g in sub)
                {
                    g.m_destroyed = true;
                    foreach (Component c in g.m_components) c.m_destroyed = true;
                }
            }
            else if (obj is Transform t)
            {
                Debug.LogError("Destroying the transform of " + PathOf(t.m_gameObject) + " is not permitted");
            }
            else if (obj is Component c)
            {
                EndComponent(c, c.m_gameObject.activeInHierarchy);
                c.m_gameObject.m_components.Remove(c);
                c.m_destroyed = true;
            }
            else obj.m_destroyed = true;
        }

        static void EndComponent(Component c, bool active)
        {
            if (c.m_destroyed || !c.m_awoken) return;
            if (active && c is Behaviour b && b.m_enabled) Send(c, "OnDisable");
            Send(c, "OnDestroy");
            foreach (Coroutine co in s_coroutines) if (ReferenceEquals(co.m_owner, c)) co.m_done = true;
        }

        // ---- cloning ----

        internal static Object Clone(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.m_gameObject;
            if (srcGo == null) return original.CloneShallow();
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> pairs = new List<Component>();
            s_suspend++;
            GameObject copy;
            try
            {
                copy = CopyNode(srcGo, map, pairs);
                foreach (Component src in pairs) CopyFields(src, (Component)map[src], map);
                copy.name = srcGo.name + "(Clone)";
                if (parent != null) copy.transform.SetParent(parent, false);
            }
            finally { s_suspend--; }
            if (s_suspend == 0) Flush();
            return (Object)map[original];
        }

        static GameObject CopyNode(GameObject src, Dictionary<object, object> map, List<Component> pairs)
        {
            GameObject go = new GameObject(src.name);
            go.m_activeSelf = src.m_activeSelf;
            map[src] = go;
            Transform st = src.transform, t = go.transform;
            map[st] = t;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_gameObject = go;
                if (c is Behaviour b) ((Behaviour)n).m_enabled = b.m_enabled;
                go.m_components.Add(n);
                map[c] = n;
                pairs.Add(c);
                Added(n);
            }
            foreach (Transform child in st.m_children)
            {
                GameObject cc = CopyNode(child.m_gameObject, map, pairs);
                s_roots.Remove(cc);
                cc.transform.m_parent = t;
                t.m_children.Add(cc.transform);
            }
            return go;
        }

        // A shallow copy of the script's own fields; references into the copied tree point to the copies.
        // Lists and arrays are copied; delegates, dictionaries and sets are not serialized in Unity, so the copy keeps its own.
        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(src);
                    if (v is Delegate || v is IDictionary || (v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(HashSet<>))) continue;
                    // Every instance field declared below MonoBehaviour is copied, private and
                    // non-serialized ones included, and values that are not Unity Objects, lists
                    // or non-primitive arrays are shared with the original; Unity copies only
                    // serialized fields and gives the copy its own instances of serializable
                    // classes.
                    f.SetValue(dst, Remap(v, map));
                }
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object) return map.TryGetValue(v, out object m) ? m : v;
            // An array whose elements are primitive is shared by the original and the copy, where
            // Unity gives the copy its own array.
            if (v is Array a && !a.GetType().GetElementType().IsPrimitive)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            Type vt = v.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(vt);
                foreach (object e in (IList)v) n.Add(Remap(e, map));
                return n;
            }
            return v;
        }

        // ---- assets and scenes ----

        internal static GameObject LoadPrefab(string path)
        {
            if (s_prefabs.TryGetValue(path, out GameObject cached) && cached != null) return cached;
            if (!s_prefabBuilders.TryGetValue(path, out Func<GameObject> build)) return null;
            bool asset = s_buildingAsset;
            s_buildingAsset = true;
            s_suspend++;
            GameObject go;
            try { go = build(); }
            finally { s_suspend--; s_buildingAsset = asset; }
            if (go != null)
            {
                if (go.transform.m_parent == null && !s_assets.Contains(go)) { s_roots.Remove(go); go.m_inScene = false; s_assets.Add(go); }
                s_prefabs[path] = go;
            }
            if (s_suspend == 0) Flush();
            return go;
        }

        internal static void UnloadScene()
        {
            foreach (GameObject root in s_roots.ToArray()) DestroyNow(root);
            s_coroutines.RemoveAll(co => co.m_done);
        }

        internal static void LoadSceneNow(string name)
        {
            UnloadScene();
            s_sceneName = name;
            bool known = s_scenes.TryGetValue(name, out Action build);
            EngineHost.Print("[scene] " + name + (known ? "" : ": unknown, empty scene"));
            // An unknown name leaves an empty scene once the old one has been torn down, whereas
            // Unity logs an error and keeps the current scene.
            if (!known) return;
            s_suspend++;
            try { build(); }
            finally { s_suspend--; }
            if (s_suspend == 0) Flush();
        }

        // ---- the frame ----

        static List<Component> SceneComponents()
        {
            List<Component> l = new List<Component>();
            foreach (GameObject root in s_roots.ToArray())
                foreach (GameObject g in Subtree(root))
                    foreach (Component c in g.m_components) if (c is MonoBehaviour) l.Add(c);
            return l;
        }

        static bool Live(Component c) { return !c.m_destroyed && ((Behaviour)c).m_enabled && c.m_gameObject.activeInHierarchy; }

        internal static void Frame()
        {
            s_frame++;
            s_time = s_frame * Step;
            List<Component> all = SceneComponents();
            foreach (Component c in all)
                if (c.m_awoken && !c.m_started && Live(c)) { c.m_started = true; Send(c, "Start"); }
            // Only Start and Update are sent each frame, so FixedUpdate and LateUpdate, which
            // Unity also calls, never run here.
            foreach (Component c in all)
                if (c.m_started && Live(c)) Send(c, "Update");
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.m_done) continue;
                if (co.m_owner.m_destroyed || !co.m_owner.m_gameObject.activeInHierarchy) { co.m_done = true; continue; }
                if (co.Ready) co.Advance();
            }
            s_coroutines.RemoveAll(co => co.m_done);
            while (s_destroyQueue.Count > 0)
            {
                Object[] batch = s_destroyQueue.ToArray();
                s_destroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            if (s_pendingScene != null)
            {
                string name = s_pendingScene;
                s_pendingScene = null;
                LoadSceneNow(name);
            }
        }

        internal static bool Pending()
        {
            if (s_destroyQueue.Count > 0 || s_pendingScene != null) return true;
            foreach (Coroutine co in s_coroutines) if (!co.m_done) return true;
            foreach (Func<bool> busy in EngineHost.BusyChecks) if (busy()) return true;
            foreach (Component c in SceneComponents()) if (c.m_awoken && !c.m_started && Live(c)) return true;
            return false;
        }

        internal static void Reset()
        {
            UnloadScene();
            s_roots.Clear();
            foreach (GameObject a in s_assets.ToArray()) DestroyNow(a);
            s_assets.Clear();
            s_coroutines.Clear();
            s_destroyQueue.Clear();
            s_awakeQueue.Clear();
            s_scenes.Clear();
            s_reported.Clear();
            s_prefabBuilders.Clear();
            s_prefabs.Clear();
            s_time = 0;
            s_frame = 0;
            s_suspend = 0;
            s_buildingAsset = false;
            s_pendingScene = null;
            s_sceneName = null;
        }
    }
}
