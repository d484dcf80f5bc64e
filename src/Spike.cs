/// <summary>
/// Spike is a trap that fires after its target casts a card whose property is marked as attackable.
/// It does not block the cast, since CheckSpell always returns R_OK.
/// </summary>
public class Spike: Trap
{
    public Spike() : base()
    {
    }

    protected override void RegisterCondition()
    {
        // The trap is hooked after casts, so it reacts to a cast that has already happened.
        GetHandler().RegisterEvent(BattleEventType.BE_AfterCast, this, new EventHandler(CheckSpell));
    }

    protected override void UnregisterCondition()
    {
        GetHandler().UnregisterEvent(BattleEventType.BE_AfterCast, this);
    }

    private Response CheckSpell(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        // Only casts made by the trap's target are checked. A description that is not CardUsing
        // gives no card and no trigger.
        if (invoker ==GetTarget())
        {
            BattleEventDesc_CardUsing desc = eventDesc as BattleEventDesc_CardUsing;
            Card card = desc != null ? desc.m_usedCard : null;
            if (card !=null && card.GetProperty().m_attackable)
            {
                TriggerTrap(invoker, eventDesc);
            }
        }

        return Response.R_OK;
    }
}
