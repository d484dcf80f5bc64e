/// <summary>
/// FrozenField is a trap that watches its target's cycles. When the target cycles a card valued
/// above 100 that is not uncounterable, the trap fires, deals the card's value as life loss to the
/// target and fails the cycle. The AI gives it a fixed gain that does not depend on the board
/// state.
/// </summary>
public class FrozenField: Trap
{
    public FrozenField() : base()
    {
    }

    /// <summary>
    /// The gain is the cycle spend plus 50, added to the life damage of the default cycle value
    /// plus 50, converted to mana at the caster's rate.
    /// </summary>
    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter param = AI_Parameter.GetInstance();

        // count damage, transfer to mana and treat mana as gain value
        float impact = param.DEFAULT_CYCLE_VALUE + 50.0f;
        float gain = param.GetBasicCycleSpend() + 50.0f + param.ManaLifeTransfer(param.GetLifeInfluence(impact), GetCaster().m_aiWatcher.m_manaLifeTransferRate);

        gainValue += gain;

        return 0;
    }

    protected override void RegisterCondition()
    {
        EventHandler handler = new EventHandler(CheckCycle);

        // The trap is hooked before cycles so that it can veto them.
        GetHandler().RegisterEvent(BattleEventType.BE_PreCycle, this, handler);
    }

    protected override void UnregisterCondition()
    {
        GetHandler().UnregisterEvent(BattleEventType.BE_PreCycle, this);
    }

    protected override void TriggerImpl(BattleObject invoker, BattleEventDesc desc)
    {
        base.TriggerImpl(invoker, desc);

        // The damage is taken from the cycled card carried by the event. Events without a
        // CardUsing description deal no damage.
        Card card = desc is BattleEventDesc_CardUsing ? (desc as BattleEventDesc_CardUsing).m_usedCard : null;
        if (card != null)
        {
            float damage = card.CalcValue();

            GetTarget().LoseLifeBy(this, damage);
        }
    }

    private Response CheckCycle(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        // Only the trap's target's own cycles are checked. A card valued at exactly 100 does not
        // trigger the trap.
        if (invoker == GetTarget())
        {
            Card card = eventDesc is BattleEventDesc_CardUsing ? (eventDesc as BattleEventDesc_CardUsing).m_usedCard : null;
            if (card != null && card.CalcValue() > 100.0f
                && (card.CalcAbility() & CardAbility.CA_Uncounterable) == 0)
            {
                if (Macro.IsResponseOK(TriggerTrap(invoker, eventDesc)))
                {
                    // After a successful trigger, the trap records itself as the failing affecter
                    // and returns R_FAILED, which blocks the cycle.
                    eventDesc.AddAffecter(this, Response.R_FAILED);

                    return Response.R_FAILED;
                }
            }
        }

        return Response.R_OK;
    }
}
