/*
 * StabInTheBack is a trap that destroys a permanent card as it begins an attack that includes the
 * trap's caster among its targets, and stops that attack. The AI values the cast from the first
 * card on its target's ground. It rates the trigger as certain while any enemy permanent is on the
 * ground. The condition is re-registered whenever the caster changes.
 */
using System.Collections.Generic;

public class StabInTheBack: Trap
{
    public StabInTheBack() : base()
    {
    }

    /// <summary>
    /// Gain is the first ground card's attack as life influence plus its cast spend. On an empty
    /// ground, the assumed average permanent damage is used and the spend is taken for a null
    /// property.
    /// </summary>
    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter param = AI_Parameter.GetInstance();

        Card firstCard = GetTarget().m_ground.m_cards.First?.Value;

        float impact = param.GetLifeInfluence((firstCard != null ? firstCard.CalcAttack() : param.GetAssumeAverageNumber(NumericType.NT_Damage, CardType.CT_Permanent)));
        float spend = param.GetBasicCastSpend(firstCard != null ? firstCard.GetProperty() : null);

        gainValue += impact + spend;

        return 0;
    }

    /// <summary>
    /// Permanents on the ground of any team other than the caster's are counted. Finding one gives
    /// 1, and finding none gives the default trigger chance.
    /// </summary>
    public override float GetCastTriggerOpportunity()
    {
        BattleHandler handler = GetHandler();
        Caster caster = GetCaster();

        AI_Parameter param = AI_Parameter.GetInstance();

        float total = 0.0f;
        foreach (Team team in handler.m_battle.m_teams)
        {
            if (team != caster.m_team)
            {
                foreach (Caster enemy in team.m_casters)
                {
                    foreach (Card card in enemy.m_ground.m_cards)
                    {
                        if (card.GetProperty().m_type == CardType.CT_Permanent)
                        {
                            ++total;
                        }
                    }
                }
            }
        }

        return total > 0.0f ? 1.0f : param.TRIGGER_CONDITIONS_CHANCE;
    }

    protected override void RegisterCondition()
    {
        GetHandler().RegisterEvent(BattleEventType.BE_Card_PreAttack, this, new EventHandler(CheckStopAttack));
    }

    protected override void UnregisterCondition()
    {
        GetHandler().UnregisterEvent(BattleEventType.BE_Card_PreAttack, this);
    }

    /// <summary>
    /// The caster is tested in CheckStopAttack, so the condition is dropped and registered again
    /// after a caster change.
    /// </summary>
    protected override void OnChangeCaster()
    {
        base.OnChangeCaster();

        UnregisterCondition();
        RegisterCondition();
    }

    protected override void TriggerImpl(BattleObject invoker, BattleEventDesc desc)
    {
        base.TriggerImpl(invoker, desc);

        // The invoker is the attacking permanent that was passed through from CheckStopAttack.
        Card target = invoker as Card;
        target.DestroyDirectly(this);
    }

    private Response CheckStopAttack(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        Card card = invoker as Card;
        List<BattleObject> targets = eventDesc is BattleEventDesc_Attack ? (eventDesc as BattleEventDesc_Attack).m_targets : null;
        // The trap fires only for a permanent card whose attack lists the trap's caster among its
        // targets.
        if (targets != null && targets.Contains(GetCaster()) && card != null && card.GetProperty().m_type == CardType.CT_Permanent)
        {
            if (Macro.IsResponseOK(TriggerTrap(invoker, eventDesc)))
            {
                // A successful trigger returns both failed and interrupted, which stops the
                // attack.
                return Response.R_FAILED | Response.R_INTERRUPTTED;
            }
        }

        return Response.R_OK;
    }

}
