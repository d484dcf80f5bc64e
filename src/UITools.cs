using UnityEngine;

/// <summary>
/// Helpers for building the UI.
/// </summary>
public static class UITools
{
        /// <summary>
        /// A copy of the prefab under the parent (at the root when null), with its local
        /// transform reset.
        /// </summary>
        public static GameObject AddGameObject(GameObject prefab, Transform parent)
        {
                GameObject go = parent != null ? Object.Instantiate(prefab, parent) : Object.Instantiate(prefab);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                return go;
        }

        public static void RemoveGameObject(GameObject go)
        {
                if(go != null)
                        Object.Destroy(go);
        }

        public static Color grayColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static Color whiteColor = Color.white;

        // The name of the label AddLabel puts under a panel.
        const string c_addedLabel = "AddedLabel";

        /// <summary>
        /// Tints every widget of the object and its children.
        /// </summary>
        public static void AdjustColor(GameObject go, Color color)
        {
                foreach(UIWidget widget in go.GetComponentsInChildren<UIWidget>(true))
                        widget.color = color;
        }

        /// <summary>
        /// Shows the object and plays its tweens forward from the start.
        /// </summary>
        public static void ActiveAndPlayAllTweener(GameObject go)
        {
                go.SetActive(true);
                foreach(UITweener tweener in go.GetComponents<UITweener>())
                {
                        tweener.tweenFactor = 0f;
                        tweener.Play(true);
                }
        }

        /// <summary>
        /// Plays the object's tweens (and its children's when includeChildren) forward or back;
        /// each finished tween calls the receiver's method of that name with itself.
        /// </summary>
        public static void PlayAllTweener(GameObject go, bool forward, MonoBehaviour receiver, string callbackName, bool includeChildren)
        {
                UITweener[] tweeners = includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
                foreach(UITweener tweener in tweeners)
                {
                        tweener.eventReceiver = receiver != null ? receiver.gameObject : null;
                        tweener.callWhenFinished = callbackName;
                        tweener.Play(forward);
                }
        }

        public static void AddLabel(Transform parent, string text, int fontSize)
        {
                GameObject go = new GameObject(c_addedLabel);
                go.transform.SetParent(parent, false);
                UILabel label = go.AddComponent<UILabel>();
                label.fontSize = fontSize;
                label.text = text;
        }

        public static void RemoveLabel(Transform parent)
        {
                foreach(Transform child in parent)
                        if(child.name == c_addedLabel)
                                Object.Destroy(child.gameObject);
        }
}
