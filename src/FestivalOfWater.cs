/// <summary>
/// A ritual that gains progress each time a card is cast, 25 for a trap and 50 for a ritual or
/// enchantment. On trigger it gives its caster 500 mana, the same amount its AI cast estimate adds
/// as gain. GetCastTriggerOpportunity turns the caster's share of those card types and its cast
/// rate into progress per round to estimate the rounds left.
/// </summary>
public class FestivalOfWater : Ritual
{

    public FestivalOfWater()
    {

    }

    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        gainValue += 500f;
        
        return Macro.OK_RESULT;
    }

    public override float GetCastTriggerOpportunity()
    {
        AI_Parameter aiP = AI_Parameter.GetInstance();
        AICasterWatcher watcher = GetCaster().m_aiWatcher;

        float sp = (25 * (watcher.GetTypeAmount(CardType.CT_Trap) / watcher.m_totalCardAmount) +
            50 * ((watcher.GetTypeAmount(CardType.CT_Enchantment) + watcher.GetTypeAmount(CardType.CT_Ritual)) / watcher.m_totalCardAmount)) 
            * watcher.m_castTimesPR;

        // When sp is zero, expectRound becomes zero and is passed on instead of dividing by it.
        float expectRound = sp > 0 ? (GetProperty().m_goal - m_progress) / sp : sp;

        return aiP.GetRitualRoundOpportunity(watcher.m_currentTerminalRound, expectRound);
    }

    protected override void RegisterCondition()
    {
        EventHandler OnCastCard = new EventHandler(CheckSpellType);
        // The event is registered against the current caster, so OnChangeCaster unregisters and
        // registers it again.
        GetHandler().RegisterEvent(BattleEventType.BE_PostCast, this, OnCastCard, GetCaster());
    }

    protected override void UnregisterCondition()
    {
        GetHandler().UnregisterEvent(BattleEventType.BE_PostCast, this);
    }

    protected override void OnChangeCaster()
    {
        base.OnChangeCaster();

        UnregisterCondition();
        RegisterCondition();
    }

    Response CheckSpellType(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        BattleEventDesc_CardUsing desc = eventDesc as BattleEventDesc_CardUsing;
        Card card = desc != null ? desc.m_usedCard : null;

        if(card != null)
        {
            CardType type = card.GetProperty().m_type;
            // Other card types add no progress.
            if(type == CardType.CT_Trap)
			{
				ModProgress(25, this);
			}
			else if(type == CardType.CT_Ritual|| type == CardType.CT_Enchantment)
			{
				ModProgress(50, this);
			}
        }

        return Response.R_OK;
    }

    protected override void TriggerImpl()
    {
        base.TriggerImpl();

        Caster caster = GetCaster();
        caster.GainManaBy(this, 500);
    }
}
