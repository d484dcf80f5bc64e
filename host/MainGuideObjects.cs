// Stand-in for the Main scene's editor set-up that the screen guides point at: the character, social and setting pages' objects, their widgets and button wiring, and the DirectorRoot.
using System.Collections.Generic;
using UnityEngine;

public static class MainGuideObjects
{
    const int Columns = 16;
    const float Cell = 130f;

    static PlayerData Player { get { return MainGameRoot.s_playerData; } }

    /// <summary>
    /// Adds under UI Root every object a guide's path names that the scene does not hold yet, each
    /// with a widget in a place of its own on the screen, wires their buttons, and puts the
    /// DirectorRoot last, so the guides find the whole scene.
    /// </summary>
    public static void Build(Transform uiRoot)
    {
        uiRoot.gameObject.AddComponent<Layout>();
        EngineHost.RegisterPrefab("Prefabs/Main/Character/CharacterDetail", CharacterDetail);
        EngineHost.RegisterPrefab("Prefabs/Main/Common/Dialog", Dialog);
        EngineHost.RegisterPrefab("Prefabs/Main/Level/LuckyWheel", LuckyWheel);
        Transform panel = uiRoot.Find("MainPanel");
        BuildCharacterPage(uiRoot, Node(panel, "II_Character"));
        BuildSocialPage(Node(panel, "V_Social"));
        // The prefabs' buttons that the guides press and the level and setting screens leave unwired.
        Wire(LoadPrefab("Prefabs/Main/Setting/Menu"), "ScrollView/Table/Collection").m_log = "Handbook: the spell cards you have learnt";
        GameObject modes = LoadPrefab("Prefabs/Main/Level/Modes");
        Wire(modes, "Advert").m_log = "Events: the next event";
        Wire(modes, "Advert/Button").m_hint = "Lucky Wheel: every 12 hours a spin of the wheel gives gold, power stones, cards or equipment.";
        Wire(modes, "Wheel/Node/Button").m_prefab = "Prefabs/Main/Level/LuckyWheel";
        Wire(LoadPrefab("Prefabs/Main/Common/Hints"), "Description/Sprite").m_relay = true;
        new GameObject("DirectorRoot", typeof(DirectorRoot)).transform.SetParent(uiRoot, false);
    }

    /// <summary>
    /// The screen's layout as the scene and prefab files would give it: every widget of UI Root that
    /// sits at its parent's origin (and is not laid out by a grid) gets a cell of its own on the
    /// screen when it appears, so a guide's hole uncovers its own control only.
    /// </summary>
    class Layout : MonoBehaviour
    {
        readonly HashSet<Transform> m_seen = new HashSet<Transform>();
        int m_cell;

        void Update() { Place(transform); }

        void Place(Transform parent)
        {
            foreach (Transform child in parent)
            {
                if (child.gameObject.name == "DirectorRoot") continue;
                if (m_seen.Add(child) && child.GetComponent<UIWidget>() != null && child.localPosition == Vector3.zero && parent.GetComponent<UIGrid>() == null)
                {
                    Vector3 world = new Vector3(-1000f + Cell * (m_cell % Columns), 1200f - Cell * (m_cell / Columns), 0f);
                    m_cell++;
                    child.localPosition = parent.InverseTransformPoint(transform.TransformPoint(world));
                }
                Place(child);
            }
        }
    }

    /// <summary>
    /// The object at path under parent, made along the way where missing, each with a widget.
    /// </summary>
    static Transform Node(Transform parent, string path, System.Type widget = null)
    {
        string[] names = path.Split('/');
        for (int i = 0; i < names.Length; i++)
        {
            Transform child = parent.Find(names[i]);
            if (child == null)
            {
                child = new GameObject(names[i], i == names.Length - 1 && widget != null ? widget : typeof(UIWidget)).transform;
                child.SetParent(parent, false);
            }
            parent = child;
        }
        return parent;
    }

    static UILabel Label(Transform parent, string path)
    {
        return Node(parent, path, typeof(UILabel)).GetComponent<UILabel>();
    }

    static Transform OnClick(Transform parent, string path, UIEventListener.VoidDelegate handler)
    {
        Transform t = Node(parent, path);
        UIEventListener.Get(t.gameObject).onClick += handler;
        if (t.GetComponent<BoxCollider2D>() == null) t.gameObject.AddComponent<BoxCollider2D>();
        return t;
    }

    static GameObject LoadPrefab(string path)
    {
        return Resources.Load<GameObject>(path);
    }

    /// <summary>
    /// A button's editor wiring: it logs, shows a hint, opens a prefab over the screen, or passes
    /// the click to its prefab's root.
    /// </summary>
    class Clicks : MonoBehaviour
    {
        public string m_log;
        public string m_hint;
        public string m_prefab;
        public bool m_relay;

        void OnClick()
        {
            if (m_log != null) Debug.Log(m_log);
            if (m_hint != null) HintDialog.Show(m_hint, null);
            if (m_prefab != null) Open(m_prefab, GameObject.Find("UI Root").transform);
            Transform top = transform;
            while (top.parent != null && top.parent.gameObject.name != "UI Root") top = top.parent;
            if (m_relay) top.gameObject.SendMessage("OnClick", null);
        }
    }

    static Clicks Wire(GameObject prefab, string path)
    {
        Transform t = Node(prefab.transform, path);
        if (t.GetComponent<BoxCollider2D>() == null) t.gameObject.AddComponent<BoxCollider2D>();
        return t.gameObject.AddComponent<Clicks>();
    }

    static GameObject Prefab(string name, params string[] buttons)
    {
        GameObject go = new GameObject(name, typeof(UIWidget));
        foreach (string b in buttons) Node(go.transform, b).gameObject.AddComponent<UIEventListener>();
        return go;
    }

    static GameObject Open(string prefab, Transform parent)
    {
        return UITools.AddGameObject(Resources.Load<GameObject>(prefab), parent);
    }

    /// <summary>
    /// II_Character: the character's sheet with its talents (A_Character), the cards with their
    /// selling mode (C_Card), the deck (D_Deck with the card List) and the jewelry (B_Jewelry).
    /// </summary>
    static void BuildCharacterPage(Transform uiRoot, Transform page)
    {
        Transform[] parts = { Node(page, "A_Character"), Node(page, "C_Card"), Node(page, "D_Deck"), Node(page, "List"), Node(page, "B_Jewelry") };
        System.Action<int, int> show = (first, last) =>
        {
            for (int i = 0; i < parts.Length; i++) parts[i].gameObject.SetActive(i >= first && i <= last);
        };
        OnClick(page, "Options/Card", go => show(1, 1));
        OnClick(page, "Options/Deck", go => show(2, 3));
        OnClick(page, "Options/Jewelry", go => show(4, 4));
        OnClick(page, "C_Card/Options/Sell", go => Debug.Log("Cards: selling mode, click the cards to sell"));
        Node(page, "D_Deck/Background");
        BuildTalent(page);
        BuildCharacterSelector(uiRoot, page);
        Transform jewelry = parts[4];
        foreach (string b in new[] { "FixPart/Options/Combine", "Equip/Slots/Slot0", "Combine/Combine" }) OnClick(jewelry, b, go => { });
        Node(jewelry, "Browser/Scroll/Grid");
        Label(jewelry, "Combine/Prob/Number");
        jewelry.gameObject.SetActive(false);
        jewelry.gameObject.AddComponent<Sprite_JewelryOpt>();
        show(0, 0);
    }

    /// <summary>
    /// The talent page: Panel's child i puts a point into talent i - 1 while points remain, OK
    /// closes it, Button_Reset gives the points back.
    /// </summary>
    static void BuildTalent(Transform page)
    {
        Transform talent = Node(page, "A_Character/FloatPart/b_Talent");
        UILabel remain = Label(talent, "RemainPoint/Number");
        UILabel left = Label(talent, "Contain/LeftLabel");
        System.Action showRemain = () => remain.text = Player.CurrentCharacter.RemainPoints + " points";
        talent.gameObject.SetActive(false);
        OnClick(page, "A_Character/FixPart/Options/Button_Talent", go => { talent.gameObject.SetActive(true); showRemain(); });
        OnClick(page, "A_Character/FixPart/Options/Button_Reset", go => { Player.CurrentCharacter.Talent.m_levels.Clear(); showRemain(); });
        bool detail = false;
        OnClick(talent, "TalentFrame/Detail", go => { detail = !detail; Debug.Log("Talents: detail mode " + (detail ? "on" : "off")); });
        string[] names = { "Title", "Life", "ActionRecovery", "Nature", "Fire", "Earth", "Water", "Dark", "Ring" };
        for (int i = 0; i < names.Length; i++)
        {
            int index = i - 1;
            OnClick(talent, "Panel/" + names[i], go =>
            {
                CharacterData character = Player.CurrentCharacter;
                if (index < 0 || character.RemainPoints <= 0 || !character.Talent.AddLevel(index))
                    Debug.Log("Talents: " + go.name + " can't be raised now");
                showRemain();
                left.text = go.name + " Lv" + character.Talent.GetLevel(index);
            });
        }
        OnClick(talent, "Confirm/OK", go => Debug.Log("Talents: confirmed"));
    }

    static void ShowName(Transform page)
    {
        Label(page, "A_Character/FixPart/Name/Level").text = "Lv" + Player.CurrentCharacterIDData.m_level + " (" + Player.CurrentCharacterIDData.m_exp + " exp)";
        Label(page, "A_Character/FixPart/Name/Nickname").text = Player.CurrentCharacter.Nickname;
    }

    /// <summary>
    /// The character selector lists every character by id, 444 apart; C1 opens the character's
    /// detail, whose Confirm switches to an owned character or, after the charge dialog, unlocks
    /// one and switches to it.
    /// </summary>
    static void BuildCharacterSelector(Transform uiRoot, Transform page)
    {
        Transform selector = Node(uiRoot, "CharacterSelector");
        Transform scroll = Node(selector, "Scroll");
        scroll.gameObject.AddComponent<UIPanel>();
        Transform grid = Node(scroll, "Grid");
        List<short> ids = new List<short>(DB_Character.CharacterMap.Keys);
        ids.Sort();
        foreach (short id in ids)
        {
            Transform element = Node(grid, "Character" + id);
            element.localPosition = new Vector3(444f * (grid.childCount - 2), 0f, 0f);
            element.gameObject.AddComponent<Sprite_SelectorElement>().m_field = DB_Character.CharacterMap[id];
            short chosen = id;
            OnClick(element, "Select/C1", go => OpenDetail(uiRoot, page, selector, chosen));
        }
        OnClick(selector, "Panel/Cancel", go => selector.gameObject.SetActive(false));
        selector.gameObject.SetActive(false);
        OnClick(page, "A_Character/FixPart/Options/Button_Change", go => selector.gameObject.SetActive(true));
        if (Player != null && Player.CurrentCharacter != null) ShowName(page);
    }

    static GameObject CharacterDetail()
    {
        GameObject go = Prefab("CharacterDetail", "General/DeckButton", "Unlock/Confirm", "Unlock/Cancel");
        Label(go.transform, "General/BGL");
        Label(go.transform, "General/Ability/LeftLabel");
        Node(go.transform, "General/Deck");
        return go;
    }

    static GameObject Dialog()
    {
        GameObject go = Prefab("Dialog", "Sprite/Confirm");
        Label(go.transform, "Sprite/Text");
        return go;
    }

    static void OpenDetail(Transform uiRoot, Transform page, Transform selector, short id)
    {
        GameObject detail = Open("Prefabs/Main/Character/CharacterDetail", uiRoot);
        Transform d = detail.transform;
        CharacterField field = DB_Character.CharacterMap[id];
        Label(d, "General/BGL").text = field.m_name;
        Label(d, "General/Ability/LeftLabel").text = field.m_description;
        GameObject deck = d.Find("General/Deck").gameObject;
        deck.SetActive(false);
        d.Find("General/DeckButton").GetComponent<UIEventListener>().onClick += go => deck.SetActive(true);
        d.Find("Unlock/Cancel").GetComponent<UIEventListener>().onClick += go => UITools.RemoveGameObject(detail);
        d.Find("Unlock/Confirm").GetComponent<UIEventListener>().onClick += go =>
        {
            if (Player.CharacterIDData.ContainsKey(id))
            {
                Switch(page, selector, detail, id);
                return;
            }
            GameObject dialog = Open("Prefabs/Main/Common/Dialog", uiRoot);
            dialog.transform.Find("Sprite/Text").GetComponent<UILabel>().text = "Unlock " + field.m_name + "?";
            dialog.transform.Find("Sprite/Confirm").GetComponent<UIEventListener>().onClick += b =>
            {
                Player.UnlockCharacter(id);
                UITools.RemoveGameObject(dialog);
                Switch(page, selector, detail, id);
            };
        };
    }

    static void Switch(Transform page, Transform selector, GameObject detail, short id)
    {
        Player.SwitchCharacter(id);
        UITools.RemoveGameObject(detail);
        selector.gameObject.SetActive(false);
        ShowName(page);
    }

    /// <summary>
    /// V_Social: the options scroll (chat, friends, reinforce) and the reinforce page, whose Frame
    /// opens the ally selector to choose the backup character.
    /// </summary>
    static void BuildSocialPage(Transform page)
    {
        Transform scroll = Node(page, "Options/Scroll");
        scroll.gameObject.AddComponent<UIPanel>();
        OnClick(scroll, "Chat", go => Debug.Log("Chat: the barracks' chatroom is open"));
        OnClick(scroll, "AddFriend", go => Debug.Log("Friends: look for friends here"));
        Transform reinforce = Node(page, "E_Reinforce");
        reinforce.gameObject.SetActive(false);
        OnClick(scroll, "Reinforce", go => reinforce.gameObject.SetActive(true));
        OnClick(reinforce, "Frame", go =>
        {
            Sprite_AllySelector selector = Open("Prefabs/Main/Level/AllySelector", page).GetComponent<Sprite_AllySelector>();
            selector.SetMode(Sprite_AllySelector.Mode.OwnedOnly, false, null, null);
            selector.RegisterResult((charData, friend, playerID) =>
            {
                if (charData != null) Debug.Log("Reinforce: " + charData.Nickname + " registered as backup");
            });
        });
    }

    static GameObject LuckyWheel()
    {
        GameObject go = new GameObject("LuckyWheel", typeof(UIWidget));
        Wire(go, "Wheel/Start/Button").m_log = "Lucky Wheel: the wheel spins";
        return go;
    }
}
