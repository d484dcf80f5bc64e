/*
 * WeaknessEffect adds 20 to each target's action cost through one Modifier_Add that all its
 * targets share. CurseOfWeakness applies it to its target for three turns, and its AI estimate
 * values the extra cost the target pays per action.
 */
using System;

public class WeaknessEffect : Effect
{
    Modifier_Add m_modifier;

    public WeaknessEffect(BattleObject source) : base(source)
    {

    }

    protected override void EffectOnImpl(BattleObject attachedTarget)
    {
        if(m_modifier == null)
        {
            m_modifier = new Modifier_Add(ModifierType.MT_Caster_ActionCost, this, 20);
        }

        m_modifier.SetTarget(attachedTarget);
    }

    protected override void EffectOffImpl(BattleObject attachedTarget)
    {
        if(m_modifier != null)
        {
            m_modifier.DetachFromTarget(attachedTarget);
        }

        // With one target left the shared modifier is dropped, so a later attach builds a fresh
        // one.
        if(m_targets.Count == 1)
        {
            m_modifier = null;
        }
    }
}

public class CurseOfWeakness : Sorcery
{
    public CurseOfWeakness()
    {

    }

    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AICasterWatcher watcher = GetCaster().m_aiWatcher;

        // Capped at the three-turn limit. Example: 2 actions per round and 5 assumed rounds give a
        // gain of 2 * 20 * 3 = 120.
        int round = Math.Min(watcher.m_assumeEndTargetRound, 3);
        float gainAction = watcher.GetTargetActTimesPerRound() * 20f * round;

        gainValue += gainAction;

        return Macro.OK_RESULT;
    }

    protected override void CastImpl()
    {
        WeaknessEffect weakness = new WeaknessEffect(this);
        weakness.SetTarget(GetTarget());
        weakness.SetTurnLimit(3);

        base.CastImpl();
    }
}
