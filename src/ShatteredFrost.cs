/// <summary>
/// ShatteredFrost is a sorcery whose attack gains 100 while its target's ground is empty. It
/// listens for place changes on its target and refreshes its displayed status when a card enters or
/// leaves a ground. It re-registers the listener when its caster changes, so the listener follows
/// the new target.
/// </summary>
public class ShatteredFrost: Sorcery
{
    public ShatteredFrost() : base()
    {
    }

    protected override void OnBorn()
    {
        base.OnBorn();

        EventHandler handler = new EventHandler(CountPermanent);
        // The event is registered with GetTarget as an extra argument, tying it to the current
        // target.
        GetHandler().RegisterEvent(BattleEventType.BE_AfterChangePlace, this, handler, GetTarget());
    }

    protected override void OnTerminate()
    {
        base.OnTerminate();

        GetHandler().UnregisterEvent(BattleEventType.BE_AfterChangePlace, this);
    }

    /// <summary>
    /// The old registration is dropped before a new one is made, so only one handler remains
    /// active, and it is bound to the new target.
    /// </summary>
    protected override void OnChangeCaster()
    {
        base.OnChangeCaster();

        GetHandler().UnregisterEvent(BattleEventType.BE_AfterChangePlace, this);
        EventHandler handler = new EventHandler(CountPermanent);
        GetHandler().RegisterEvent(BattleEventType.BE_AfterChangePlace, this, handler, GetTarget());
    }

    private Response CountPermanent(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        BattleEventDesc_PlaceChange desc = eventDesc as BattleEventDesc_PlaceChange;
        // A change counts when either end of the move is a ground.
        if (desc.m_origPlace.m_placeID == BattlePlace.BP_Ground
            || desc.m_finalPlace.m_placeID == BattlePlace.BP_Ground)
        {
            InvalidateUIStatus();
        }

        return Response.R_OK;
    }

    public override float GetAttack()
    {
        float attack = base.GetAttack();

        // The bonus is 100 when the target has no cards on the ground, and 0 otherwise.
        if (GetTarget().m_ground.m_cards.Count == 0)
        {
            attack += 100.0f;
        }

        return attack;
    }
}
