/*
 * SjorgudsBless is a sorcery that sends every summoned card on living casters' grounds to the
 * pile. It then returns all non-sorcery pile cards to the libraries and shuffles each library
 * before attacking. OnCastCalculate checks every caster on every team. Removing enemy summoned
 * cards counts as gain, and removing allied ones counts as cost. The card's own cast spend is
 * added to gain or cost depending on whether more allied or enemy libraries are pulled out of
 * danger.
 */
using System.Collections.Generic;

public class SjorgudsBless: Sorcery
{
    public SjorgudsBless() : base()
    {
    }

    /// <summary>
    /// A caster is rescued when its library is below the dangerous amount and would exceed it after
    /// the pile returns. With a dangerous amount of 10, a library of 4 plus 8 returned cards gives
    /// 12, which counts as rescued.
    /// </summary>
    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        BattleHandler handler = GetHandler();
        Caster caster = GetCaster();

        AI_Parameter param = AI_Parameter.GetInstance();
        AICasterWatcher watcher = caster.m_aiWatcher;

        float selfSpend = param.GetBasicCastSpend(GetProperty());
        float summonedSpend = 0.0f;
        float allySummonedSpend = 0.0f;
        float enemySummonedSpend = 0.0f;
        float rescueBalance = 0.0f;
        float pileReturnCount = 0.0f;
        float libraryCount = 0.0f;
        foreach (Team team in handler.m_battle.m_teams)
        {
            foreach (Caster teamCaster in team.m_casters)
            {
                foreach (Card card in teamCaster.m_ground.m_cards)
                {
                    if (card.IsSummoned())
                    {
                        summonedSpend += param.GetBasicCastSpend(card.GetProperty());
                    }
                }

                foreach (Card pileCard in teamCaster.m_pile.m_cards)
                {
                    if (pileCard.GetProperty().m_type != CardType.CT_Sorcery)
                    {
                        ++pileReturnCount;
                    }
                }
                libraryCount = teamCaster.m_library.m_cards.Count;
                if (teamCaster.m_team == caster.m_team)
                {
                    if (libraryCount < param.DANGEROUS_LIBRARY_AMOUNT
                        && libraryCount + pileReturnCount > param.DANGEROUS_LIBRARY_AMOUNT)
                    {
                        rescueBalance += 1.0f;
                    }

                    allySummonedSpend += summonedSpend;
                }
                else
                {
                    if (libraryCount < param.DANGEROUS_LIBRARY_AMOUNT
                        && libraryCount + pileReturnCount > param.DANGEROUS_LIBRARY_AMOUNT)
                    {
                        rescueBalance -= 1.0f;
                    }

                    enemySummonedSpend += summonedSpend;
                }
                // Both totals are reset so that each caster is scored on its own cards.
                pileReturnCount = 0.0f;
                summonedSpend = 0.0f;
            }
        }

        // A net positive rescue count adds the card's own spend to gain. A negative count adds it
        // to cost. A count of 0 adds nothing.
        float selfGain = rescueBalance > 0.0f ? selfSpend : 0.0f;
        float selfCost = rescueBalance < 0.0f ? selfSpend : 0.0f;

        gainValue += selfGain + enemySummonedSpend;
        otherCost += selfCost + allySummonedSpend;

        return 0;
    }

    protected override void CastImpl()
    {
        List<Card> pileCards = new List<Card>();
        List<Card> groundCards = new List<Card>();
        List<Place> libraries = new List<Place>();
        List<Caster> casters = new List<Caster>();
        // Dead casters are skipped entirely, so their cards and libraries are left untouched.
        foreach (Caster caster in Macro.TraverseCaster(GetHandler(), GetCaster()))
        {
            if (caster.m_dead)
            {
                continue;
            }

            // Ground cards are copied so that moving them to the pile does not change the list
            // being visited.
            groundCards.AddRange(caster.m_ground.m_cards);
            libraries.Add(caster.m_library);

            casters.Add(caster);
        }

        foreach (Card card in groundCards)
        {
            if (card.IsSummoned())
            {
                card.PlacePile();
            }
        }

        // Piles are read only after summoned cards have been moved there, so non-sorcery summoned
        // cards also go back to the library.
        foreach (Caster caster in casters)
        {
            pileCards.AddRange(caster.m_pile.m_cards);
        }
        foreach (Card card in pileCards)
        {
            if (card.GetProperty().m_type != CardType.CT_Sorcery)
            {
                card.PlaceLibrary();
            }
        }

        // Every library is shuffled once, after all returns are done.
        foreach (Place place in libraries)
        {
            place.Shuffle();
        }

        base.CastImpl();
    }
}
