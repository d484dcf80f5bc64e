// Stand-in for the Battle scene's objects and the battle prefabs: only what BattleRoot, InputManager and the overlays look up.
using System;
using UnityEngine;

public static class BattleScene
{
    // The objects of the scene. Started from the host with a stage id (and a seed), it sets the
    // battle to play as the stage screen would.
    public static void Build()
    {
        RegisterPrefabs();
        if (MainGameRoot.s_gameData == null && Program.Args.Length > 0 && int.TryParse(Program.Args[0], out int stageID))
        {
            int seed = Program.Args.Length > 1 && int.TryParse(Program.Args[1], out int s) ? s : 1;
            MainGameRoot.s_gameData = new GameData { m_stageID = stageID, m_seed = seed };
            EngineHost.Print("[host] battle of stage " + stageID + ", seed " + seed);
        }
        if (DB_Level.s_stageDataMap == null || DB_Level.s_stageDataMap.Count == 0) DB_Level.InitializeDB();
        if (DB_Card.s_cardMap == null) DB_Card.InitializeDB();

        GameObject root = new GameObject("Battle");
        new GameObject("CasterInfo");
        new GameObject("Board");
        MainScene.Add(root.transform, "Result", typeof(UILabel));
        MainScene.Button(root.transform, "AutoButton");

        GameObject input = new GameObject("Input Manager");
        MainScene.Button(input.transform, "Mask").GetComponent<UIWidget>().width = 3000;
        MainScene.Button(input.transform, "Mask/Button");
        MainScene.Add(input.transform, "Frame/Title", typeof(UILabel));
        MainScene.Add(input.transform, "Frame/Explanation", typeof(UILabel));
        input.AddComponent<InputManager>();

        DialogView.Build();
        root.AddComponent<BattleRoot>();
        OverlayScene.Build();
    }

    public static void RegisterPrefabs()
    {
        EngineHost.RegisterPrefab("Prefabs/Battle/CasterInfo", BuildCasterInfo);
        EngineHost.RegisterPrefab("Prefabs/Battle/Card", BuildCard);
    }

    // A caster's HUD: name, life, mana, action, library count, pile and nether, status, SCT anchors.
    static GameObject BuildCasterInfo()
    {
        GameObject hud = new GameObject("CasterInfo", typeof(UIWidget));
        MainScene.Add(hud.transform, "Name", typeof(UILabel));
        foreach (string bar in new[] { "Life", "Mana", "Action" })
        {
            MainScene.Add(hud.transform, bar + "/ProgressBar_" + bar, typeof(UIWidget));
            MainScene.Add(hud.transform, bar + "/Text", typeof(UILabel));
        }
        MainScene.Add(hud.transform, "Count", typeof(UILabel));
        MainScene.Button(hud.transform, "Icon_Pile");
        MainScene.Add(hud.transform, "Icon_Pile/Count", typeof(UILabel));
        MainScene.Button(hud.transform, "Icon_Nether");
        MainScene.Add(hud.transform, "Icon_Nether/Count", typeof(UILabel));
        MainScene.Add(hud.transform, "Status", typeof(UILabel));
        foreach (string sct in new[] { "PlayerLife", "PlayerMana", "PlayerAction" })
            MainScene.Add(hud.transform, "SCT/" + sct, typeof(UIWidget));
        return hud;
    }

    // A battle card: Sprite_Card with its numbers under Anchor/CardFront.
    static GameObject BuildCard()
    {
        GameObject card = new GameObject("Card", typeof(UIWidget), typeof(BoxCollider2D));
        foreach (string text in new[] { "NameText", "CostText", "AttackText", "ValueText", "LifeText", "Description", "Condition" })
            MainScene.Add(card.transform, "Anchor/CardFront/" + text, typeof(UILabel));
        MainScene.Add(card.transform, "Anchor/CardFront/Gem", typeof(UISprite));
        MainScene.Add(card.transform, "Anchor/CardFront/ElementLayer", typeof(UIWidget));
        card.AddComponent<Sprite_Card>();
        return card;
    }
}
