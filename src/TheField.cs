/// <summary>
/// While in effect, this enchantment adds 50 to the cost of every enchantment card. It does so
/// through a Modifier_Add on MT_Card_CalcCost, attached to the whole battle and filtered by
/// CheckEnchantment. Seal flags attached to the card are counted so the modifier's targets are
/// re-evaluated on the first seal and the last unseal. The AI estimate measures how much each
/// caster relies on enchantments, counting that as a loss for the owner's team and a gain against
/// opponents.
/// </summary>
public class TheField : Enchantment
{
    /// <summary>
    /// The battle-wide cost increase. Null while the effect is off.
    /// </summary>
    private Modifier_Add m_modifier;
    private int m_sealCount;

    public TheField()
    {
    }

    public override int OnCastCalculate(
        ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        Caster owner = GetCaster();
        float assumeDestroy = 0f;
        foreach (Caster caster in Macro.TraverseCaster(GetHandler(), owner))
        {
            // A teammate's reliance on enchantments lowers the gain and an opponent's raises it.
            float side = caster.m_team.m_teamID == owner.m_team.m_teamID ? -50f : 50f;
            float componentAmount = caster.m_aiWatcher.GetTypeAmount(CardType.CT_Enchantment) / caster.m_aiWatcher.m_totalCardAmount;
            // Example: for an opponent with 2 casts per round, a 0.25 enchantment share and 4
            // remaining rounds, 2 * 0.25 * 4 * 50 = 100. The same figures for a teammate give
            // -100.
            assumeDestroy += caster.m_aiWatcher.m_castTimesPR * componentAmount * caster.m_aiWatcher.m_assumeEndSelfRound * side;
        }
        gainValue += assumeDestroy;
        return (int)Response.R_OK;
    }

    protected override void EffectOnImpl()
    {
        if (m_modifier == null)
        {
            m_modifier = new Modifier_Add(ModifierType.MT_Card_CalcCost, this, 50f);
            m_modifier.m_checkDelegate = new ModifierCheck(CheckEnchantment);
            // Attaching to the battle rather than a team lets the check delegate pick enchantment
            // cards of every caster.
            m_modifier.SetTarget(GetHandler().m_battle);
        }
    }

    protected override void EffectOffImpl()
    {
        if (m_modifier != null)
        {
            // Detaches from the same battle object it was attached to and clears the field, so a
            // later EffectOn creates a new modifier.
            m_modifier.DetachFromTarget(GetHandler().m_battle);
            m_modifier = null;
        }
    }

    /// <summary>
    /// Accepts only Card objects whose property type is CT_Enchantment. Every other object is left
    /// unmodified.
    /// </summary>
    private bool CheckEnchantment(BattleObject bo, ModifierType type)
    {
        Card card = bo as Card;
        if (card != null && card.GetProperty().m_type == CardType.CT_Enchantment)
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
            // The count rises with each seal, but only the first one invalidates targets.
            ++m_sealCount;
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
            // Only the removal of the last seal invalidates targets again.
            if (--m_sealCount == 0 && m_modifier != null)
            {
                m_modifier.InvalidateTargetsStatus();
            }
        }
    }
}
