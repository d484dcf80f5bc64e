using System.Collections.Generic;

/// <summary>
/// What the computer opponent knows of one caster: deck make-up, uses and casts per round, the
/// rounds the caster and its target are expected to last, and the card it should use next: for each
/// card in hand the card's own scoring (cast, or cycle when it cannot be cast), the gain it adds and
/// the chance it triggers; the best priority wins, then the best gain less cost.
/// </summary>
public class AICasterWatcher
{
    private Caster m_caster;

    public float m_manaLifeTransferRate = 1f;
    public int m_currentAllyAmount = 1;
    public int m_assumeEndTargetRound = 1;
    public int m_assumeEndSelfRound = 1;
    public int m_currentTerminalRound = 1;
    public List<Caster> m_currentTargetOnMe = new List<Caster>();
    public float m_actTimesPR = 1f;
    public float m_castTimesPR = 1f;
    public float m_allyCastTimesPR = 1f;
    public float m_totalCardAmount = 0f;
    public float m_total_averageAttack = 0f;

    private float m_averageCost = 0f;
    private float m_averageValue = 0f;

    public AICasterWatcher(Caster caster)
    {
        m_caster = caster;
    }

    private List<Card> GetDeck()
    {
        List<Card> cards = new List<Card>();
        cards.AddRange(m_caster.m_library.m_cards);
        cards.AddRange(m_caster.m_hand.m_cards);
        cards.AddRange(m_caster.m_ground.m_cards);
        cards.AddRange(m_caster.m_pile.m_cards);
        return cards;
    }

    /// <summary>
    /// Recomputes the figures from the battle as it stands.
    /// </summary>
    public void Update()
    {
        BattleHandler handler = m_caster.GetHandler();
        List<Card> deck = GetDeck();
        m_totalCardAmount = deck.Count;
        float attack = 0, cost = 0, value = 0;
        int attackers = 0;
        foreach (Card card in deck)
        {
            cost += card.GetProperty().m_cost;
            value += card.GetProperty().m_value;
            if (card.GetProperty().m_attackable)
            {
                attack += card.GetProperty().m_attack;
                ++attackers;
            }
        }
        m_total_averageAttack = (attackers > 0) ? attack / attackers : 0;
        m_averageCost = (deck.Count > 0) ? cost / deck.Count : 0;
        m_averageValue = (deck.Count > 0) ? value / deck.Count : 0;
        // mana that buys one life of damage
        m_manaLifeTransferRate = (m_total_averageAttack > 0) ? Utils.Min(Utils.Max(m_averageCost / m_total_averageAttack, 0.5f), 2f) : 1f;

        // uses per round, and the share of them that can be casts when cycles pay for the casts
        m_actTimesPR = Utils.Max(m_caster.m_actionRecovery / Utils.Max(m_caster.CalcActionCost(), 1f), 1f);
        m_castTimesPR = (m_averageCost + m_averageValue > 0) ? m_actTimesPR * m_averageValue / (m_averageCost + m_averageValue) : m_actTimesPR;

        m_currentAllyAmount = 0;
        m_allyCastTimesPR = 0;
        m_currentTargetOnMe.Clear();
        foreach (Caster caster in Macro.TraverseCaster(handler, m_caster))
        {
            if (caster.m_dead)
            {
                continue;
            }
            if (caster.m_team == m_caster.m_team)
            {
                ++m_currentAllyAmount;
                m_allyCastTimesPR += (caster == m_caster) ? m_castTimesPR : caster.m_aiWatcher.m_castTimesPR;
            }
            else if (handler.m_battleController.GetTarget(caster) == m_caster)
            {
                m_currentTargetOnMe.Add(caster);
            }
        }

        Caster target = handler.m_battleController.GetTarget(m_caster);
        m_assumeEndTargetRound = (target != null) ? RoundsToLose(target.m_life, GetDamagePerRound()) : 1;
        float damageTaken = 0;
        foreach (Caster enemy in m_currentTargetOnMe)
        {
            damageTaken += enemy.m_aiWatcher.GetDamagePerRound();
        }
        m_assumeEndSelfRound = RoundsToLose(m_caster.m_life, damageTaken);
        int libraryRounds = (int)System.Math.Ceiling((m_caster.m_library.m_cards.Count + 1) / m_actTimesPR);
        m_currentTerminalRound = System.Math.Max(1, System.Math.Min(libraryRounds, System.Math.Min(m_assumeEndSelfRound, m_assumeEndTargetRound)));
    }

    private static int RoundsToLose(float life, float damagePerRound)
    {
        if (damagePerRound <= 0)
        {
            return 99;
        }
        return System.Math.Max(1, (int)System.Math.Ceiling(life / damagePerRound));
    }

    /// <summary>
    /// Damage this caster deals in a round: its casts and its creatures.
    /// </summary>
    public float GetDamagePerRound()
    {
        float damage = m_castTimesPR * m_total_averageAttack;
        foreach (Card card in m_caster.m_ground.m_cards)
        {
            if (card is Creature)
            {
                damage += card.CalcAttack();
            }
        }
        return damage;
    }

    /// <summary>
    /// Can the caster lose that much life and still outlast a round of the damage aimed at it
    /// (and a reserve)?
    /// </summary>
    public bool CheckAllowLoseLife(float life, float reserve = 0, bool strict = false)
    {
        float threat = 0;
        foreach (Caster enemy in m_currentTargetOnMe)
        {
            threat += enemy.m_aiWatcher.GetDamagePerRound();
        }
        if (strict)
        {
            threat *= 2f;
        }
        return m_caster.m_life - life > Utils.Max(threat, reserve);
    }

    /// <summary>
    /// Damage the caster expects to take in that many rounds.
    /// </summary>
    public float GetResistDamage(int rounds)
    {
        float damage = 0;
        foreach (Caster enemy in m_currentTargetOnMe)
        {
            damage += enemy.m_aiWatcher.GetDamagePerRound();
        }
        return damage * rounds;
    }

    public float GetTargetActTimesPerRound()
    {
        Caster target = m_caster.GetHandler().m_battleController.GetTarget(m_caster);
        return (target != null) ? target.m_aiWatcher.m_actTimesPR : 0;
    }

    public float GetTargetCastTimesPerRound()
    {
        Caster target = m_caster.GetHandler().m_battleController.GetTarget(m_caster);
        return (target != null) ? target.m_aiWatcher.m_castTimesPR : 0;
    }

    /// <summary>
    /// Attacks the caster expects to take in that many rounds: the enemies' attacking casts and
    /// their creatures.
    /// </summary>
    public float GetUnderAttackTimes(int rounds)
    {
        float times = 0;
        foreach (Caster enemy in m_currentTargetOnMe)
        {
            times += enemy.m_aiWatcher.m_castTimesPR;
            foreach (Card card in enemy.m_ground.m_cards)
            {
                if (card is Creature)
                {
                    times += 1;
                }
            }
        }
        return times * rounds;
    }

    public float GetElementsAmount(CardElement mask)
    {
        float count = 0;
        foreach (Card card in GetDeck())
        {
            if ((card.GetProperty().m_element & mask) != 0)
            {
                ++count;
            }
        }
        return count;
    }

    public float GetTypeAmount(CardType type)
    {
        float count = 0;
        foreach (Card card in GetDeck())
        {
            if (card.GetProperty().m_type == type)
            {
                ++count;
            }
        }
        return count;
    }

    /// <summary>
    /// The hand index of the card to use next, or -1 when the caster cannot use a card.
    /// </summary>
    public int ChooseCard()
    {
        if (!m_caster.CanUseCard())
        {
            return -1;
        }
        Update();
        AI_Parameter ai = AI_Parameter.GetInstance();
        int best = -1;
        int bestPriority = int.MinValue;
        float bestScore = float.MinValue;
        int index = 0;
        foreach (Card card in new List<Card>(m_caster.m_hand.m_cards))
        {
            int priority;
            float score = Evaluate(card, ai, out priority);
            if (priority > bestPriority || (priority == bestPriority && score > bestScore))
            {
                best = index;
                bestPriority = priority;
                bestScore = score;
            }
            ++index;
        }
        return best;
    }

    private float Evaluate(Card card, AI_Parameter ai, out int priority)
    {
        float actionCost = m_caster.CalcActionCost() / Caster.ACTION_COST * ai.DEFAULT_CYCLE_VALUE;
        float otherCost = 0;
        float gainValue = 0;
        float manaCost;
        if (card.CanCast())
        {
            manaCost = card.CalcCost();
            priority = card.OnCastCalculate(ref manaCost, ref actionCost, ref otherCost, ref gainValue);

            float gainAttack = card.GetProperty().m_attackable ? card.CalcAttack() : 0;
            float gainLife = card.GetProperty().m_life;
            float gainTimes = 1;
            int lifeCycle = 1;
            if (card.GetProperty().m_type == CardType.CT_Creature)
            {
                lifeCycle = ai.GetLifeCycle(card, 3);
                gainTimes = lifeCycle;
            }
            float extraValue = 0;
            // a permanent's own Absorb and Block over its life on the ground
            foreach (CardAbility ability in new CardAbility[] { CardAbility.CA_Absorb, CardAbility.CA_Block })
            {
                if (card.GetProperty().m_type != CardType.CT_Sorcery && (card.CalcAbility() & ability) != 0)
                {
                    extraValue += ai.GetJoinAbilityGainValue(card, ability, ai.GetLifeCycle(card, 3));
                }
            }
            card.OnGainValueCalculate(ref gainAttack, ref gainLife, ref extraValue, ref gainTimes, ref lifeCycle);
            gainValue += ai.ManaLifeTransfer(ai.GetLifeInfluence(gainAttack * gainTimes, false), m_manaLifeTransferRate) + extraValue;
            if (card.GetProperty().m_type == CardType.CT_Trap || card.GetProperty().m_type == CardType.CT_Ritual)
            {
                gainValue *= card.GetCastTriggerOpportunity();
            }
            gainValue = card.CalcModified(ModifierType.MT_Card_CalcCastGainValue, gainValue);
            otherCost = card.CalcModified(ModifierType.MT_Card_CalcCastCostValue, otherCost);
        }
        else
        {
            manaCost = 0;
            gainValue = card.CalcValue();
            // the card itself is given up
            otherCost = ai.GetBasicCastSpend(card.GetProperty()) - ai.GetBasicCycleSpend();
            priority = card.OnCycleCalculate(ref manaCost, ref actionCost, ref otherCost, ref gainValue);
            gainValue = card.CalcModified(ModifierType.MT_Card_CalcCycleGainValue, gainValue);
            otherCost = card.CalcModified(ModifierType.MT_Card_CalcCycleCostValue, otherCost);
            priority = card.CalcModifiedInt(ModifierType.MT_Card_CalcCyclePriority, priority);
        }
        return gainValue - manaCost - actionCost - otherCost;
    }
}
