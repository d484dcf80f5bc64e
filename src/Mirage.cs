/*
 * A block enchantment. When a nature-element creature card deals attack damage to it, that
 * creature goes straight to the nether through ToNetherDirectly. The AI estimate walks the
 * opposing ground nature creatures that are not unblockable and subtracts their attack from the
 * mirage's max life. It uses the basic cast spend of the last creature visited as the gain.
 */
using System;

public class Mirage : Enchantment
{
    public Mirage()
    {
        _SetAbility(CardAbility.CA_Block);
    }

    // **AI
    public override int OnCastCalculate(
        ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter ai = AI_Parameter.GetInstance();
        BattleHandler handler = GetHandler();
        Caster owner = GetCaster();
        float gainMod = 0f;
        // Budget of attack the mirage can absorb, lowered by each qualifying creature.
        float remainingLife = CalcMaxLife();
        foreach (Team team in handler.m_battle.m_teams)
        {
            if (team == owner.m_team)
            {
                continue;
            }
            foreach (Caster caster in team.m_casters)
            {
                foreach (Card card in caster.m_ground.m_cards)
                {
                    if (card.GetProperty().m_type == CardType.CT_Creature &&
                        (card.CalcElement() & CardElement.CE_Nature) != CardElement.CE_None &&
                        (card.CalcAbility() & CardAbility.CA_Unblockable) == 0)
                    {
                        remainingLife -= card.CalcAttack();
                        // Assigned, not summed: the gain is the cast spend of the last qualifying
                        // creature reached, or 0 if there is none.
                        gainMod = ai.GetBasicCastSpend(card.GetProperty());
                        if (remainingLife <= 0)
                        {
                            // The break stops only the current caster's card list. Remaining
                            // opposing casters are still scanned.
                            break;
                        }
                    }
                }
            }
        }
        gainValue += gainMod;

        return (int)Response.R_OK;
    }

    protected override void EffectOnImpl()
    {
        GetHandler().RegisterEvent(BattleEventType.BE_OnLifeChange, this,
                                    new EventHandler(CheckOnAttack), this, null);
    }

    protected override void EffectOffImpl()
    {
        GetHandler().UnregisterEvent(BattleEventType.BE_OnLifeChange, this, null);
    }

    private Response CheckOnAttack(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        BattleEventDesc_LifeChange evd = (BattleEventDesc_LifeChange)eventDesc;
        Card atker = evd.m_modder as Card;

        // The null test comes first, so a life change whose source is not a card never reaches the
        // property checks.
        if (atker != null &&
            Macro.IsNumericType(evd.m_type, NumericType.NT_Damage) &&
            Macro.IsAttackType(evd.m_type) &&
            atker.GetProperty().m_type == CardType.CT_Creature &&
            (atker.CalcElement() & CardElement.CE_Nature) != CardElement.CE_None)
        {
            // The handler does not check whether the attacker is unblockable, unlike the AI scan.
            atker.ToNetherDirectly(this);
        }

        return Response.R_OK;
    }
}
