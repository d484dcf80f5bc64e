// Stand-in for Unity's Debug and Time: log lines on the text screen, and the simulated clock.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { EngineHost.Print("[log] " + message); }
        public static void LogError(object message) { EngineHost.Print("[error] " + message); }
    }

    public static class Time
    {
        public static float time { get { return (float)Engine.s_time; } }
        public static float deltaTime { get { return (float)Engine.Step; } }
    }
}
