using UnityEngine;

/// <summary>
/// Floating combat text: a signed number that rises from an anchor, drifts towards its team's side
/// (allies left, enemies right) and fades out. Each kind has its own colour.
/// </summary>
public class SCT
{
    public const float DURATION = 1f;
    public const float RISE = 60f;
    public const float DRIFT = 30f;

    public static readonly SCT HealthGain = new SCT("HealthGain", new Color(0.2f, 1f, 0.2f));
    public static readonly SCT HealthLose = new SCT("HealthLose", new Color(1f, 0.2f, 0.2f));
    public static readonly SCT ManaGain = new SCT("ManaGain", new Color(0.3f, 0.6f, 1f));
    public static readonly SCT ManaLose = new SCT("ManaLose", new Color(0.2f, 0.3f, 0.6f));
    public static readonly SCT ActionGain = new SCT("ActionGain", new Color(1f, 0.9f, 0.3f));
    public static readonly SCT ActionLose = new SCT("ActionLose", new Color(0.6f, 0.5f, 0.2f));

    public string m_name;
    public Color m_color;

    private SCT(string name, Color color)
    {
        m_name = name;
        m_color = color;
    }

    /// <summary>
    /// Shows the amount (with its sign) under the anchor; the text object is named after its kind
    /// and side and is removed when it has faded.
    /// </summary>
    public static void Show(GameObject anchor, SCT style, int amount, bool isAlly)
    {
        GameObject go = new GameObject(style.m_name + (isAlly ? "_Ally" : "_Enemy"));
        go.transform.SetParent(anchor.transform, false);
        UILabel label = go.AddComponent<UILabel>();
        label.color = style.m_color;
        label.text = (amount > 0 ? "+" : "") + amount;
        Translationer.Begin(go, Vector3.zero, new Vector3(isAlly ? -DRIFT : DRIFT, RISE, 0f), DURATION);
        Alphator.Begin(go, 1f, 0f, DURATION, () => Object.Destroy(go));
    }
}
