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
}
