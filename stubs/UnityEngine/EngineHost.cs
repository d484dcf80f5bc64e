// Stand-in only (no Unity counterpart): what the host and the tests use to build scenes, run frames, click and read the screen.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        const int QuietFrames = 30;
        static long s_printed;

        // The text screen; tests may swap it for a StringWriter.
        public static TextWriter Output { get; set; } = Console.Out;

        // Exceptions thrown by scripts' messages and coroutines (Unity logs them and goes on; a repeated one prints once).
        public static readonly List<Exception> Exceptions = new List<Exception>();

        // Extra "still busy" tests for RunUntilIdle (NGUI's tweens register here); kept across Reset.
        public static readonly List<Func<bool>> BusyChecks = new List<Func<bool>>();

        // What a touch on an object hits first (NGUI's raycast sets it): a collider drawn over it may take the touch.
        public static Func<GameObject, GameObject> TouchRouter;

        public static void Print(string line)
        {
            s_printed++;
            Output.WriteLine(line.Replace("\r", "").Replace("\n", "\\n"));
        }

        // Prints "[kind] path: value" for an object of the scene (not for prefabs).
        public static void Show(Component c, string kind, string value)
        {
            if (c.gameObject != null && Engine.InScene(c.gameObject)) Print("[" + kind + "] " + Engine.PathOf(c.gameObject) + ": " + value);
        }

        public static void RegisterScene(string name, Action build) { Engine.s_scenes[name] = build; }

        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            Engine.s_prefabBuilders[path] = build;
            Engine.s_prefabs.Remove(path);
        }

        public static void LoadScene(string name) { Engine.LoadSceneNow(name); }

        public static void Step() { Engine.Frame(); }

        // Runs frames until nothing has been pending or printed for a second, or maxSeconds have passed; true if idle.
        public static bool RunUntilIdle(float maxSeconds)
        {
            double end = Engine.s_time + maxSeconds - 1e-6;
            int quiet = 0;
            while (Engine.s_time < end)
            {
                long printed = s_printed;
                Engine.Frame();
                if (Engine.Pending() || printed != s_printed) quiet = 0;
                else if (++quiet >= QuietFrames) return true;
            }
            return false;
        }

        public static void Wait(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Engine.Step - 1e-6);
            for (int i = 0; i < frames; i++) Engine.Frame();
        }

        // Finds an active object by its path from a scene root (or below any root) and clicks it as NGUI would.
        public static bool Click(string path)
        {
            GameObject go = FindActive(path);
            if (go == null) { Print("[click] " + path + ": not found"); return false; }
            Collider2D col = go.GetComponent<Collider2D>();
            if (col != null && !col.enabled) { Print("[click] " + path + ": disabled"); return false; }
            Print("[click] " + path);
            (TouchRouter != null ? TouchRouter(go) : go).SendMessage("OnClick", null);
            return true;
        }

        // A path part may end in #n to take the n-th child of that name (rows of a list share one name).
        public static GameObject FindActive(string path)
        {
            string p = path.Trim('/');
            int slash = p.IndexOf('/');
            string first = slash < 0 ? p : p.Substring(0, slash), rest = slash < 0 ? "" : p.Substring(slash + 1);
            foreach (GameObject root in Engine.s_roots.ToArray())
                if (root.name == first && Active(Walk(root.transform, rest))) return Walk(root.transform, rest).gameObject;
            foreach (GameObject root in Engine.s_roots.ToArray())
                if (Active(Walk(root.transform, p))) return Walk(root.transform, p).gameObject;
            return null;
        }

        static Transform Walk(Transform t, string path)
        {
            foreach (string part in path.Split('/'))
            {
                if (t == null || part.Length == 0) continue;
                int hash = part.LastIndexOf('#'), n;
                if (hash < 0 || !int.TryParse(part.Substring(hash + 1), out n)) { t = t.Find(part); continue; }
                string name = part.Substring(0, hash);
                Transform found = null;
                foreach (Transform c in t) if (c.gameObject.name == name && n-- == 0) { found = c; break; }
                t = found;
            }
            return t;
        }

        static bool Active(Transform t) { return t != null && t.gameObject.activeInHierarchy; }

        public static void Reset()
        {
            Engine.Reset();
            Exceptions.Clear();
        }
    }
}
