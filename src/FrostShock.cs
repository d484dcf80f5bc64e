/*
 * FrostShock is a sorcery that seals at most the first 3 cards on its target's ground for 1 turn
 * before attacking. The AI counts the value of those seals as gain.
 */
using System.Collections.Generic;

public class FrostShock: Sorcery
{
    public FrostShock() : base()
    {
    }

    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        Caster caster = GetTarget();

        List<BattleObject> targets = new List<BattleObject>();

        // The counter is decremented before each card, so only 3 cards are taken: 4→3, 3→2 and 2→1
        // add a card, and 1→0 stops the loop.
        int count = 4;

        foreach (Card card in caster.m_ground.m_cards)
        {
            if (--count <= 0)
            {
                break;
            }

            targets.Add(card);
        }

        if (targets.Count > 0)
        {
            float impact = AI_Parameter.GetInstance().GetEffectGainValue(typeof(SealEffect).Name, 1, targets);

            gainValue += impact;
        }

        return 0;
    }

    protected override void CastImpl()
    {
        Caster caster = GetTarget();

        List<Card> cards = new List<Card>();

        // This uses the same counter scheme as OnCastCalculate, so the sealed cards are the ones
        // that were scored.
        int count = 4;

        foreach (Card card in caster.m_ground.m_cards)
        {
            if (--count <= 0)
            {
                break;
            }

            cards.Add(card);
        }
        
        if (cards.Count > 0)
        {
            // The effect is created only when there is a card to seal. One effect covers every
            // card and lasts 1 turn.
            SealEffect effect = new SealEffect(this);

            foreach (Card card in cards)
            {
                effect.SetTarget(card);
            }

            effect.SetTurnLimit(1);
        }

        base.CastImpl();
    }
}
