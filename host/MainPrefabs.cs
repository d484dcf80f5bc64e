// Stand-in for the Main scene's prefabs: each builder makes the objects and components the scripts look up.
using System;
using UnityEngine;

/// <summary>
/// Registers a builder under each Main-scene prefab path, and holds the builders that make each
/// prefab's objects and components.
/// </summary>
public static class MainPrefabs
{
    public static void RegisterAll()
    {
        EngineHost.RegisterPrefab("Prefabs/Main/Level/Modes", Modes);
        // Campaign and Chapter share the List layout and differ only in the script put on the
        // root.
        EngineHost.RegisterPrefab("Prefabs/Main/Level/Campaign", () => List("Campaign", typeof(Sprite_Campaign)));
        EngineHost.RegisterPrefab("Prefabs/Main/Level/Chapter", () => List("Chapter", typeof(Sprite_Chapter)));
        EngineHost.RegisterPrefab("Prefabs/Main/Level/ChapterNode", () => Row("ChapterNode", typeof(Sprite_ChapterNode)));
        EngineHost.RegisterPrefab("Prefabs/Main/Level/StageNode", StageNode);
        EngineHost.RegisterPrefab("Prefabs/Main/Level/Stage", Stage);
        EngineHost.RegisterPrefab("Prefabs/Main/Level/Portrait", Portrait);
        EngineHost.RegisterPrefab("Prefabs/Main/Level/Rank", Rank);
        EngineHost.RegisterPrefab("Prefabs/Main/Level/Store", Store);
        EngineHost.RegisterPrefab("Prefabs/Main/Level/AllySelector", AllySelector);
        EngineHost.RegisterPrefab("Prefabs/Main/Social/FriendNode", FriendNode);
        EngineHost.RegisterPrefab("Prefabs/Main/Character/SlotObject", SlotObject);
        EngineHost.RegisterPrefab("Prefabs/Main/Character/Passive", Passive);
        EngineHost.RegisterPrefab("Prefabs/Main/Character/Card", () => Card("Card"));
        EngineHost.RegisterPrefab("Prefabs/Main/Draw/CardDrawer", CardDrawer);
        EngineHost.RegisterPrefab("Prefabs/Main/Draw/Bag", Bag);
        EngineHost.RegisterPrefab("Prefabs/Main/Draw/CardAnchor", () => Root("CardAnchor", typeof(Sprite_CardAnchor), typeof(LongPressListener), typeof(BoxCollider2D)));
        EngineHost.RegisterPrefab("Prefabs/Main/Draw/EmitWord", () => Root("EmitWord", typeof(UILabel), typeof(Sprite_EmitWord)));
        // The Tooltips root gets a single Label child.
        EngineHost.RegisterPrefab("Prefabs/Main/Common/Tooltips", () => WithLabel(Root("Tooltips", typeof(Tooltips)), "Label"));
        EngineHost.RegisterPrefab("Prefabs/Main/Common/Loading", () => Root("Loading", typeof(Loading), typeof(BoxCollider2D)));
        EngineHost.RegisterPrefab("Prefabs/Main/Common/Hints", Hints);
        // Menu only gets the Tutorial button here; MainGuideObjects.Build later adds
        // ScrollView/Table/Collection to this prefab through Wire.
        EngineHost.RegisterPrefab("Prefabs/Main/Setting/Menu", () => { GameObject go = Root("Menu"); MainScene.Button(go.transform, "ScrollView/Table/Tutorial"); return go; });
        EngineHost.RegisterPrefab("Prefabs/Main/Common/CardDetail", CardDetail);
        EngineHost.RegisterPrefab("Prefabs/Main/Common/PassiveDetail", () => WithLabel(Root("PassiveDetail", typeof(PassiveDetail), typeof(BoxCollider2D)), "Name", "Rarity", "Description"));
        EngineHost.RegisterPrefab("Prefabs/Main/Common/CharacterDetail", () => WithLabel(Root("CharacterDetail", typeof(CharacterDetail), typeof(BoxCollider2D)), "General/Name", "General/Level", "General/Medal"));
        // The foreach variable is a fresh variable on each pass, so each lambda builds its own
        // effect name, VsBoss or VsLeader, rather than the last one.
        foreach (string effect in new[] { "VsBoss", "VsLeader" })
            EngineHost.RegisterPrefab("Prefabs/Effect/UI/" + effect, () => Root(effect, typeof(UIParticle)));
        // Only the four OpenCard effects get m_duration set to 1; VsBoss and VsLeader keep
        // UIParticle's default.
        foreach (string effect in new[] { "OpenCardWhite", "OpenCardGreen", "OpenCardBlue", "OpenCardOrange" })
            EngineHost.RegisterPrefab("Prefabs/Effect/UI/" + effect, () => { GameObject go = Root(effect, typeof(UIParticle)); go.GetComponent<UIParticle>().m_duration = 1f; return go; });
    }

    // A prefab's root: a UIWidget (the guides' holes read it) and the given components.
    static GameObject Root(string name, params Type[] components)
    {
        // Every root starts with a UIWidget, and any extra components are added after it in the
        // order given.
        GameObject go = new GameObject(name, typeof(UIWidget));
        foreach (Type c in components) go.AddComponent(c);
        return go;
    }

    /// <summary>
    /// Returns the same object it was given, so it can wrap Root, as in the Tooltips and FriendNode
    /// builders.
    /// </summary>
    static GameObject WithLabel(GameObject go, params string[] paths)
    {
        foreach (string path in paths) MainScene.Add(go.transform, path, typeof(UILabel));
        return go;
    }

    /// <summary>
    /// Adds the child at path with a UIWidget, then puts the extra components on that same child.
    /// </summary>
    static GameObject Widget(Transform parent, string path, params Type[] components)
    {
        GameObject go = MainScene.Add(parent, path, typeof(UIWidget));
        foreach (Type c in components) go.AddComponent(c);
        return go;
    }

    /// <summary>
    /// Makes a button that fades in from alpha 0 to 1 over 0.3 seconds and stays inactive until
    /// some script shows it.
    /// </summary>
    static GameObject Tweened(Transform parent, string path)
    {
        GameObject go = MainScene.Button(parent, path, typeof(TweenAlpha));
        go.GetComponent<TweenAlpha>().from = 0f;
        go.GetComponent<TweenAlpha>().to = 1f;
        go.GetComponent<TweenAlpha>().duration = 0.3f;
        go.SetActive(false);
        return go;
    }

    static GameObject Modes()
    {
        GameObject go = Root("Modes", typeof(Sprite_Modes));
        // Advert, Advert/Button and Wheel/Node/Button are the objects that MainGuideObjects.Build
        // wires with Clicks.
        foreach (string b in new[] { "Campaign", "Activity", "PvP", "Advert", "Advert/Button", "Wheel/Node/Button" }) MainScene.Button(go.transform, b);
        return go;
    }

    /// <summary>
    /// Shared list layout: a title bar with a leave button, a ScrollView panel holding a Table
    /// grid, and a scroll bar. The script is added last, after all of these exist.
    /// </summary>
    static GameObject List(string name, Type script)
    {
        GameObject go = Root(name);
        MainScene.Button(go.transform, "TitleBar/LeaveButton");
        Widget(go.transform, "ScrollView", typeof(UIPanel));
        Widget(go.transform, "ScrollView/Table", typeof(UIGrid));
        Widget(go.transform, "ScrollBar", typeof(UIScrollBar));
        go.AddComponent(script);
        return go;
    }

    /// <summary>
    /// A clickable row root with a collider, the given script and a Title label; StageNode builds
    /// on it.
    /// </summary>
    static GameObject Row(string name, Type script)
    {
        GameObject go = Root(name, typeof(BoxCollider2D), script);
        MainScene.Add(go.transform, "Title", typeof(UILabel));
        return go;
    }

    static GameObject StageNode()
    {
        GameObject go = Row("StageNode", typeof(Sprite_StageNode));
        Widget(go.transform, "Energy");
        MainScene.Add(go.transform, "Cost", typeof(UILabel));
        return go;
    }

    static GameObject Stage()
    {
        GameObject go = Root("Stage");
        foreach (string b in new[] { "LeaveButton", "Confirm", "Loot" }) MainScene.Button(go.transform, b);
        // Builds six slots, T1S0 to T2S2. Team 1 sits at x = -300 and team 2 at x = 300, with y =
        // 150, 0 and -150 for i = 0, 1 and 2. Each Arrow is offset 60 toward the middle, +60 for
        // team 1 and -60 for team 2.
        for (int team = 1; team <= 2; team++)
            for (int i = 0; i < 3; i++)
            {
                GameObject slot = MainScene.Button(go.transform, "T" + team + "S" + i, typeof(Sprite_Slot));
                slot.transform.localPosition = new Vector3(team == 1 ? -300f : 300f, 150f - 150f * i, 0f);
                Widget(slot.transform, "Arrow", typeof(UISprite)).transform.localPosition = new Vector3(team == 1 ? 60f : -60f, 0f, 0f);
                // Target and Portrait are added with no component types given.
                MainScene.Add(slot.transform, "Target");
                MainScene.Add(slot.transform, "Portrait");
            }
        // Sprite_Stage is attached only after all six slots and their children exist.
        go.AddComponent<Sprite_Stage>();
        return go;
    }

    static GameObject Portrait()
    {
        GameObject go = Root("Portrait", typeof(Sprite_Portrait));
        Widget(go.transform, "Icon", typeof(UISprite));
        MainScene.Add(go.transform, "Label/Name", typeof(UILabel));
        MainScene.Button(go.transform, "Label/AI");
        return go;
    }

    static GameObject Rank()
    {
        GameObject go = Root("Rank");
        Transform t = go.transform;
        foreach (string b in new[] { "LeaveButton", "PortraitFrame/Button", "PortraitFrame/Record", "BeginBattle", "ArenaStore", "Equip/BG", "Rule", "RankingButton" }) MainScene.Button(t, b);
        Widget(t, "PortraitFrame/Portrait", typeof(UISprite));
        MainScene.Add(t, "PortraitFrame/Name", typeof(UILabel));
        // The List scales up from zero over 0.3 seconds and starts hidden; its leave button and
        // grid are added below it.
        GameObject list = Widget(t, "List", typeof(TweenScale));
        list.GetComponent<TweenScale>().from = Vector3.zero;
        list.GetComponent<TweenScale>().duration = 0.3f;
        list.SetActive(false);
        MainScene.Button(t, "List/Panel/LeaveButton");
        Widget(t, "List/Scroll/Grid", typeof(UIGrid));
        // RuleDetail, Record and Ranking are each built through Tweened, so they start hidden and
        // fade in. The last two then get a scrolling grid.
        Tweened(t, "RuleDetail");
        MainScene.Add(t, "RuleDetail/Text", typeof(UILabel));
        Tweened(t, "Record");
        Widget(t, "Record/Scroll/Grid", typeof(UIGrid));
        Tweened(t, "Ranking");
        Widget(t, "Ranking/Scroll/Grid", typeof(UIGrid));
        // Each path is placed under Statistics, for example Statistics/Season/Win/Text.
        foreach (string l in new[] { "Title", "Rank/Text", "Season/Win/Text", "Season/Lose/Text", "Total/Win/Text", "Total/Lose/Text", "Medal/Text", "Ranking/Text" })
            MainScene.Add(t, "Statistics/" + l, typeof(UILabel));
        go.AddComponent<Sprite_Rank>();
        return go;
    }

    static GameObject Store()
    {
        GameObject go = Root("Store");
        MainScene.Button(go.transform, "LeaveButton");
        Widget(go.transform, "HonorLeft/BG");
        MainScene.Add(go.transform, "HonorLeft/Text", typeof(UILabel));
        Widget(go.transform, "ScrollView/Grid", typeof(UIGrid));
        // Goods is a widget with Name and Price labels, a sibling of the grid rather than a child
        // of it.
        WithLabel(Widget(go.transform, "Goods"), "Name", "Price");
        go.AddComponent<Sprite_ArenaStore>();
        return go;
    }

    static GameObject AllySelector()
    {
        GameObject go = Root("AllySelector");
        foreach (string b in new[] { "Owned", "Friend", "Cancel" }) MainScene.Button(go.transform, b);
        Widget(go.transform, "Background/Panel/Grid", typeof(UIGrid));
        // CharacterNode is a button with an Icon and a Name, sitting beside the grid rather than
        // inside it.
        GameObject node = MainScene.Button(go.transform, "CharacterNode");
        Widget(node.transform, "Icon", typeof(UISprite));
        MainScene.Add(node.transform, "Name", typeof(UILabel));
        go.AddComponent<Sprite_AllySelector>();
        return go;
    }

    static GameObject FriendNode()
    {
        GameObject go = WithLabel(Root("FriendNode"), "Name", "Info");
        Widget(go.transform, "Icon", typeof(UISprite));
        // Each of the three buttons gets its own Label and then starts hidden; OtherIcon and
        // AdditionalText below also start hidden.
        foreach (string b in new[] { "AdditionalButton", "ButtonLeft", "ButtonRight" })
        {
            GameObject button = MainScene.Button(go.transform, b);
            MainScene.Add(button.transform, "Label", typeof(UILabel));
            button.SetActive(false);
        }
        Widget(go.transform, "OtherIcon", typeof(UISprite)).SetActive(false);
        MainScene.Add(go.transform, "AdditionalText", typeof(UILabel)).SetActive(false);
        go.AddComponent<Sprite_Friend>();
        return go;
    }

    static GameObject SlotObject()
    {
        // SlotObject and Passive both carry a LongPressListener and a BoxCollider2D on the root
        // beside their script.
        GameObject go = WithLabel(Root("SlotObject", typeof(Sprite_JewelrySlot), typeof(LongPressListener), typeof(BoxCollider2D)), "Level");
        Widget(go.transform, "Icon", typeof(UISprite));
        return go;
    }

    static GameObject Passive()
    {
        GameObject go = WithLabel(Root("Passive", typeof(Sprite_Jewelry), typeof(LongPressListener), typeof(BoxCollider2D)), "Name");
        Widget(go.transform, "Icon", typeof(UISprite));
        // The Equipped marker starts hidden.
        Widget(go.transform, "Equipped").SetActive(false);
        return go;
    }

    /// <summary>
    /// The name is a parameter because the same card layout is built both for Character/Card and
    /// inside CardDetail.
    /// </summary>
    static GameObject Card(string name)
    {
        GameObject go = WithLabel(Root(name, typeof(Sprite_StaticCard)), "Name", "Rarity", "Count");
        Widget(go.transform, "Image", typeof(UISprite));
        return go;
    }

    static GameObject Hints()
    {
        // Description/Sprite is the object that MainGuideObjects.Build wires with m_relay, so its
        // click is sent on to this Hints root.
        GameObject go = WithLabel(Root("Hints", typeof(HintDialog), typeof(BoxCollider2D)), "Description/Text");
        Widget(go.transform, "Description/Sprite");
        return go;
    }

    static GameObject CardDetail()
    {
        GameObject go = WithLabel(Root("CardDetail", typeof(CardDetail), typeof(BoxCollider2D)), "Name", "Rarity");
        // CardDetail holds a complete Card layout as a child named Card, kept at the detail's
        // origin.
        Card("Card").transform.SetParent(go.transform, false);
        return go;
    }

    static GameObject CardDrawer()
    {
        GameObject go = WithLabel(Root("CardDrawer"), "Wallet/Gold", "Wallet/Stone");
        foreach (string b in new[] { "Tab/Card", "Tab/Jewelry", "Result/OpenAll", "Result/Confirm" }) MainScene.Button(go.transform, b);
        Widget(go.transform, "Draw");
        Widget(go.transform, "Result/Grid", typeof(UIGrid));
        go.AddComponent<Sprite_Drawer>();
        return go;
    }

    static GameObject Bag()
    {
        GameObject go = WithLabel(Root("Bag"), "Name");
        // The inner Add works on the Button object returned by the outer one, so Price ends up
        // under Button, which carries the long-press listener and collider.
        MainScene.Add(MainScene.Add(go.transform, "Button", typeof(UIWidget), typeof(LongPressListener), typeof(BoxCollider2D)).transform, "Price", typeof(UILabel));
        Widget(go.transform, "Image", typeof(UI2DSprite), typeof(LongPressListener), typeof(BoxCollider2D));
        // Discount gets its own Price label, so two objects named Price exist under different
        // parents and a lookup needs the full path to tell them apart.
        MainScene.Add(Widget(go.transform, "Discount").transform, "Price", typeof(UILabel));
        go.AddComponent<Sprite_CardBag>();
        return go;
    }
}
