/// <summary>
/// A permanent that listens for its condition while active on the ground and, when it is met,
/// fires once and goes to the pile.
/// </summary>
public abstract class Trap : Card
{
    private bool m_triggered = false;

    protected override void OnActivated()
    {
        base.OnActivated();
        m_triggered = false;
        RegisterCondition();
    }

    protected override void OnDeactivated()
    {
        base.OnDeactivated();
        UnregisterCondition();
    }

    protected abstract void RegisterCondition();
    protected abstract void UnregisterCondition();

    /// <summary>
    /// The one-time effect; by default the trap's own attack on its target.
    /// </summary>
    protected virtual void TriggerImpl(BattleObject invoker, BattleEventDesc desc)
    {
        Attack();
    }

    /// <summary>
    /// Fires the trap: it must be active, available and not fired yet, and a card with
    /// Uncounterable behind the event is not stopped.
    /// </summary>
    public Response TriggerTrap(BattleObject invoker, BattleEventDesc desc)
    {
        if (m_triggered || !m_activated || !IsAvailable())
        {
            return Response.R_UNAVAILABLE;
        }
        Card card = invoker as Card;
        BattleEventDesc_CardUsing usingDesc = desc as BattleEventDesc_CardUsing;
        if (usingDesc != null)
        {
            card = usingDesc.m_usedCard;
        }
        if (card != null && (card.CalcAbility() & CardAbility.CA_Uncounterable) != 0)
        {
            return Response.R_UNAVAILABLE;
        }

        m_triggered = true;
        UnregisterCondition();
        TriggerImpl(invoker, desc);
        if (GetActivated())
        {
            PlacePile();
        }
        return Response.R_OK;
    }
}
