using System.IO;
using Newtonsoft.Json;

/// <summary>
/// Local JSON files.
/// </summary>
public static class IOExtensions
{
        /// <summary>
        /// Reads a JSON file. A missing or empty file gives default(T).
        /// </summary>
        public static T LoadJsonData<T>(string path)
        {
                if(!File.Exists(path))
                        return default(T);

                string text = File.ReadAllText(path);
                if(text.Trim().Length == 0)
                        return default(T);

                return JsonConvert.DeserializeObject<T>(text);
        }

        public static void SaveJsonData<T>(string path, T data)
        {
                SaveText(path, JsonConvert.SerializeObject(data, Formatting.Indented));
        }

        /// <summary>
        /// Writes a file, making its folder first.
        /// </summary>
        public static void SaveText(string path, string text)
        {
                string folder = Path.GetDirectoryName(path);
                if(!string.IsNullOrEmpty(folder))
                        Directory.CreateDirectory(folder);

                File.WriteAllText(path, text);
        }
}
