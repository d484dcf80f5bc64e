// Stand-in for Unity's Resources and asset types: text files from the Resources/ folder, prefabs from the host's builders.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        // Null when nothing of that type is found under the path.
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
            {
                GameObject prefab = Engine.LoadPrefab(path);
                if (prefab != null) return prefab;
            }
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            foreach (string ext in new[] { ".json", ".txt" })
                if (File.Exists(file + ext))
                    return new TextAsset(File.ReadAllText(file + ext)) { name = Path.GetFileName(path) };
            return null;
        }
    }

    public class TextAsset : Object
    {
        readonly string m_text;
        public TextAsset(string text) { m_text = text ?? ""; }
        public string text { get { return m_text; } }
        public override string ToString() { return m_text; }
    }

    // Pictures are blank placeholders.
    public class Sprite : Object { }

    public class AssetBundle : Object
    {
        public void Unload(bool unloadAllLoadedObjects) { m_destroyed = true; }
    }
}
