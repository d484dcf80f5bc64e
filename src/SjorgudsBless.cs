using System.Collections.Generic;

public class SjorgudsBless: Sorcery
{
    public SjorgudsBless() : base()
    {
    }

    /// <summary>
    /// AI estimate: summoned cards on enemy grounds count as gain, on allied grounds as cost. Each
    /// team's casters near library exhaustion who get revived by the pile return shift the card's
    /// own cast value in or out.
    /// </summary>
    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        BattleHandler handler = GetHandler();
        Caster caster = GetCaster();

        AI_Parameter param = AI_Parameter.GetInstance();
        AICasterWatcher watcher = caster.m_aiWatcher;

        float self = param.GetBasicCastSpend(GetProperty());
        float spend = 0.0f;
        float gain = 0.0f;
        float incount = 0.0f;
        float gaincount = 0.0f;
        float count = 0.0f;
        float count2 = 0.0f;
        foreach (Team team in handler.m_battle.m_teams)
        {
            foreach (Caster caster2 in team.m_casters)
            {
                foreach (Card card in caster2.m_ground.m_cards)
                {
                    if (card.IsSummoned())
                    {
                        spend += param.GetBasicCastSpend(card.GetProperty());
                    }
                }

                foreach (Card card2 in caster2.m_pile.m_cards)
                {
                    // Non-sorcery pile cards are what CastImpl sends back to the library, so only
                    // they count toward refilling.
                    if (card2.GetProperty().m_type != CardType.CT_Sorcery)
                    {
                        ++count;
                    }
                }
                count2 = caster2.m_library.m_cards.Count;
                if (caster2.m_team == caster.m_team)
                {
                    // Counts a caster whose library is below the danger amount but the pile return
                    // would lift it above.
                    if (count2 < param.DANGEROUS_LIBRARY_AMOUNT
                        && count2 + count > param.DANGEROUS_LIBRARY_AMOUNT)
                    {
                        gaincount += 1.0f;
                    }

                    gain += spend;
                }
                else
                {
                    if (count2 < param.DANGEROUS_LIBRARY_AMOUNT
                        && count2 + count > param.DANGEROUS_LIBRARY_AMOUNT)
                    {
                        gaincount -= 1.0f;
                    }

                    incount += spend;
                }
                // Per-caster totals are reset so each caster's sums stay separate.
                count = 0.0f;
                spend = 0.0f;
            }
        }

        // Net balance of rescued allies over rescued enemies decides the sign; a tie adds nothing.
        float impact = gaincount > 0.0f ? self : 0.0f;
        float impact2 = gaincount < 0.0f ? self : 0.0f;

        gainValue += impact + incount;
        otherCost += impact2 + gain;

        return 0;
    }

    /// <summary>
    /// Sends every summoned ground card of living casters to the pile, then every non-sorcery pile
    /// card to the library, then shuffles those libraries.
    /// </summary>
    protected override void CastImpl()
    {
        List<Card> temp = new List<Card>();
        List<Card> groundCards = new List<Card>();
        List<Place> places = new List<Place>();
        List<Caster> casters = new List<Caster>();
        foreach (Caster caster in Macro.TraverseCaster(GetHandler(), GetCaster()))
        {
            if (caster.m_dead)
            {
                continue;
            }

            // Ground cards are copied first because PlacePile changes the ground while it would be
            // iterated.
            groundCards.AddRange(caster.m_ground.m_cards);
            places.Add(caster.m_library);

            casters.Add(caster);
        }

        foreach (Card card in groundCards)
        {
            if (card.IsSummoned())
            {
                card.PlacePile();
            }
        }

        // The pile is read after the summoned cards land there, so those cards also return to the
        // library if not sorceries.
        foreach (Caster caster in casters)
        {
            temp.AddRange(caster.m_pile.m_cards);
        }
        foreach (Card card in temp)
        {
            if (card.GetProperty().m_type != CardType.CT_Sorcery)
            {
                card.PlaceLibrary();
            }
        }

        foreach (Place place in places)
        {
            place.Shuffle();
        }

        base.CastImpl();
    }
}
