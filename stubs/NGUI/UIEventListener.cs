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
