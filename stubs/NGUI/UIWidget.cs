// Stand-in for NGUI's drawn elements (UIRect, UIWidget, UILabel, UISprite, UI2DSprite): their values, and texts and sprite names printed.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    static UIWidget() { EngineHost.TouchRouter = UICamera.Raycast; }

    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Pivot pivot = Pivot.Center;
    // Drawn over widgets of a lower depth.
    public int depth;
    public int width = 100;
    public int height = 100;
    public Color color = Color.white;

    public override float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
    string m_text = "";
    public int fontSize = 20;

    // The screen shows a label's text when it changes.
    public string text
    {
        get { return m_text; }
        set
        {
            string v = value ?? "";
            if (v == m_text) return;
            m_text = v;
            EngineHost.Show(this, "label", v);
        }
    }
}

public class UISprite : UIWidget
{
    string m_spriteName = "";

    public string spriteName
    {
        get { return m_spriteName; }
        set
        {
            string v = value ?? "";
            if (v == m_spriteName) return;
            m_spriteName = v;
            EngineHost.Show(this, "sprite", v);
        }
    }
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
}
