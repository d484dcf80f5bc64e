/// <summary>
/// While in effect, this enchantment lowers by 50 the cost of its caster's water-element cards,
/// through a Modifier_Sub whose check delegate accepts only water cards. At each BE_OnBeginTurn of
/// its caster it destroys itself unless the ground holds another earth-element card with a
/// different property id. Seal flags attached to the card are counted so the modifier re-evaluates
/// its targets on the first seal and the last unseal. The AI estimate values the water share of the
/// deck over the life cycle of the first earth card on the ground.
/// </summary>
public class StrataSpring : Enchantment
{
    /// <summary>
    /// Cost reducer for water cards. It is non-null only while the effect is on.
    /// </summary>
    private Modifier_Sub m_modifier;
    /// <summary>
    /// Count of attached MT_Card_IsAvailable flags whose Flag is false.
    /// </summary>
    private int m_sealCount;

    public StrataSpring()
    {
    }

    // **AI
    public override int OnCastCalculate(
        ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        Caster owner = GetCaster();
        AICasterWatcher watcher = owner.m_aiWatcher;
        AI_Parameter ai = AI_Parameter.GetInstance();
        float assumeDizzyTurn = 0f;
        float temp = 0f;
        foreach (Card card in owner.m_ground.m_cards)
        {
            if ((card.CalcElement() & CardElement.CE_Earth) != CardElement.CE_None)
            {
                temp = ai.GetLifeCycle(card, 3);
                if (assumeDizzyTurn < temp)
                {
                    assumeDizzyTurn = temp;
                }
                // The loop stops at the first earth card, so the estimate uses only that card's
                // life cycle. With no earth card it stays 0 and the gain is 0.
                break;
            }
        }
        // Example: 5 water cards in 20, an earth life cycle of 3 and 2 casts per round give 0.25 *
        // 3 * 2 * 50 = 75.
        float waterAmount = watcher.GetElementsAmount(CardElement.CE_Water) / watcher.m_totalCardAmount;
        float gainMana = waterAmount * assumeDizzyTurn * watcher.m_castTimesPR;
        gainMana = gainMana * 50f;
        gainValue += gainMana;

        return (int)Response.R_OK;
    }

    protected override void EffectOnImpl()
    {
        GetHandler().RegisterEvent(BattleEventType.BE_OnBeginTurn, this,
                                    new EventHandler(CheckGroundElement), GetCaster(), null);

        if (m_modifier == null)
        {
            m_modifier = new Modifier_Sub(ModifierType.MT_Card_CalcCost, this, 50f);
            // The delegate limits the subtraction to water-element cards.
            m_modifier.m_checkDelegate = new ModifierCheck(CheckManaCostElement);
            m_modifier.SetTarget(GetCaster());
        }
    }

    protected override void EffectOffImpl()
    {
        Caster owner = GetCaster();

        GetHandler().UnregisterEvent(BattleEventType.BE_OnBeginTurn, this, GetCaster());
        if (m_modifier != null)
        {
            m_modifier.DetachFromTarget(owner);
            // Clears the delegate so the detached modifier no longer refers back to this card.
            m_modifier.m_checkDelegate = null;
            m_modifier = null;
        }
    }

    protected override void OnChangeCaster()
    {
        base.OnChangeCaster();
        GetHandler().UnregisterEvent(BattleEventType.BE_OnBeginTurn, this, null);
        GetHandler().RegisterEvent(BattleEventType.BE_OnBeginTurn, this,
                                    new EventHandler(CheckGroundElement), GetCaster(), null);

        // Disposes the modifier and targets the same object at the new caster. This expects the
        // effect to be on, so that m_modifier is set.
        m_modifier.Dispose();
        m_modifier.SetTarget(GetCaster());
    }

    private Response CheckGroundElement(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        bool hasEarth = false;
        foreach (Card card in GetCaster().m_ground.m_cards)
        {
            if ((card.CalcElement() & CardElement.CE_Earth) != 0 &&
                card.GetProperty().m_id != GetProperty().m_id)
            {
                hasEarth = true;
                break;
            }
        }

        if (!hasEarth)
        {
            // Without another earth card, the enchantment destroys itself at the start of the
            // caster's turn.
            DestroyDirectly(this);
        }

        return Response.R_OK;
    }

    /// <summary>
    /// Returns true only for Card targets with the water element. Anything that is not a card is
    /// rejected.
    /// </summary>
    private bool CheckManaCostElement(BattleObject target, ModifierType type)
    {
        Card card = target as Card;
        if (card != null &&
            (card.CalcElement() & CardElement.CE_Water) != 0)
        {
            return true;
        }
        return false;
    }

    protected override void OnAttachToThis(BattleObject attachedObject)
    {
        base.OnAttachToThis(attachedObject);
        Modifier_Flag mf = attachedObject as Modifier_Flag;
        if (mf != null && (mf.m_modifierTypeMask & ModifierType.MT_Card_IsAvailable) != ModifierType.MT_None && !mf.Flag)
        {
            ++m_sealCount;
            // Only the 0 to 1 transition makes the modifier re-check its targets.
            if (m_modifier != null && m_sealCount == 1)
            {
                m_modifier.InvalidateTargetsStatus();
            }
        }
    }

    protected override void OnDetachFromThis(BattleObject detachedObject)
    {
        base.OnDetachFromThis(detachedObject);
        Modifier_Flag mf = detachedObject as Modifier_Flag;
        if (mf != null && (mf.m_modifierTypeMask & ModifierType.MT_Card_IsAvailable) != ModifierType.MT_None && !mf.Flag)
        {
            // Only the last seal removed, 1 to 0, triggers the re-check.
            if (--m_sealCount == 0 && m_modifier != null)
            {
                m_modifier.InvalidateTargetsStatus();
            }
        }
    }
}
