/// <summary>
/// While in effect, keeps one -0.1 percentage-limit modifier on MT_Card_CalcCost attached to the
/// caster's team. The modifier is detached on effect off and re-targeted when the caster changes. A
/// count of attached MT_Card_IsAvailable flags whose Flag is false tracks sealing, and the
/// modifier's targets are invalidated only when that count moves between zero and one. The AI
/// estimate is gain only: life cycle times allied casts per round times 200 times 0.1.
/// </summary>
public class EnchantmentOfInspiration : Enchantment
{
    private Modifier_AddPercentageLimit m_modifier;
    /// <summary>
    /// Number of active seal flags. Only the moves between zero and one trigger re-evaluation of
    /// the modifier's targets.
    /// </summary>
    private int m_sealCount;

    public EnchantmentOfInspiration()
    {
    }

    // **AI
    public override int OnCastCalculate(
        ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AICasterWatcher watcher = GetCaster().m_aiWatcher;

        float lifeCycle = AI_Parameter.GetInstance().GetLifeCycle(this, 3);
        // Example: lifeCycle 3 and m_allyCastTimesPR 0.5 give 3 * 0.5 * 200 * 0.1 = 30 gain.
        float gainMod = lifeCycle * watcher.m_allyCastTimesPR * 200f * 0.1f;
        gainValue += gainMod;

        return (int)Response.R_OK;
    }

    protected override void EffectOnImpl()
    {
        // The guard keeps a repeated EffectOn from creating a second modifier.
        if (m_modifier == null)
        {
            m_modifier = new Modifier_AddPercentageLimit(ModifierType.MT_Card_CalcCost, this, -0.1f);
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
            // Disposes the same modifier object and targets it at the new caster's team. The field
            // is not cleared.
            m_modifier.Dispose();
            m_modifier.SetTarget(GetCaster().m_team);
        }
    }

    protected override void OnAttachToThis(BattleObject attachedObject)
    {
        base.OnAttachToThis(attachedObject);
        Modifier_Flag mf = attachedObject as Modifier_Flag;
        if (mf != null && (mf.m_modifierTypeMask & ModifierType.MT_Card_IsAvailable) != ModifierType.MT_None && !mf.Flag)
        {
            // The first seal makes the modifier's targets re-evaluate. Further seals only raise
            // the count.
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
            // Only removing the last seal triggers the re-evaluation.
            if (--m_sealCount == 0 && m_modifier != null)
            {
                m_modifier.InvalidateTargetsStatus();
            }
        }
    }
}
