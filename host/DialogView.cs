// Stand-in for the battle scene's conversation view under "UI Root" (the objects Dialog_Base looks up): two speech bubbles, three choices, a tap to go on.
using UnityEngine;

public static class DialogView
{
    // Left is side 0, Right side 1; each shows a portrait (a blank placeholder picture) and a line.
    public static void Build()
    {
        GameObject uiRoot = GameObject.Find("UI Root") ?? new GameObject("UI Root");
        Transform view = MainScene.Add(uiRoot.transform, "Dialog", typeof(UIWidget)).transform;
        foreach (string side in new[] { "Left", "Right" })
        {
            MainScene.Add(view, side + "/Portrait", typeof(UISprite));
            MainScene.Add(view, side + "/Text", typeof(UILabel));
        }
        for (int i = 1; i <= 3; i++)
            MainScene.Add(MainScene.Button(view, "Options/Option" + i).transform, "Label", typeof(UILabel));
        MainScene.Button(view, "Next");
        // shown by a stage's dialog only
        view.gameObject.SetActive(false);
    }
}
