/*
 * Keeps one CardDrawer child while enabled: it is created on enable and destroyed on disable, and
 * OnDrawn replaces it with a fresh one after each draw.
 */
using UnityEngine;

public class Sprite_DrawCard : MonoBehaviour
{
    GameObject m_drawer;

    void OnEnable()
    {
        GameObject prefab = Resources.Load<GameObject>("Prefabs/Main/Draw/CardDrawer");
        m_drawer = UITools.AddGameObject(prefab, transform);
        m_drawer.GetComponent<Sprite_Drawer>().Setup(OnDrawn);
    }

    void OnDisable()
    {
        if (m_drawer != null)
        {
            Destroy(m_drawer);
            m_drawer = null;
        }
    }

    void OnDrawn()
    {
        OnDisable();
        OnEnable();
    }
}
