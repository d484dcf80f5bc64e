using System.Collections.Generic;

/// <summary>
/// A card in battle. Using it from the hand costs action; with enough mana it is cast (the extra
/// cost is checked and paid, a Pre event may stop it, CastImpl runs, then the card is placed: a
/// permanent onto the ground, where it becomes active), otherwise it is cycled (a Pre event may
/// stop it, CycleImpl returns its value in mana, then the pile). A failed use goes to the pile.
/// </summary>
public abstract class Card : BattleObject
{
    protected PropertyField m_property;
    private CardAbility m_ability = CardAbility.CA_None;
    protected float m_life = 0;
    protected bool m_activated = false;
    public bool m_summoned = false;
    // The caster whose deck the card came from; its pile and library take the card back.
    public Caster m_owner;
    private bool m_terminated = false;
    // The passives working while the card is on the ground, by ability.
    private Dictionary<CardAbility, CardPassive> m_passives = new Dictionary<CardAbility, CardPassive>();

    public Card()
    {
    }

    public virtual void Initialize(PropertyField field)
    {
        m_property = field;
        m_ability |= field.m_ability;
        m_life = field.m_life;
    }

    public PropertyField GetProperty()
    {
        return m_property;
    }

    protected void _SetAbility(CardAbility ability)
    {
        m_ability = ability;
    }

    public Place GetPlace()
    {
        return m_parent as Place;
    }

    public override Caster GetCaster()
    {
        Place place = GetPlace();
        return (place != null) ? place.GetCaster() : m_owner;
    }

    public bool GetActivated()
    {
        return m_activated;
    }

    public bool IsSummoned()
    {
        return m_summoned;
    }

    // ---- targets

    /// <summary>
    /// The caster this card is aimed at: its caster's current target.
    /// </summary>
    public Caster GetTarget()
    {
        Caster caster = GetCaster();
        BattleHandler handler = GetHandler();
        if (caster == null || handler == null)
        {
            return null;
        }
        return handler.m_battleController.GetTarget(caster);
    }

    public BattleObject GetTarget(TargetType type)
    {
        Caster target = GetTarget();
        return (target != null) ? target.TargetCaster(this, type) : null;
    }

    // ---- values

    public bool IsAvailable()
    {
        return CalcFlag(ModifierType.MT_Card_IsAvailable, true);
    }

    public bool IsCastable()
    {
        return CalcFlag(ModifierType.MT_Card_IsCastable, true);
    }

    public bool IsCyclable()
    {
        return CalcFlag(ModifierType.MT_Card_IsCyclable, m_property.m_cyclable);
    }

    /// <summary>
    /// Abilities with the joined ones; a sealed card has none.
    /// </summary>
    public CardAbility CalcAbility()
    {
        if (!IsAvailable())
        {
            return CardAbility.CA_None;
        }
        return (CardAbility)CalcModifiedInt(ModifierType.MT_Card_CalcAbility, (int)m_ability);
    }

    public CardElement CalcElement()
    {
        return (CardElement)CalcModifiedInt(ModifierType.MT_Card_CalcElement, (int)m_property.m_element);
    }

    public virtual float GetAttack()
    {
        return m_property.m_attack;
    }

    /// <summary>
    /// Attack with its modifiers; a sealed card has none.
    /// </summary>
    public float CalcAttack()
    {
        if (!IsAvailable())
        {
            return 0;
        }
        return Utils.Max(CalcModified(ModifierType.MT_Card_CalcAttack, GetAttack()), 0f);
    }

    public float CalcValue()
    {
        return Utils.Max(CalcModified(ModifierType.MT_Card_CalcValue, m_property.m_value), 0f);
    }

    /// <summary>
    /// The mana a cast costs.
    /// </summary>
    public float CalcCost()
    {
        return Utils.Max(CalcModified(ModifierType.MT_Card_CalcCost, m_property.m_cost), 0f);
    }

    public float CalcMaxLife()
    {
        return CalcModified(ModifierType.MT_Card_CalcMaxLife, m_property.m_life);
    }

    public float GetCurrentLife()
    {
        return m_life;
    }

    // ---- using

    /// <summary>
    /// Can the card be cast now: castable, enough mana, and its extra cost can be paid.
    /// </summary>
    public bool CanCast()
    {
        Caster caster = GetCaster();
        return IsCastable() && caster.m_mana >= CalcCost()
            && Macro.IsResponseOK(AdditionalCostForCasting(true));
    }

    /// <summary>
    /// Uses the card from its caster's hand: cast when it can be, else cycle; a card that can be
    /// neither goes to the nether. The caster then fills the hand again.
    /// </summary>
    public Response Use()
    {
        Caster caster = GetCaster();
        if (caster == null || GetPlace() != caster.m_hand || !caster.CanUseCard())
        {
            return Response.R_UNAVAILABLE;
        }

        Response response;
        if (CanCast())
        {
            response = Cast();
        }
        else if (IsCyclable())
        {
            response = Cycle();
        }
        else
        {
            caster.LoseActionBy(this, caster.CalcActionCost());
            response = Response.R_FAILED;
            ToNetherDirectly(caster);
        }

        BattleHandler handler = GetHandler();
        if (!caster.m_dead)
        {
            caster.FillHand();
        }
        handler.TriggerEvent(BattleEventType.BE_EndProcess, caster, new BattleEventDesc_CardUsing(this, response == Response.R_OK));
        return response;
    }

    public Response Cast()
    {
        Caster caster = GetCaster();
        BattleHandler handler = GetHandler();

        caster.LoseManaBy(this, CalcCost());
        caster.LoseActionBy(this, caster.CalcActionCost());
        AdditionalCostForCasting(false);

        BattleEventDesc_CardUsing desc = new BattleEventDesc_CardUsing(this, true);
        Response response = handler.TriggerEvent(BattleEventType.BE_PreCast, caster, desc);
        desc.m_response = response;
        if (Macro.IsResponseOK(response))
        {
            CastImpl();
            handler.TriggerEvent(BattleEventType.BE_AfterCast, caster, desc);
        }
        handler.TriggerEvent(BattleEventType.BE_PostCast, caster, desc);
        handler.TriggerEvent(BattleEventType.BE_PostPlay, caster, desc);

        ToPlaceAfterCast(response);
        return response;
    }

    public Response Cycle()
    {
        Caster caster = GetCaster();
        BattleHandler handler = GetHandler();

        caster.LoseActionBy(this, caster.CalcActionCost());

        BattleEventDesc_CardUsing desc = new BattleEventDesc_CardUsing(this, false);
        Response response = handler.TriggerEvent(BattleEventType.BE_PreCycle, caster, desc);
        desc.m_response = response;
        if (Macro.IsResponseOK(response))
        {
            CycleImpl();
            handler.TriggerEvent(BattleEventType.BE_PostCycle, caster, desc);
        }
        handler.TriggerEvent(BattleEventType.BE_PostPlay, caster, desc);

        if (GetPlace() == caster.m_hand)
        {
            if (Macro.IsResponseOK(response) && (CalcAbility() & CardAbility.CA_Eternal) != 0)
            {
                PlaceLibraryRandomly();
            }
            else
            {
                PlacePile();
            }
        }
        return response;
    }

    protected virtual Response AdditionalCostForCasting(bool check)
    {
        return Response.R_OK;
    }

    protected virtual void CastImpl()
    {
    }

    /// <summary>
    /// A cycle returns the card's value in mana.
    /// </summary>
    protected virtual void CycleImpl()
    {
        GetCaster().GainManaBy(this, CalcValue());
    }

    /// <summary>
    /// A successful cast puts the card onto its caster's ground; a failed one into the pile.
    /// </summary>
    protected virtual Response ToPlaceAfterCast(Response response)
    {
        if (Macro.IsResponseOK(response))
        {
            return PlaceTo(GetCaster().m_ground);
        }
        return PlacePile();
    }

    protected virtual void OnActivated()
    {
    }

    protected virtual void OnDeactivated()
    {
    }

    // ---- attacking and life

    /// <summary>
    /// The standard attack on the attack targets; a Pre event may cancel it.
    /// </summary>
    public Response Attack()
    {
        if (!m_property.m_attackable || !IsAvailable())
        {
            return Response.R_UNAVAILABLE;
        }
        BattleHandler handler = GetHandler();
        BattleEventDesc_Attack desc = new BattleEventDesc_Attack(GetAttackTarget());
        Response response = handler.TriggerEvent(BattleEventType.BE_Card_PreAttack, this, desc);
        if (!Macro.IsResponseOK(response))
        {
            return response;
        }
        AttackImpl(desc.m_targets);
        handler.TriggerEvent(BattleEventType.BE_Card_PostAttack, this, desc);
        return response;
    }

    public virtual List<BattleObject> GetAttackTarget()
    {
        List<BattleObject> targets = new List<BattleObject>();
        BattleObject target = GetTarget(TargetType.TT_Attack);
        if (target != null)
        {
            targets.Add(target);
        }
        return targets;
    }

    protected virtual void AttackImpl(List<BattleObject> targets)
    {
        float attack = CalcAttack();
        foreach (BattleObject target in targets)
        {
            target.ModLifeBy(this, -attack, NumericType.NT_Damage | NumericType.NT_Attack);
        }
    }

    /// <summary>
    /// The life pipeline of a permanent on the ground; it dies into its owner's pile at zero.
    /// </summary>
    public override Response ModLifeBy(BattleObject modder, float amount, NumericType type)
    {
        Place place = GetPlace();
        if (place == null || place.m_placeID != BattlePlace.BP_Ground)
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

        float newLife = m_life + desc.m_currAmount;
        if (desc.m_currAmount > 0)
        {
            newLife = Utils.Min(newLife, Utils.Max(CalcMaxLife(), m_life));
        }
        newLife = Utils.Max(newLife, 0f);
        desc.m_currAmount = newLife - m_life;
        m_life = newLife;

        handler.TriggerEvent(BattleEventType.BE_OnLifeChange, this, desc);
        handler.TriggerEvent(BattleEventType.BE_Card_OnModLife, this, desc);
        handler.TriggerEvent(BattleEventType.BE_PostLifeChange, this, desc);
        InvalidateUIStatus();

        if (m_life <= 0 && GetPlace() == place)
        {
            PlacePile();
        }
        return response;
    }

    /// <summary>
    /// Changes each target's life by amount (negative is a loss) with this card as the source;
    /// cost adds up the life actually changed.
    /// </summary>
    public void ModTargetsLife(List<BattleObject> targets, float amount, NumericType type, ref float cost)
    {
        foreach (BattleObject target in targets)
        {
            float before = GetLifeOf(target);
            target.ModLifeBy(this, amount, type);
            cost += System.Math.Abs(GetLifeOf(target) - before);
        }
    }

    public void ModTargetsLife(List<BattleObject> targets, float amount, NumericType type)
    {
        float cost = 0;
        ModTargetsLife(targets, amount, type, ref cost);
    }

    private static float GetLifeOf(BattleObject target)
    {
        if (target is Caster)
        {
            return ((Caster)target).m_life;
        }
        if (target is Card)
        {
            return ((Card)target).m_life;
        }
        return 0;
    }

    public void HealLifeTo(BattleObject target, float amount)
    {
        target.ModLifeBy(this, amount, NumericType.NT_Gain);
    }

    /// <summary>
    /// Raises current life along with a max-life increase.
    /// </summary>
    public void SynchronizeLife(float delta)
    {
        m_life = Utils.Max(m_life + delta, 0f);
        InvalidateUIStatus();
    }

    // ---- places

    public Response PlacePile()
    {
        return PlaceTo(GetOwner().m_pile);
    }

    public Response PlaceLibrary()
    {
        return PlaceTo(GetOwner().m_library);
    }

    public Response PlaceLibraryRandomly()
    {
        Place library = GetOwner().m_library;
        int index = GetHandler().m_battleController.GetRNG().Next(library.m_cards.Count + 1);
        return MoveTo(library, index, null);
    }

    public Response PlaceNether()
    {
        return PlaceTo(GetOwner().m_nether);
    }

    public Place GetOwnerPile()
    {
        return GetOwner().m_pile;
    }

    private Caster GetOwner()
    {
        return (m_owner != null) ? m_owner : GetCaster();
    }

    /// <summary>
    /// Destroys a permanent into its owner's pile; Resilience refuses.
    /// </summary>
    public Response DestroyDirectly(BattleObject source)
    {
        Place place = GetPlace();
        if (place == null || place.m_placeID != BattlePlace.BP_Ground)
        {
            return Response.R_UNAVAILABLE;
        }
        if ((CalcAbility() & CardAbility.CA_Resilience) != 0)
        {
            return Response.R_FAILED;
        }
        return MoveTo(GetOwnerPile(), -1, source);
    }

    /// <summary>
    /// Sacrifices a permanent (an extra cost): it goes to the pile, whatever its abilities.
    /// </summary>
    public Response Sacrifice(BattleObject source)
    {
        Place place = GetPlace();
        if (place == null || place.m_placeID != BattlePlace.BP_Ground)
        {
            return Response.R_CantBeSacrificed;
        }
        return MoveTo(GetOwnerPile(), -1, source);
    }

    public Response ToNetherDirectly(BattleObject source)
    {
        return MoveTo(GetOwner().m_nether, -1, source);
    }

    public Response PlaceTo(Place place)
    {
        return MoveTo(place, -1, null);
    }

    public Response PlaceTo(Place place, BattleObject source)
    {
        return MoveTo(place, -1, source);
    }

    /// <summary>
    /// Moves the card to a place (index -1 is the end). Leaving the ground deactivates it, and a
    /// summoned card then leaves the game; entering the ground activates it with full life. A move
    /// to another caster's place changes the card's caster.
    /// </summary>
    private Response MoveTo(Place place, int index, BattleObject source)
    {
        Place orig = GetPlace();
        if (place == null || orig == null || orig == place || m_terminated)
        {
            return Response.R_UNAVAILABLE;
        }
        BattleHandler handler = GetHandler();
        BattleEventDesc_PlaceChange desc = new BattleEventDesc_PlaceChange(orig, place, source);
        Response response = handler.TriggerEvent(BattleEventType.BE_PreChangePlace, this, desc);
        if (!Macro.IsResponseOK(response))
        {
            return response;
        }

        bool leavesGround = orig.m_placeID == BattlePlace.BP_Ground && place.m_placeID != BattlePlace.BP_Ground;
        if (leavesGround && m_activated)
        {
            m_activated = false;
            OnDeactivated();
        }
        bool leavesGame = leavesGround && m_summoned;
        if (leavesGame)
        {
            place = GetOwner().m_parallel;
            desc.m_finalPlace = place;
        }

        Caster origCaster = GetCaster();
        _Leave();
        _Enter(place, index);
        if (place.m_placeID == BattlePlace.BP_Ground && orig.m_placeID != BattlePlace.BP_Ground)
        {
            m_life = CalcMaxLife();
        }
        if (GetCaster() != origCaster)
        {
            OnChangeCaster();
        }
        if (place.m_placeID == BattlePlace.BP_Ground && !m_activated)
        {
            m_activated = true;
            OnActivated();
        }

        handler.TriggerEvent(BattleEventType.BE_AfterChangePlace, this, desc);
        InvalidateUIStatus();

        if (leavesGame)
        {
            _Leave();
            Terminate();
        }
        return response;
    }

    public void _Enter(Place place, int index = -1)
    {
        m_parent = place;
        if (index < 0 || index >= place.m_cards.Count)
        {
            place.m_cards.AddLast(this);
            return;
        }
        LinkedListNode<Card> node = place.m_cards.First;
        for (int i = 0; i < index; ++i)
        {
            node = node.Next;
        }
        place.m_cards.AddBefore(node, this);
    }

    private void _Leave()
    {
        Place place = GetPlace();
        if (place != null)
        {
            place.m_cards.Remove(this);
        }
        // A card out of the tree still belongs to its owner's side.
        m_parent = null;
        m_handler = (place != null) ? place.GetHandler() : m_handler;
    }

    /// <summary>
    /// The card leaves the battle for good.
    /// </summary>
    public void Terminate()
    {
        if (m_terminated)
        {
            return;
        }
        m_terminated = true;
        OnTerminate();
    }

    /// <summary>
    /// Also starts or stops the passives, whose working state the UI shows.
    /// </summary>
    public override void InvalidateUIStatus()
    {
        CardPassive.Update(this, m_activated ? CalcAbility() : CardAbility.CA_None, m_passives);
        base.InvalidateUIStatus();
    }

    // ---- AI hooks

    /// <summary>
    /// AI scoring of a cast. The watcher fills in the base costs and gain; a card adjusts them and
    /// returns a priority (0 is normal).
    /// </summary>
    public virtual int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        return (int)Response.R_OK;
    }

    public virtual int OnCycleCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        return (int)Response.R_OK;
    }

    /// <summary>
    /// AI: the attack, life and value this card will add, and how many times it attacks.
    /// </summary>
    public virtual void OnGainValueCalculate(ref float gainAttack, ref float gainLife, ref float gainValue, ref float gainTimes, ref int lifeCycle)
    {
    }

    /// <summary>
    /// AI: the chance that a trap or ritual fires.
    /// </summary>
    public virtual float GetCastTriggerOpportunity()
    {
        return 1f;
    }
}
