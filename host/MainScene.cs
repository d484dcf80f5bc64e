// Stand-in for the Main scene's objects: the menu pages and options the scripts and guides look up.
using System;
using UnityEngine;

public static class MainScene
{
    public static readonly string[] Pages = { "I_Level", "II_Character", "III_Store", "IV_DrawCard", "V_Social", "VI_Setting" };

    public static void Build()
    {
        GameObject root = new GameObject("UI Root");
        Transform panel = Add(root.transform, "MainPanel").transform;
        foreach (string page in Pages) Add(panel, page, typeof(UIWidget)).SetActive(page == "I_Level");

        Transform options = Add(root.transform, "MainOptions").transform;
        for (int i = 1; i <= Pages.Length; i++) Button(options, "Option0" + i);

        Add(root.transform, "PlayerInfo/Energy/ProgressBar/Foreground", typeof(UIWidget));
        Add(root.transform, "PlayerInfo/Energy/Text", typeof(UILabel));

        options.gameObject.AddComponent<Sprite_MainMenu>();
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
