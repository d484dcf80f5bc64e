using System.Collections.Generic;

/// <summary>
/// Runs the turns of a battle: the casters take turns in order (one from each team in turn). At the
/// start of a turn its caster's effects hear BE_OnBeginTurn, action comes back, statuses count
/// down, its creatures attack and the hand is filled to five; the turn ends when action runs out.
/// Holds the seeded RNG and each caster's target, redirected when the target dies.
/// </summary>
public class BattleController
{
    private BattleHandler m_handler;
    private System.Random m_rng = new System.Random(0);
    private List<Caster> m_order = new List<Caster>();
    private Dictionary<Caster, Caster> m_targets = new Dictionary<Caster, Caster>();
    private int m_turnIndex = -1;

    public int m_seed { get; private set; }
    public int m_round { get; private set; }
    public Caster m_currentCaster { get; private set; }
    public bool m_started { get; private set; }
    public bool m_ended { get; private set; }
    // Off for a stage that deals its decks in their fixed order.
    public bool m_shuffle = true;
    public Team m_winner { get; private set; }

    // Called when a caster shows cards to the players.
    public delegate void ShowCardsDelegate(Caster caster, List<Card> cards);
    public ShowCardsDelegate m_onShowCards = null;

    public BattleController(BattleHandler handler)
    {
        m_handler = handler;
    }

    public System.Random GetRNG()
    {
        return m_rng;
    }

    public void SetSeed(int seed)
    {
        m_seed = seed;
        m_rng = new System.Random(seed);
    }

    /// <summary>
    /// All casters in turn order.
    /// </summary>
    public List<Caster> GetCasters()
    {
        return m_order;
    }

    /// <summary>
    /// The caster's current target: the same enemy while it lives, then the next living one.
    /// </summary>
    public Caster GetTarget(Caster caster)
    {
        Caster target;
        if (m_targets.TryGetValue(caster, out target) && target != null && !target.m_dead)
        {
            return target;
        }
        target = FindTarget(caster);
        if (target != null)
        {
            m_targets[caster] = target;
        }
        return (target != null) ? target : (m_targets.ContainsKey(caster) ? m_targets[caster] : null);
    }

    private Caster FindTarget(Caster caster)
    {
        int start = m_order.IndexOf(caster);
        for (int i = 1; i <= m_order.Count; ++i)
        {
            Caster other = m_order[(start + i) % m_order.Count];
            if (other.m_team != caster.m_team && !other.m_dead)
            {
                return other;
            }
        }
        return null;
    }

    /// <summary>
    /// Shuffles every library, fills every hand and begins the first caster's turn.
    /// </summary>
    public void StartBattle()
    {
        m_order.Clear();
        int count = 0;
        foreach (Team team in m_handler.m_battle.m_teams)
        {
            count = System.Math.Max(count, team.m_casters.Count);
        }
        for (int i = 0; i < count; ++i)
        {
            foreach (Team team in m_handler.m_battle.m_teams)
            {
                if (i < team.m_casters.Count)
                {
                    m_order.Add(team.m_casters[i]);
                }
            }
        }
        foreach (Caster caster in m_order)
        {
            if (m_shuffle)
            {
                caster.m_library.Shuffle();
            }
        }
        foreach (Caster caster in m_order)
        {
            caster.FillHand();
            GetTarget(caster);
        }
        m_started = true;
        m_round = 0;
        CheckEnd();
        NextTurn();
    }

    /// <summary>
    /// Ends the current turn and begins the next living caster's; a caster that cannot use a card
    /// after its turn began ends it at once.
    /// </summary>
    public void NextTurn()
    {
        int guard = m_order.Count * 2;
        while (!m_ended && guard-- > 0)
        {
            if (m_currentCaster != null)
            {
                m_handler.TriggerEvent(BattleEventType.BE_PostEndTurn, m_currentCaster, null);
            }
            m_turnIndex = (m_turnIndex + 1) % m_order.Count;
            if (m_turnIndex == 0)
            {
                ++m_round;
            }
            m_currentCaster = m_order[m_turnIndex];
            if (m_currentCaster.m_dead)
            {
                m_currentCaster = null;
                continue;
            }
            BeginTurn(m_currentCaster);
            if (m_ended || m_currentCaster.CanUseCard())
            {
                return;
            }
        }
    }

    private void BeginTurn(Caster caster)
    {
        m_handler.TriggerEvent(BattleEventType.BE_OnBeginTurn, caster, null);
        if (caster.m_dead)
        {
            return;
        }
        caster.GainActionBy(caster, caster.CalcActionRecovery());
        caster.PassStatusTurn();

        // the creature attack stage
        m_handler.TriggerEvent(BattleEventType.BE_PreCreatureAttack, caster, null);
        foreach (Card card in new List<Card>(caster.m_ground.m_cards))
        {
            Creature creature = card as Creature;
            if (creature != null && !caster.m_dead && GetTarget(caster) != null && !GetTarget(caster).m_dead)
            {
                creature.CreatureAttack();
            }
        }
        m_handler.TriggerEvent(BattleEventType.BE_PostCreatureAttack, caster, null);

        if (!caster.m_dead)
        {
            caster.FillHand();
        }
        m_handler.TriggerEvent(BattleEventType.BE_PostBeginTurn, caster, null);
    }

    /// <summary>
    /// The current caster uses the card at that index of its hand; its turn ends when it can use no
    /// more.
    /// </summary>
    public Response UseCard(int handIndex)
    {
        Caster caster = m_currentCaster;
        if (m_ended || caster == null || handIndex < 0 || handIndex >= caster.m_hand.m_cards.Count)
        {
            return Response.R_UNAVAILABLE;
        }
        Card card = new List<Card>(caster.m_hand.m_cards)[handIndex];
        Response response = card.Use();
        if (!m_ended && (caster.m_dead || !caster.CanUseCard()))
        {
            NextTurn();
        }
        return response;
    }

    public void OnCasterDead(Caster caster)
    {
        CheckEnd();
    }

    /// <summary>
    /// The battle ends when at most one team has living casters.
    /// </summary>
    private void CheckEnd()
    {
        if (m_ended || !m_started)
        {
            return;
        }
        Team alive = null;
        int aliveCount = 0;
        foreach (Team team in m_handler.m_battle.m_teams)
        {
            if (team.IsAlive())
            {
                alive = team;
                ++aliveCount;
            }
        }
        if (aliveCount <= 1)
        {
            m_ended = true;
            m_winner = alive;
            m_handler.TriggerEvent(BattleEventType.BE_EndBattle, alive, null);
            // every card leaves the battle
            List<Card> cards = null;
            m_handler.m_battle.GetDescendantOfType<Card>(ref cards);
            foreach (Card card in cards)
            {
                card.Terminate();
            }
        }
    }

    public void ShowCards(Caster caster, List<Card> cards)
    {
        if (m_onShowCards != null)
        {
            m_onShowCards(caster, cards);
        }
    }
}
