using System.Collections.Generic;

/// <summary>
/// Destroys up to two ground cards on the target's whole team, preferring traps; cards with
/// Resilience are never chosen.
/// </summary>
public class CallOfThunder: Sorcery
{
    public CallOfThunder() : base()
    {
        _SetAbility(CardAbility.CA_Uncounterable);
    }

    /// <summary>
    /// AI estimate: twice the average basic cast spend of the non-Resilient ground cards on the
    /// target's team, since two of them are destroyed.
    /// </summary>
    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter param = AI_Parameter.GetInstance();

        Caster caster = GetTarget();

        float impact = 0.0f;
        float count = 0.0f;
        foreach (Caster toucher in caster.m_team.m_casters)
        {
            foreach (Card card in toucher.m_ground.m_cards)
            {
                if ((card.CalcAbility() & CardAbility.CA_Resilience) == 0)
                {
                    impact += param.GetBasicCastSpend(card.GetProperty());
                    ++count;
                }
            }
        }
        // Guards the division: with no eligible card count stays zero. Example: spends 40 and 60
        // give an average of 50, doubled to 100.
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
        List<Card> cards1 = new List<Card>();
        List<Card> cards2 = new List<Card>();

        Caster caster = GetTarget();
        foreach (Caster toucher in caster.m_team.m_casters)
        {
            foreach (Card card in toucher.m_ground.m_cards)
            {
                if ((card.CalcAbility() & CardAbility.CA_Resilience) == 0)
                {
                    if (card.GetProperty().m_type == CardType.CT_Trap)
                    {
                        cards1.Add(card);
                    }
                    else
                    {
                        cards2.Add(card);
                    }
                }
            }
        }

        int count = cards1.Count;
        if (count != 0 || cards2.Count != 0)
        {
            int range = 2;

            System.Random rng = GetHandler().m_battleController.GetRNG();
            // More than two traps: shuffle them and take two at random. Exactly two: both are
            // taken, no shuffle. Fewer than two: the shuffled non-traps are appended after the
            // traps to fill the remaining slots.
            if (count > range)
            {
                cards1.Shuffle(rng);
            }
            else if (count != range)
            {
                cards2.Shuffle(rng);
                cards1.AddRange(cards2);
            }

            // Caps the loop at the number of cards collected, so a board with one eligible card
            // destroys just that one.
            range = System.Math.Min(cards1.Count, range);
            if (range > 0)
            {
                for (int ii = 0; ii < range; ++ii)
                {
                    cards1[ii].DestroyDirectly(this);
                }
            }
        }

        base.CastImpl();
    }
}
