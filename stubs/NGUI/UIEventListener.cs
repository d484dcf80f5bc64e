// Stand-in for NGUI's input side: UIEventListener, UICamera.Notify and NGUITools.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    void OnClick() { if (onClick != null) onClick(gameObject); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener l = go.GetComponent<UIEventListener>();
        return l != null ? l : go.AddComponent<UIEventListener>();
    }
}

public class UICamera : MonoBehaviour
{
    // The object under the last touch, beneath whatever took it (a mask forwards the touch there).
    public static GameObject touchedObject;

    // The touch goes to the topmost collider under it: a full-screen widget with an enabled collider,
    // drawn above the touched object's widget, takes it; else the touched object has it.
    public static GameObject Raycast(GameObject touched)
    {
        touchedObject = touched;
        int depth = 0;
        for (Transform t = touched.transform; t != null; t = t.parent)
            if (t.GetComponent<UIWidget>() != null) { depth = t.GetComponent<UIWidget>().depth; break; }
        UIWidget top = null;
        foreach (UIWidget w in Object.FindObjectsOfType<UIWidget>())
        {
            Collider2D col = w.GetComponent<Collider2D>();
            if (col == null || !col.enabled || w.depth <= depth || w.width < Screen.width || w.height < Screen.height) continue;
            if (top == null || w.depth > top.depth) top = w;
        }
        return top != null ? top.gameObject : touched;
    }

    // Sends the message to every script of an active object, as SendMessage does.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj);
    }
}

public static class NGUITools
{
    // Children leave at once (the parent's count drops now), and are destroyed at the end of the frame.
    public static void DestroyChildren(this Transform t)
    {
        bool active = t.gameObject.activeInHierarchy;
        for (int i = t.childCount; i-- > 0;)
        {
            Transform child = t.GetChild(i);
            if (!active) { Object.DestroyImmediate(child.gameObject); continue; }
            child.parent = null;
            Object.Destroy(child.gameObject);
        }
    }
}
