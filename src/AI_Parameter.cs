using System.Collections.Generic;

/// <summary>
/// The computer opponent's constants and value conversions: what life, effects and cards are worth
/// in mana, and the priorities a card's scoring may return (0 is normal, higher goes first).
/// </summary>
public class AI_Parameter
{
    private static AI_Parameter s_instance = null;

    public static AI_Parameter GetInstance()
    {
        if (s_instance == null)
        {
            s_instance = new AI_Parameter();
        }
        return s_instance;
    }

    // priorities
    public int CAST_TOWIN_PRIORITY = 1000;
    public int SPELL_LIFEDANGER_PRIORITY = -1000;
    public int SPELL_OFNOUSE_HARMFUL_PRIORITY = -500;
    public int CAST_LIMIT_PRIORITY = 100;
    public int CYCLE_LIMIT_PRIORITY = 100;

    // assumptions
    public float TRIGGER_CONDITIONS_CHANCE = 0.5f;
    // mana a cycle returns on average, and so what one use (100 action) is worth
    public float DEFAULT_CYCLE_VALUE = 100f;
    public int DANGEROUS_LIBRARY_AMOUNT = 5;
    // below this share of its initial life a caster is in danger
    public float DANGER_LIFE_RATE = 0.3f;
    // own life weighs more than the same life of others
    public float SELF_LIFE_WEIGHT = 1.2f;
    public float OTHER_LIFE_WEIGHT = 1.0f;

    // value of one turn of an effect on one target, by effect name
    private Dictionary<string, float> m_effectTurnValue = new Dictionary<string, float>()
    {
        { "CS_FREEZE", 50f },
        { "SealEffect", 40f },
        { "ShadowErodingEffect", 2f },
    };

    /// <summary>
    /// Mana-equivalent spend of casting a card: its cost and the use. A null card is an average one.
    /// </summary>
    public float GetBasicCastSpend(PropertyField field)
    {
        if (field == null)
        {
            return DEFAULT_CYCLE_VALUE * 2f;
        }
        return field.m_cost + GetBasicCycleSpend();
    }

    /// <summary>
    /// Mana-equivalent spend of one use.
    /// </summary>
    public float GetBasicCycleSpend()
    {
        return DEFAULT_CYCLE_VALUE;
    }

    public float ManaLifeTransfer(float value, float rate, bool flag = false)
    {
        return value * rate;
    }

    /// <summary>
    /// Weight of a life amount: own (ally) life or that of others.
    /// </summary>
    public float GetLifeInfluence(float life, bool self = true)
    {
        return life * (self ? SELF_LIFE_WEIGHT : OTHER_LIFE_WEIGHT);
    }

    /// <summary>
    /// Value of an effect over turns on targets; mode -1 is the value of removing it. A seal on a
    /// card is worth its attack too.
    /// </summary>
    public float GetEffectGainValue(string effectName, float turns, List<BattleObject> targets, int mode = 1)
    {
        float perTurn;
        if (!m_effectTurnValue.TryGetValue(effectName, out perTurn))
        {
            perTurn = DEFAULT_CYCLE_VALUE * 0.25f;
        }
        float value = 0;
        if (targets != null)
        {
            foreach (BattleObject target in targets)
            {
                Card card = target as Card;
                value += perTurn * turns;
                if (card != null && effectName == "SealEffect")
                {
                    value += card.CalcAttack() * turns;
                }
            }
        }
        return (mode < 0) ? -value : value;
    }

    /// <summary>
    /// Average attack of the known cards of those types.
    /// </summary>
    public float GetAssumeAverageNumber(NumericType type, params CardType[] types)
    {
        if (DB_Card.s_cardMap == null)
        {
            DB_Card.InitializeDB();
        }
        float total = 0;
        int count = 0;
        foreach (PropertyField field in DB_Card.s_cardMap.Values)
        {
            if (field.m_attackable && System.Array.IndexOf(types, field.m_type) >= 0)
            {
                total += field.m_attack;
                ++count;
            }
        }
        return (count > 0) ? total / count : 0;
    }

    public bool CheckInDangerLifeRate(Caster caster)
    {
        return caster.m_initLife > 0 && caster.m_life / caster.m_initLife < DANGER_LIFE_RATE;
    }

    /// <summary>
    /// Value of a card gaining an ability for some turns: a Block takes the enemies' creature
    /// attacks, an Absorb half of the damage aimed at its caster (up to its life), others count
    /// as an effect.
    /// </summary>
    public float GetJoinAbilityGainValue(Card card, CardAbility ability, int turns)
    {
        Caster caster = card.GetCaster();
        if (ability == CardAbility.CA_Absorb && caster != null)
        {
            float absorbed = Utils.Min(caster.m_aiWatcher.GetResistDamage(turns) * 0.5f, card.CalcMaxLife());
            return ManaLifeTransfer(GetLifeInfluence(absorbed), caster.m_aiWatcher.m_manaLifeTransferRate);
        }
        if (ability == CardAbility.CA_Block && caster != null)
        {
            float creatureAttack = 0;
            foreach (Caster enemy in caster.m_aiWatcher.m_currentTargetOnMe)
            {
                foreach (Card c in enemy.m_ground.m_cards)
                {
                    if (c is Creature)
                    {
                        creatureAttack += c.CalcAttack();
                    }
                }
            }
            return ManaLifeTransfer(GetLifeInfluence(creatureAttack * turns), caster.m_aiWatcher.m_manaLifeTransferRate);
        }
        return DEFAULT_CYCLE_VALUE * 0.25f * turns;
    }

    /// <summary>
    /// Rounds an effect of the card lasts: at most until the battle is expected to end.
    /// </summary>
    public int GetEffectCycle(Card card, int turns, bool self)
    {
        Caster caster = card.GetCaster();
        if (caster == null)
        {
            return turns;
        }
        int terminal = self ? caster.m_aiWatcher.m_assumeEndSelfRound : caster.m_aiWatcher.m_currentTerminalRound;
        return System.Math.Max(1, System.Math.Min(turns, terminal));
    }

    /// <summary>
    /// Rounds a permanent is expected to stay: a creature until its attacks use up its life,
    /// others the default, both at most until the battle is expected to end.
    /// </summary>
    public int GetLifeCycle(Card card, int defaultTurns)
    {
        int turns = defaultTurns;
        if (card.GetProperty().m_type == CardType.CT_Creature)
        {
            turns = (int)System.Math.Ceiling(card.CalcMaxLife() / Creature.ATTACK_LIFE_COST);
        }
        Caster caster = card.GetCaster();
        if (caster != null)
        {
            turns = System.Math.Min(turns, caster.m_aiWatcher.m_currentTerminalRound);
        }
        return System.Math.Max(turns, 1);
    }

    /// <summary>
    /// Chance a ritual completes before the battle ends.
    /// </summary>
    public float GetRitualRoundOpportunity(float terminalRound, float expectRound)
    {
        if (expectRound <= 0)
        {
            return 1f;
        }
        return Utils.Saturate(terminalRound / expectRound);
    }

    /// <summary>
    /// Value of Shadow Eroding stacks over rounds: each stack moves one life a round.
    /// </summary>
    public float GetErodingGainValue(int stacks, int rounds)
    {
        return GetLifeInfluence(stacks * rounds, false) + GetLifeInfluence(stacks * rounds, true);
    }

    public int GetLimitActPriority(PriorityType type)
    {
        return (type == PriorityType.PT_CYCLE) ? CYCLE_LIMIT_PRIORITY : CAST_LIMIT_PRIORITY;
    }
}
