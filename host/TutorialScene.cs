// Stand-in for the Tutorial scene's objects: the Battle scene's, the battle's mask over them, and the UI Root the camera shake moves.
using UnityEngine;

public static class TutorialScene
{
    public static void Build()
    {
        new GameObject("UI Root");
        BattleScene.Build();
        // The portrait sides the group lesson points at, from the scene's root.
        GameObject background = new GameObject("Background");
        MainScene.Add(background.transform, "Left", typeof(UIWidget));
        MainScene.Add(background.transform, "Right", typeof(UIWidget));

        // The mask: a full-screen blocker drawn above the battle, its hole with the hint, the speaker with the line.
        GameObject mask = new GameObject("MaskTool", typeof(UIWidget), typeof(BoxCollider2D));
        UIWidget blocker = mask.GetComponent<UIWidget>();
        blocker.width = blocker.height = 3000;
        blocker.depth = 1000;
        MainScene.Add(mask.transform, "Hole", typeof(UIWidget));
        MainScene.Add(mask.transform, "Hole/Text", typeof(UILabel));
        MainScene.Add(mask.transform, "Speaker", typeof(UISprite));
        MainScene.Add(mask.transform, "Speaker/Text", typeof(UILabel));
        mask.AddComponent<MaskTool>();
    }
}
