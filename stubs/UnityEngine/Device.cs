// Stand-in for Unity's device and application statics (Screen, Application, SystemInfo, Handheld, GUI), 2D colliders, UI.Graphic and SceneManager: printed or fixed values.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Application
    {
        // GAME_DATA_DIR, else SaveData in the working directory; made on demand.
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "SaveData");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static void OpenURL(string url) { EngineHost.Print("[url] " + url); }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Stand-in PC"; } }
        public static string operatingSystem { get { return Environment.OSVersion.Platform.ToString(); } }

        // Stable for this machine and user, like a device id.
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] h = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(h).ToLowerInvariant();
            }
        }
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
    public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            EngineHost.Print("[movie] " + path);
            return true;
        }
    }

    public static class GUI
    {
        public static Color contentColor { get; set; } = Color.white;
    }

    public sealed class GUILayoutOption { }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }
}

namespace UnityEngine.UI
{
    // Unity's uGUI namespace: nothing from it is used.
    public abstract class Graphic : UnityEngine.MonoBehaviour { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // The current scene's objects end at the end of the frame, then the named scene is built.
        public static void LoadScene(string sceneName) { UnityEngine.Engine.s_pendingScene = sceneName; }

        public static Scene GetActiveScene() { return new Scene { name = UnityEngine.Engine.s_sceneName }; }
    }
}
