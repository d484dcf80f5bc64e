/*
 * CallOfThunder is an uncounterable sorcery that destroys up to 2 non-resilient cards on the
 * ground of its target's team. Traps are destroyed first. OnCastCalculate values the cast at twice
 * the average cast spend of those vulnerable cards.
 */
using System.Collections.Generic;

public class CallOfThunder: Sorcery
{
    public CallOfThunder() : base()
    {
        _SetAbility(CardAbility.CA_Uncounterable);
    }

    /// <summary>
    /// Cards with 10, 20 and 30 cast spend give an average of 20, so gainValue rises by 40. The
    /// check on impact skips the division when no card qualifies.
    /// </summary>
    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter param = AI_Parameter.GetInstance();

        Caster caster = GetTarget();

        float impact = 0.0f;
        float count = 0.0f;
        foreach (Caster teammate in caster.m_team.m_casters)
        {
            foreach (Card card in teammate.m_ground.m_cards)
            {
                if ((card.CalcAbility() & CardAbility.CA_Resilience) == 0)
                {
                    impact += param.GetBasicCastSpend(card.GetProperty());
                    ++count;
                }
            }
        }
        if (impact > 0.0f)
        {
            impact /= count;
            impact *= 2.0f;

            gainValue += impact;
        }

        return 0;
    }

    protected override void CastImpl()
    {
        List<Card> traps = new List<Card>();
        List<Card> others = new List<Card>();

        Caster caster = GetTarget();
        foreach (Caster teammate in caster.m_team.m_casters)
        {
            foreach (Card card in teammate.m_ground.m_cards)
            {
                if ((card.CalcAbility() & CardAbility.CA_Resilience) == 0)
                {
                    if (card.GetProperty().m_type == CardType.CT_Trap)
                    {
                        traps.Add(card);
                    }
                    else
                    {
                        others.Add(card);
                    }
                }
            }
        }

        // Up to 2 cards are picked. With more than 2 traps, 2 random traps are chosen. With
        // exactly 2 traps, both are chosen. With 1 trap, it is joined by 1 random other card. With
        // no traps, 2 random other cards are chosen.
        int count = traps.Count;
        if (count != 0 || others.Count != 0)
        {
            int range = 2;

            System.Random rng = GetHandler().m_battleController.GetRNG();
            if (count > range)
            {
                traps.Shuffle(rng);
            }
            else if (count != range)
            {
                others.Shuffle(rng);
                traps.AddRange(others);
            }

            range = System.Math.Min(traps.Count, range);
            if (range > 0)
            {
                for (int i = 0; i < range; ++i)
                {
                    traps[i].DestroyDirectly(this);
                }
            }
        }

        // The attack runs only after the cards have been destroyed.
        base.CastImpl();
    }
}
