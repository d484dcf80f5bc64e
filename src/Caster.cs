using System.Collections.Generic;

/// <summary>
/// A player or NPC on the battleground: life, mana and action, the places of its cards, its
/// statuses. Every use costs action; action comes back at the start of its turn (halved while
/// frozen). It dies at zero life or when it must draw from an empty library.
/// </summary>
public class Caster : BattleObject
{
    public const int HAND_SIZE = 5;
    public const float ACTION_COST = 100f;

    public string m_name = "";
    public Team m_team;
    public bool m_dead = false;
    // Played by the AI; the player's caster is, too, while auto combat is on.
    public bool m_autoCombat = false;

    public float m_life;
    public float m_initLife;
    public float m_mana;
    public float m_action;
    public float m_maxAction;
    public float m_actionRecovery;

    public Place m_library;
    public Place m_hand;
    public Place m_ground;
    public Place m_pile;
    public Nether m_nether;
    // Cards made during the battle wait here before they are placed.
    public Place m_parallel;

    public AICasterWatcher m_aiWatcher;

    private Dictionary<CasterStatus, int> m_statuses = new Dictionary<CasterStatus, int>();

    public Caster(string name, float life, float mana, float action)
    {
        m_name = name;
        m_life = life;
        m_initLife = life;
        m_mana = mana;
        m_action = action;
        m_maxAction = action;
        m_actionRecovery = action;

        m_library = new Place(this, BattlePlace.BP_Library);
        m_hand = new Place(this, BattlePlace.BP_Hand);
        m_ground = new Place(this, BattlePlace.BP_Ground);
        m_pile = new Place(this, BattlePlace.BP_Pile);
        m_nether = new Nether(this);
        m_parallel = new Place(this, BattlePlace.BP_Parallel);

        m_aiWatcher = new AICasterWatcher(this);
    }

    public void _SetTeam(Team team)
    {
        m_team = team;
        m_parent = team;
    }

    public override Caster GetCaster()
    {
        return this;
    }

    public override IEnumerable<BattleObject> GetChildren()
    {
        yield return m_library;
        yield return m_hand;
        yield return m_ground;
        yield return m_pile;
        yield return m_nether;
        yield return m_parallel;
    }

    public Place GetPlace(BattlePlace placeID)
    {
        switch (placeID)
        {
            case BattlePlace.BP_Library: return m_library;
            case BattlePlace.BP_Hand: return m_hand;
            case BattlePlace.BP_Ground:
            case BattlePlace.BP_Field: return m_ground;
            case BattlePlace.BP_Pile: return m_pile;
            case BattlePlace.BP_Nether: return m_nether;
            case BattlePlace.BP_Parallel: return m_parallel;
        }
        return null;
    }

    /// <summary>
    /// Brings a new card into the battle, owned by this caster, at the end of the given place.
    /// </summary>
    public void AddNewCard(Card card, Place place)
    {
        card.m_owner = this;
        card._Enter(place);
        card._Born();
    }

    // ---- life

    /// <summary>
    /// The life pipeline: Pre (listeners may rewrite or stop the change), damage-taken modifiers,
    /// Absorb permanents taking half of the damage, the change itself capped at the initial life,
    /// On and Post, then death at zero.
    /// </summary>
    public override Response ModLifeBy(BattleObject modder, float amount, NumericType type)
    {
        if (m_dead)
        {
            return Response.R_UNAVAILABLE;
        }
        BattleHandler handler = GetHandler();
        BattleEventDesc_LifeChange desc = new BattleEventDesc_LifeChange(m_life, amount, modder, type);
        Response response = handler.TriggerEvent(BattleEventType.BE_PreLifeChange, this, desc);
        if (!Macro.IsResponseOK(response))
        {
            return response;
        }

        amount = desc.m_currAmount;
        if (amount < 0 && Macro.IsNumericType(type, NumericType.NT_Damage))
        {
            amount = Utils.Min(CalcModified(ModifierType.MT_Caster_DamageTaken, amount), 0f);
            Card absorber = FindAbility(CardAbility.CA_Absorb, null);
            if (absorber != null && amount < 0)
            {
                float half = amount * 0.5f;
                absorber.ModLifeBy(modder, half, type);
                amount -= half;
            }
        }

        float newLife = m_life + amount;
        if (amount > 0)
        {
            newLife = Utils.Min(newLife, Utils.Max(m_initLife, m_life));
        }
        newLife = Utils.Max(newLife, 0f);
        desc.m_currAmount = newLife - m_life;
        m_life = newLife;

        handler.TriggerEvent(BattleEventType.BE_OnLifeChange, this, desc);
        handler.TriggerEvent(BattleEventType.BE_PostLifeChange, this, desc);
        InvalidateUIStatus();

        if (m_life <= 0)
        {
            Die(modder);
        }
        return response;
    }

    public Response LoseLifeBy(BattleObject source, float amount)
    {
        return ModLifeBy(source, -amount, NumericType.NT_Lose);
    }

    public Response GainLifeBy(BattleObject source, float amount)
    {
        return ModLifeBy(source, amount, NumericType.NT_Gain);
    }

    /// <summary>
    /// The first available permanent on the ground with that ability, skipping one card.
    /// </summary>
    public Card FindAbility(CardAbility ability, Card except)
    {
        foreach (Card card in m_ground.m_cards)
        {
            if (card != except && card.GetActivated() && (card.CalcAbility() & ability) != 0)
            {
                return card;
            }
        }
        return null;
    }

    public void Die(BattleObject source)
    {
        if (m_dead)
        {
            return;
        }
        BattleHandler handler = GetHandler();
        BattleEventDesc_Destroy desc = new BattleEventDesc_Destroy(source);
        handler.TriggerEvent(BattleEventType.BE_PreDead, this, desc);
        m_dead = true;
        handler.TriggerEvent(BattleEventType.BE_PostDead, this, desc);
        handler.m_battleController.OnCasterDead(this);
        InvalidateUIStatus();
    }

    // ---- mana and action

    public void GainManaBy(BattleObject source, float amount)
    {
        ModMana(source, amount);
    }

    public void LoseManaBy(BattleObject source, float amount)
    {
        ModMana(source, -amount);
    }

    private void ModMana(BattleObject source, float amount)
    {
        float newMana = Utils.Max(m_mana + amount, 0f);
        // Nothing changed, nothing to tell.
        if (newMana == m_mana)
        {
            return;
        }
        BattleEventDesc_ManaChange desc = new BattleEventDesc_ManaChange(m_mana, newMana - m_mana, source);
        m_mana = newMana;
        GetHandler().TriggerEvent(BattleEventType.BE_OnManaChange, this, desc);
        InvalidateUIStatus();
    }

    public void GainActionBy(BattleObject source, float amount)
    {
        ModAction(source, amount);
    }

    public void LoseActionBy(BattleObject source, float amount)
    {
        ModAction(source, -amount);
    }

    private void ModAction(BattleObject source, float amount)
    {
        float newAction = Utils.Max(m_action + amount, 0f);
        // Nothing changed, nothing to tell.
        if (newAction == m_action)
        {
            return;
        }
        BattleEventDesc_ActionChange desc = new BattleEventDesc_ActionChange(m_action, newAction - m_action, source);
        m_action = newAction;
        GetHandler().TriggerEvent(BattleEventType.BE_OnActionChange, this, desc);
        InvalidateUIStatus();
    }

    /// <summary>
    /// Action a use costs: 100 with the action-cost modifiers.
    /// </summary>
    public float CalcActionCost()
    {
        return Utils.Max(CalcModified(ModifierType.MT_Caster_ActionCost, ACTION_COST), 0f);
    }

    /// <summary>
    /// Action recovered at the start of the turn: the character's recovery with the action-gain
    /// modifiers, halved while frozen, never above the maximum action.
    /// </summary>
    public float CalcActionRecovery()
    {
        float gain = CalcModified(ModifierType.MT_Caster_ActionGain, m_actionRecovery);
        // Acceleration's own hooks are empty: each active one held gives 100 more here.
        foreach (AccelerationEffect acceleration in GetAttachments<AccelerationEffect>())
        {
            if (acceleration.IsActive())
            {
                gain += 100f;
            }
        }
        if (CheckHasStatus(CasterStatus.CS_FREEZE))
        {
            gain *= 0.5f;
        }
        return Utils.Max(Utils.Min(gain, m_maxAction - m_action), 0f);
    }

    public bool CanUseCard()
    {
        return !m_dead && m_action >= CalcActionCost() && m_hand.m_cards.Count > 0;
    }

    // ---- statuses

    public void AddStatus(BattleObject source, CasterStatus status, int turns)
    {
        int remain;
        m_statuses.TryGetValue(status, out remain);
        m_statuses[status] = Utils.Max(remain, turns);
        GetHandler().TriggerEvent(BattleEventType.BE_Caster_AfterStatusChange, this, new BattleEventDesc_Status(status, m_statuses[status], source));
        InvalidateUIStatus();
    }

    public void UnmodStatus(BattleObject source, CasterStatus status)
    {
        if (m_statuses.Remove(status))
        {
            GetHandler().TriggerEvent(BattleEventType.BE_Caster_AfterStatusChange, this, new BattleEventDesc_Status(status, 0, source));
            InvalidateUIStatus();
        }
    }

    public bool CheckHasStatus(CasterStatus status)
    {
        return m_statuses.ContainsKey(status);
    }

    public int GetCasterStatusRemainTurns(CasterStatus status)
    {
        int remain;
        return m_statuses.TryGetValue(status, out remain) ? remain : 0;
    }

    /// <summary>
    /// One of this caster's turns passed: statuses count down.
    /// </summary>
    public void PassStatusTurn()
    {
        foreach (CasterStatus status in new List<CasterStatus>(m_statuses.Keys))
        {
            if (--m_statuses[status] <= 0)
            {
                UnmodStatus(null, status);
            }
            else
            {
                GetHandler().TriggerEvent(BattleEventType.BE_Caster_AfterStatusChange, this, new BattleEventDesc_Status(status, m_statuses[status], null));
            }
        }
    }

    // ---- targeting and cards

    /// <summary>
    /// Targets this caster: what actually receives it. A creature's attack is taken by the first
    /// Block permanent on this caster's ground unless the attacker is Unblockable.
    /// </summary>
    public BattleObject TargetCaster(BattleObject source, TargetType type)
    {
        Card card = source as Card;
        if (type == TargetType.TT_Attack && card != null && card.GetProperty().m_type == CardType.CT_Creature
            && (card.CalcAbility() & CardAbility.CA_Unblockable) == 0)
        {
            Card blocker = FindAbility(CardAbility.CA_Block, card);
            if (blocker != null)
            {
                return blocker;
            }
        }
        return this;
    }

    /// <summary>
    /// Draws the head of the library into the hand. Drawing from an empty library loses the battle.
    /// </summary>
    public Response DrawCard(out Card drawn)
    {
        drawn = null;
        if (m_dead)
        {
            return Response.R_UNAVAILABLE;
        }
        if (m_library.m_cards.Count == 0)
        {
            Die(this);
            return Response.R_FAILED;
        }
        drawn = m_library.m_cards.First.Value;
        return drawn.PlaceTo(m_hand, this);
    }

    public void FillHand()
    {
        while (!m_dead && m_hand.m_cards.Count < HAND_SIZE)
        {
            Card drawn;
            if (!Macro.IsResponseOK(DrawCard(out drawn)))
            {
                break;
            }
        }
    }

    /// <summary>
    /// The first count cards of a place (fewer if it holds fewer); null for an unknown place.
    /// </summary>
    public List<Card> SelectMultipleHeadCards(int count, BattlePlace placeID)
    {
        Place place = GetPlace(placeID);
        if (place == null)
        {
            return null;
        }
        List<Card> result = new List<Card>();
        foreach (Card card in place.m_cards)
        {
            if (result.Count >= count)
            {
                break;
            }
            result.Add(card);
        }
        return result;
    }

    /// <summary>
    /// Shows the cards to the players.
    /// </summary>
    public void ViewCards(List<Card> cards)
    {
        GetHandler().m_battleController.ShowCards(this, cards);
    }
}
