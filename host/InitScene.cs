// Stand-in for the Init scene and the start-up prefabs: only the objects the scripts look up.
using System;
using UnityEngine;

public static class InitScene
{
    // The root carries Sprite_Init; the screens start hidden, as Sprite_Init shows them.
    public static void Build()
    {
        // The root is named "UI Root", the name other builders look up with GameObject.Find before
        // making a root of their own.
        GameObject root = new GameObject("UI Root");

        // Each screen under the root is made inactive while its own children are made active, so
        // switching a screen on is enough to show its whole subtree.
        Add(root, "SelmeZa", false, typeof(UIWidget));

        GameObject login = Add(root, "LoginScreen", false, typeof(UIWidget));
        Add(login, "Version", true, typeof(UILabel));
        // Message carries both a UILabel and Sprite_LoadingText on the same object.
        Add(login, "Message", true, typeof(UILabel), typeof(Sprite_LoadingText));
        // Begin starts inactive inside the login screen, so it stays hidden even after LoginScreen
        // is shown.
        Add(login, "Begin", false, typeof(UIWidget), typeof(UIEventListener));

        GameObject activity = Add(root, "Activity", false, typeof(UIWidget), typeof(UIEventListener));
        GameObject textFrame = Add(activity, "TextFrame", true, typeof(UIWidget));
        // Skip starts hidden inside the visible TextFrame; its Check sprite is active and shows
        // whenever Skip does.
        GameObject skip = Add(textFrame, "Skip", false, typeof(UIWidget), typeof(UIEventListener));
        Add(skip, "Check", true, typeof(UISprite));
        // Makes Text0 and Text1, each with a Title and a Content label.
        for (int i = 0; i < 2; i++)
        {
            GameObject text = Add(textFrame, "Text" + i, true, typeof(UIWidget));
            Add(text, "Title", true, typeof(UILabel));
            Add(text, "Content", true, typeof(UILabel));
        }
        // The image sits under two nested UIPanels, OuterPanel and ImageFrame/Panel.
        GameObject outerPanel = Add(activity, "OuterPanel", true, typeof(UIPanel));
        GameObject imageFrame = Add(outerPanel, "ImageFrame", true, typeof(UIWidget));
        GameObject panel = Add(imageFrame, "Panel", true, typeof(UIPanel));
        Add(panel, "Image", true, typeof(UI2DSprite));

        Add(root, "Background", false, typeof(UIWidget));

        // Sprite_Init is attached only after every screen and child exists, so the whole hierarchy
        // is already there when the component is added.
        root.AddComponent<Sprite_Init>();
    }

    public static void RegisterPrefabs()
    {
        // AtlasInitializer is built as a bare named object with no components.
        EngineHost.RegisterPrefab("Prefabs/Initialization/AtlasInitializer", () => new GameObject("AtlasInitializer"));
        EngineHost.RegisterPrefab("Prefabs/Common/MessageDialog", BuildMessageDialog);
    }

    /// <summary>
    /// Builds a dialog with a Text label and three buttons, Yes, No and OK, each with a Label
    /// child; MessageDialog is added after them.
    /// </summary>
    static GameObject BuildMessageDialog()
    {
        GameObject dialog = new GameObject("MessageDialog", typeof(UIWidget));
        Add(dialog, "Text", true, typeof(UILabel));
        foreach (string name in new[] { "Yes", "No", "OK" })
        {
            GameObject button = Add(dialog, name, true, typeof(UIWidget), typeof(UIEventListener));
            Add(button, "Label", true, typeof(UILabel));
        }
        dialog.AddComponent<MessageDialog>();
        return dialog;
    }

    /// <summary>
    /// Makes an object with the given components, parents it and sets its active flag. For example,
    /// Add(login, "Begin", false, typeof(UIWidget), typeof(UIEventListener)) gives an inactive
    /// Begin under LoginScreen.
    /// </summary>
    static GameObject Add(GameObject parent, string name, bool active, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        // Passing false keeps the new object's default local transform, so it sits at its parent's
        // origin.
        go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }
}
