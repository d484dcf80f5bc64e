using UnityEngine;

/// <summary>
/// The battle view of one card: its numbers under Anchor/CardFront. A click goes to the input
/// manager (zoom, then use).
/// </summary>
public class Sprite_Card : MonoBehaviour
{
    public Card m_card;

    public void SetCard(Card card)
    {
        m_card = card;
        Refresh();
    }

    /// <summary>
    /// Shows the card's current numbers: cost, attack, value, and life on the ground (max life
    /// elsewhere).
    /// </summary>
    public void Refresh()
    {
        if (m_card == null)
        {
            return;
        }
        PropertyField field = m_card.GetProperty();
        if (IsFaceDown())
        {
            foreach (string child in new string[] { "CostText", "AttackText", "ValueText", "LifeText" })
            {
                SetText(child, "");
            }
            SetText("NameText", "Trap");
            return;
        }
        SetText("NameText", field.m_name);
        SetText("CostText", Utils.RoundToInt(m_card.CalcCost()).ToString());
        SetText("AttackText", field.m_attackable ? Utils.RoundToInt(m_card.CalcAttack()).ToString() : "");
        SetText("ValueText", field.m_cyclable ? Utils.RoundToInt(m_card.CalcValue()).ToString() : "");
        float life = m_card.GetActivated() ? m_card.GetCurrentLife() : m_card.CalcMaxLife();
        SetText("LifeText", (field.m_type != CardType.CT_Sorcery && life > 0) ? Utils.RoundToInt(life).ToString() : "");
        // a ritual in play shows its progress toward its goal
        Ritual ritual = m_card as Ritual;
        SetText("Condition", (ritual != null && m_card.GetActivated()) ? Utils.RoundToInt(ritual.m_progress) + "/" + Utils.RoundToInt(field.m_goal) : "");
    }

    /// <summary>
    /// A trap in play is shown face down to its caster's enemies (DB_Explanation 10014).
    /// </summary>
    public bool IsFaceDown()
    {
        GameObject hud = BattleRoot.GetCasterInfo(m_card.GetCaster());
        return m_card is Trap && m_card.GetActivated() && hud != null && hud.name.StartsWith("Icon_Enemy");
    }

    private void SetText(string child, string text)
    {
        Transform t = transform.Find("Anchor/CardFront/" + child);
        UILabel label = (t != null) ? t.GetComponent<UILabel>() : null;
        if (label != null)
        {
            label.text = text;
        }
    }

    void OnClick()
    {
        InputManager.OnCardClicked(this);
    }
}
