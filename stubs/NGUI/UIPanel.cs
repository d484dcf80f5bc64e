// Stand-in for NGUI's UIPanel, UIScrollBar and UIGrid.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
    float m_alpha = 1f;
    public Vector2 clipOffset;

    /// <summary>
    /// This stub only stores the value; in NGUI a panel's alpha also fades every widget it draws.
    /// </summary>
    public override float alpha { get { return m_alpha; } set { m_alpha = value; } }
}

public class UIScrollBar : MonoBehaviour
{
    public float value;
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;
    public bool hideInactive = true;

    // Lays the children out in rows (or columns) of cells, in child order.
    public void Reposition()
    {
        int x = 0, y = 0;
        foreach (Transform t in transform)
        {
            if (hideInactive && !t.gameObject.activeSelf) continue;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z)
                : new Vector3(cellWidth * y, -cellHeight * x, t.localPosition.z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }
}
