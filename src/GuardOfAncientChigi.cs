/// <summary>
/// An absorb enchantment that sees every BE_PreLifeChange. For damage headed to its own caster, or
/// to any card of that caster, it lowers the pending loss by 20, never past zero, and records
/// itself as an affecter. The AI estimate gives 20 per expected attack over the life cycle, weighs
/// it for both life influences, and converts it through the mana-life rate.
/// </summary>
public class GuardOfAncientChigi : Enchantment
{
    public GuardOfAncientChigi()
    {
        _SetAbility(CardAbility.CA_Absorb);
    }

    // **AI
    public override int OnCastCalculate(
        ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter ai = AI_Parameter.GetInstance();
        AICasterWatcher watcher = GetCaster().m_aiWatcher;

        float assumeAttackTimes = ai.GetLifeCycle(this, 3);
        // The life cycle is truncated to whole turns before asking how many attacks are expected.
        float underAttackTurn = watcher.GetUnderAttackTimes((int)assumeAttackTimes);
        float gainMod = 0f;
        if (underAttackTurn > 0f)
        {
            gainMod = 20f * underAttackTurn;
            // The same amount is passed through both life-influence modes and the results are
            // summed.
            gainMod = ai.GetLifeInfluence(gainMod, true) + ai.GetLifeInfluence(gainMod, false);
            gainMod = ai.ManaLifeTransfer(gainMod, watcher.m_manaLifeTransferRate);
            gainValue += gainMod;
        }

        return (int)Response.R_OK;
    }

    protected override void EffectOnImpl()
    {
        GetHandler().RegisterEvent(BattleEventType.BE_PreLifeChange, this,
                                    new EventHandler(CheckCreatureHurt), null, null);
    }

    protected override void EffectOffImpl()
    {
        GetHandler().UnregisterEvent(BattleEventType.BE_PreLifeChange, this, null);
    }

    private Response CheckCreatureHurt(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        Caster hurtOne = invoker as Caster;
        Card hurtCard = invoker as Card;
        // Resolves the hurt side to a caster: either the invoker itself or the owner of the
        // invoking card.
        Caster hurtCaster = hurtOne != null ? hurtOne : hurtCard != null ? hurtCard.GetCaster() : null;

        if (hurtCaster != null && hurtCaster == GetCaster())
        {
            BattleEventDesc_LifeChange evd = (eventDesc as BattleEventDesc_LifeChange);
            if (Macro.IsNumericType(evd.m_type, NumericType.NT_Damage))
            {
                // Damage is negative here. Example: -35 becomes -15, while -12 or any value above
                // -20 becomes 0, so the card absorbs at most 20 per hit.
                if (evd.m_currAmount < -20f)
                {
                    evd.m_currAmount += 20f;
                }
                else
                {
                    evd.m_currAmount = 0f;
                }
                evd.AddAffecter(this, Response.R_OK);
            }
        }

        return Response.R_OK;
    }
}
