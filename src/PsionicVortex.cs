/*
 * PsionicVortex is a sorcery that sends the last card on its target's ground to the nether. It
 * also sends up to 5 library cards with the same card id there before attacking. The AI values the
 * cast at the cast spend of that last ground card.
 */
using System.Collections.Generic;

public class PsionicVortex : Sorcery
{
    public PsionicVortex() : base()
    {
    }

    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        Caster caster = GetTarget();
        // Last is null on an empty ground, so card is null and nothing is added.
        Card card = caster.m_ground.m_cards.Last?.Value;
        if (card != null)
        {
            AI_Parameter param = AI_Parameter.GetInstance();

            float impact = param.GetBasicCastSpend(card.GetProperty());

            gainValue += impact;
        }

        return 0;
    }

    protected override void CastImpl()
    {
        Caster caster = GetTarget();
        Card card = caster.m_ground.m_cards.Last?.Value;
        if (card != null)
        {
            List<Card> matches = new List<Card>();

            card.ToNetherDirectly(this);
            // The id is compared on each library card's property. The loop stops at 5 matches.
            foreach (Card libraryCard in caster.m_library.m_cards)
            {
                if (libraryCard.GetProperty().m_id == card.GetProperty().m_id)
                {
                    matches.Add(libraryCard);
                    if (matches.Count == 5)
                    {
                        break;
                    }
                }
            }

            // Matches are collected first and moved afterwards, so the library is not changed
            // while it is being enumerated.
            foreach (Card libraryCard in matches)
            {
                libraryCard.PlaceNether();
            }
        }

        base.CastImpl();
    }
}
