// Stand-in for the Unity project's scene list: registers every scene builder of host/, one line each.
using UnityEngine;

public static class Scenes
{
    public static void RegisterAll()
    {
        EngineHost.RegisterScene("Init", InitScene.Build);
        InitScene.RegisterPrefabs();
        EngineHost.RegisterScene("Main", MainScene.Build);
        EngineHost.RegisterScene("Battle", BattleScene.Build);
        EngineHost.RegisterScene("Tutorial", TutorialScene.Build);
    }
}
