// Stand-in for the Main scene's objects: the menu pages and options the scripts and guides look up.
using System;
using UnityEngine;

public static class MainScene
{
    public static readonly string[] Pages = { "I_Level", "II_Character", "III_Store", "IV_DrawCard", "V_Social", "VI_Setting" };

    public static void Build()
    {
        MainPrefabs.RegisterAll();
        StartGame();

        GameObject root = new GameObject("UI Root");
        Transform panel = Add(root.transform, "MainPanel").transform;
        foreach (string page in Pages) Add(panel, page, typeof(UIWidget)).SetActive(page == "I_Level");

        Transform options = Add(root.transform, "MainOptions").transform;
        for (int i = 1; i <= Pages.Length; i++) Button(options, "Option0" + i);

        // The energy bar and its text side by side, below the cells the layout hands out.
        Add(root.transform, "PlayerInfo/Energy/ProgressBar/Foreground", typeof(UIWidget)).transform.localPosition = new Vector3(0f, -1000f, 0f);
        Add(root.transform, "PlayerInfo/Energy/Text", typeof(UILabel)).transform.localPosition = new Vector3(120f, -1000f, 0f);

        options.gameObject.AddComponent<Sprite_MainMenu>();
        panel.Find("I_Level").gameObject.AddComponent<Sprite_Level>();
        panel.Find("IV_DrawCard").gameObject.AddComponent<Sprite_DrawCard>();
        panel.Find("VI_Setting").gameObject.AddComponent<Sprite_Setting>();
        MainGuideObjects.Build(root.transform);
    }

    // Started at Main with no Init before it: the bundled tables, and the account saved on this
    // device, or a new one made by the server stand-in (with some gold and stones to draw with).
    static void StartGame()
    {
        if (MainGameRoot.s_playerData != null) return;
        DB_Level.InitializeDB();
        DB_Curve.InitializeDB();
        DB_Jewelry.InitializeDB();
        DB_Goods.InitializeDB();

        IDPair id = IOExtensions.LoadJsonData<IDPair>(MainGameRoot.GetPlayerDataPath());
        PlayerData player = id.m_playerID > 0 ? ServerFactory.GetServer().RequestOldPlayerData(id.m_guid, true) : null;
        if (player == null)
        {
            player = ServerFactory.GetServer().RequestCreatePlayer(new PlayerData { m_gold = 5000, m_stone = 40 });
            IOExtensions.SaveJsonData(MainGameRoot.GetPlayerDataPath(), new IDPair { m_playerID = player.PlayerID, m_version = MainGameRoot.s_version, m_guid = player.PlayerGuid });
        }
        MainGameRoot.SetPlayerData(player);
    }

    // Makes the object at a '/' path under parent (and any missing objects on the way); the last one gets the components.
    public static GameObject Add(Transform parent, string path, params Type[] components)
    {
        Transform t = parent;
        string[] names = path.Split('/');
        for (int i = 0; i < names.Length; i++)
        {
            Transform child = t.Find(names[i]);
            if (child == null || i == names.Length - 1)
            {
                GameObject go = new GameObject(names[i]);
                go.transform.SetParent(t, false);
                child = go.transform;
            }
            t = child;
        }
        foreach (Type c in components) t.gameObject.AddComponent(c);
        return t.gameObject;
    }

    // A clickable widget: a UIWidget (the guides' holes read it) and a UIEventListener.
    public static GameObject Button(Transform parent, string path, params Type[] components)
    {
        GameObject go = Add(parent, path, typeof(UIWidget), typeof(UIEventListener), typeof(BoxCollider2D));
        foreach (Type c in components) go.AddComponent(c);
        return go;
    }
}
