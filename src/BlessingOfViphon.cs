/// <summary>
/// An enchantment that has to sacrifice the first enchantment card on its caster's ground before it
/// can be cast. While in effect, it keeps one -0.3 percentage-limit modifier on MT_Card_CalcCost
/// attached to the caster's team. EffectOnImpl creates that modifier and EffectOffImpl detaches it,
/// and OnChangeCaster moves it to the new caster's team. The attach and detach hooks count seal
/// flags, so the modifier's targets are re-evaluated only when the card goes from unsealed to
/// sealed or back. The AI estimate adds gain from allied casting frequency and charges the basic
/// cast spend of the enchantment that would be sacrificed.
/// </summary>
public class BlessingOfViphon : Enchantment
{
    /// <summary>
    /// Null while the effect is off. The null checks in the effect hooks keep at most one modifier
    /// attached.
    /// </summary>
    private Modifier_AddPercentageLimit m_modifier;
    /// <summary>
    /// Number of attached MT_Card_IsAvailable flags whose Flag is false. Only the moves between
    /// zero and one trigger re-evaluation.
    /// </summary>
    private int m_sealCount;

    public BlessingOfViphon()
    {
        _SetAbility(CardAbility.CA_Resilience);
    }

    // **AI
    public override int OnCastCalculate(
        ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter ai = AI_Parameter.GetInstance();
        Caster owner = GetCaster();
        Caster target = GetTarget();
        Card enchantment = GetFirstEnchantment();
        AICasterWatcher watcher = owner.m_aiWatcher;

        float lifeCycle = ai.GetLifeCycle(this, 3);
        // Example: lifeCycle 3 and m_allyCastTimesPR 0.5 give 3 * 0.5 * 200 * 0.3 = 90 gain.
        float gainMod = lifeCycle * watcher.m_allyCastTimesPR * 200f * 0.3f;
        gainValue += gainMod;

        otherCost += ai.GetBasicCastSpend(enchantment.GetProperty());

        return (int)Response.R_OK;
    }

    /// <summary>
    /// Returns the first card on the caster's ground whose property type is CT_Enchantment, or null
    /// when there is none.
    /// </summary>
    private Card GetFirstEnchantment()
    {
        Caster owner = GetCaster();
        foreach (Card card in owner.m_ground.m_cards)
        {
            if (card.GetProperty().m_type == CardType.CT_Enchantment)
            {
                return card;
            }
        }
        return null;
    }

    /// <summary>
    /// With check true this only reports whether a sacrifice is possible. With check false it also
    /// sacrifices the found card. Both modes return R_CantBeSacrificed when the ground has no
    /// enchantment.
    /// </summary>
    protected override Response AdditionalCostForCasting(bool check)
    {
        Card enchantment = GetFirstEnchantment();
        if (!check && enchantment != null)
        {
            enchantment.Sacrifice(this);
        }

        return enchantment == null ? Response.R_CantBeSacrificed : Response.R_OK;
    }

    protected override void EffectOnImpl()
    {
        // The guard stops a repeated EffectOn from attaching a second modifier.
        if (m_modifier == null)
        {
            m_modifier = new Modifier_AddPercentageLimit(ModifierType.MT_Card_CalcCost, this, -0.3f);
            m_modifier.SetTarget(GetCaster().m_team);
        }
    }

    protected override void EffectOffImpl()
    {
        if (m_modifier != null)
        {
            m_modifier.DetachFromTarget(GetCaster().m_team);
            m_modifier = null;
        }
    }

    protected override void OnChangeCaster()
    {
        if (m_modifier != null)
        {
            // The same modifier object is disposed and then targeted at the new caster's team, so
            // m_modifier stays non-null afterwards.
            m_modifier.Dispose();
            m_modifier.SetTarget(GetCaster().m_team);
        }
    }

    protected override void OnAttachToThis(BattleObject attachedObject)
    {
        base.OnAttachToThis(attachedObject);
        Modifier_Flag mf = attachedObject as Modifier_Flag;
        // Only a Modifier_Flag that covers MT_Card_IsAvailable with Flag false counts as a seal.
        // Any other attachment only goes through the base call.
        if (mf != null && (mf.m_modifierTypeMask & ModifierType.MT_Card_IsAvailable) != ModifierType.MT_None && !mf.Flag)
        {
            ++m_sealCount;
            // Invalidating only on the 0 to 1 step means a second seal on a card that is already
            // sealed forces no recomputation.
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
            // Mirrors the attach hook: only removing the last seal, 1 to 0, makes the modifier
            // re-evaluate its targets.
            if (--m_sealCount == 0 && m_modifier != null)
            {
                m_modifier.InvalidateTargetsStatus();
            }
        }
    }
}
