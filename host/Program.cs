// Stand-in for the Unity player: loads a scene, runs its frames and feeds typed commands (click, wait, quit).
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    const float CommandBound = 60f;
    const float EndBound = 30f;

    // The arguments after the scene name, for scene builders (e.g. a stage id).
    public static string[] Args = new string[0];

    public static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "Init";
        Args = args.Length > 1 ? args[1..] : new string[0];
        Scenes.RegisterAll();
        EngineHost.LoadScene(scene);
        EngineHost.RunUntilIdle(CommandBound);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            int space = line.IndexOf(' ');
            string cmd = space < 0 ? line : line.Substring(0, space);
            string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
            if (cmd == "quit") { EngineHost.Print("[host] quit"); return 0; }
            if (cmd == "click") EngineHost.Click(arg);
            else if (cmd == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float secs)) { EngineHost.Print("[wait] " + arg); EngineHost.Wait(secs); }
            else { EngineHost.Print("[host] unknown command: " + line); continue; }
            EngineHost.RunUntilIdle(CommandBound);
        }
        EngineHost.RunUntilIdle(EndBound);
        EngineHost.Print("[host] end of input");
        return 0;
    }
}
