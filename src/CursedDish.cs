/// <summary>
/// Two cooperating types. CursedDish is an enchantment that, while in effect, attaches two effects
/// to its caster: a CursedDishBuffEffect and a CursedDishNerfEffect that counts turns on the
/// caster's BE_OnBeginTurn. CursedDishBuffEffect, once attached to a Caster, places a
/// Modifier_AddLimit of 50 on MT_Caster_DamageTaken for that caster. It disposes itself if it is
/// attached to anything else. On a caster change, CursedDish disposes both effects and targets them
/// at the new owner. The AI estimate sets expected hits against the life cycle and books the result
/// as gain or as cost depending on its sign.
/// </summary>
public class CursedDishBuffEffect : Effect
{
    private Modifier_AddLimit m_modifier;
    /// <summary>
    /// Amount handed to the damage-taken modifier when the effect turns on.
    /// </summary>
    private float m_startValue = 50f;

    public CursedDishBuffEffect(BattleObject source, BattleObject parent)
        : base(source, parent)
    {
    }

    protected override void EffectOnImpl(BattleObject attachedTarget)
    {
        if (attachedTarget is Caster)
        {
            m_modifier = new Modifier_AddLimit(ModifierType.MT_Caster_DamageTaken, attachedTarget, m_startValue);
            m_modifier.SetTarget(attachedTarget);
        }
        else
        {
            Dispose();
        }
    }

    protected override void EffectOffImpl(BattleObject attachedTarget)
    {
        // Detaches the modifier that EffectOnImpl created on the same target and clears the
        // reference.
        m_modifier.DetachFromTarget(attachedTarget);
        m_modifier = null;
    }
}

public class CursedDish : Enchantment
{
    private CursedDishBuffEffect m_effectBuff;
    private CursedDishNerfEffect m_effectNerf;

    public CursedDish()
    {
    }

    // **AI
    public override int OnCastCalculate(
        ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter ai = AI_Parameter.GetInstance();
        int lifeCycle = ai.GetLifeCycle(this, 3);
        Caster owner = GetCaster();
        AICasterWatcher watcher = owner.m_aiWatcher;
        float underAttackTimes = watcher.GetUnderAttackTimes(lifeCycle);
        // Example: lifeCycle 3 and 4 expected hits give 200 - 300 = -100 before life influence and
        // mana-life transfer.
        float gainMod = 50f * underAttackTimes - lifeCycle * 100f;
        gainMod = ai.GetLifeInfluence(gainMod, true);
        gainMod = ai.ManaLifeTransfer(gainMod, owner.m_aiWatcher.m_manaLifeTransferRate);
        // A positive result counts as gain. A negative one is negated and added to otherCost, so
        // both outputs only ever grow.
        if (gainMod > 0f)
        {
            gainValue += gainMod;
        }
        else
        {
            otherCost -= gainMod;
        }

        return (int)Response.R_OK;
    }

    protected override void EffectOnImpl()
    {
        Caster owner = GetCaster();
        m_effectBuff = new CursedDishBuffEffect(this, this);
        m_effectBuff.SetTarget(owner);

        m_effectNerf = new CursedDishNerfEffect(this, this);
        m_effectNerf.SetTarget(owner);
        // Ties the nerf effect's turn counting to the owner's BE_OnBeginTurn. OnChangeCaster
        // re-points this with ResetTurnPassListenTarget.
        m_effectNerf.SetTurnPass(BattleEventType.BE_OnBeginTurn, owner);
    }

    protected override void EffectOffImpl()
    {
        m_effectBuff.Dispose();
        m_effectBuff = null;

        m_effectNerf.Dispose();
        m_effectNerf = null;
    }

    protected override void OnChangeCaster()
    {
        base.OnChangeCaster();

        Caster owner = GetCaster();
        // Both effects are disposed and then re-targeted, so the buff and the nerf follow the card
        // to its new caster.
        m_effectBuff.Dispose();
        m_effectNerf.Dispose();

        m_effectBuff.SetTarget(owner);
        m_effectNerf.SetTarget(owner);
        m_effectNerf.ResetTurnPassListenTarget(owner);
    }
}
