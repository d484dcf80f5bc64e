/*
 * WindOfAwaken is an immortal sorcery that heals each permanent on its caster's ground by 100,
 * then attacks. Because it is immortal, Sorcery.ToPlaceAfterCast sends it back into the library
 * after a successful cast. The AI values the healing by how much missing life each permanent's
 * attack regains.
 */
using System.Collections.Generic;

public class WindOfAwaken : Sorcery
{
    public WindOfAwaken() : base()
    {
        _SetAbility(CardAbility.CA_Immortal);
    }

    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter param = AI_Parameter.GetInstance();
        Caster caster = GetCaster();

        float missingLife = 0.0f;
        float gain = 0.0f;
        foreach (Card card in caster.m_ground.m_cards)
        {
            if (card.GetProperty().m_type == CardType.CT_Permanent)
            {
                // Missing life is capped at 100, the amount healed. A permanent with 30 attack
                // missing 150 life counts as 30 × 100 / 50 = 60.
                missingLife = card.CalcMaxLife() - card.GetCurrentLife();
                missingLife = missingLife > 100.0f ? 100.0f : missingLife;
                gain += card.CalcAttack() * (missingLife / 50.0f);
            }
        }

        gain = param.GetLifeInfluence(gain);
        gain = param.ManaLifeTransfer(gain, caster.m_aiWatcher.m_manaLifeTransferRate);

        gainValue += gain;
        return 0;
    }

    protected override void CastImpl()
    {
        List<BattleObject> targets = new List<BattleObject>();

        Caster caster = GetCaster();
        foreach (Card card in caster.m_ground.m_cards)
        {
            if (card.GetProperty().m_type == CardType.CT_Permanent)
            {
                targets.Add(card);
            }
        }

        // Each permanent gains 100 life, and cards that are not permanents are skipped.
        ModTargetsLife(targets, 100, NumericType.NT_Gain);

        base.CastImpl();
    }
}
