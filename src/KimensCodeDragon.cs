/// <summary>
/// KimensCodeDragon is a ritual that gains 50 progress on each PostPlay of a race-16 card, with the
/// event registered against its caster. On trigger it stays in place and attaches
/// KimensCodeDragonEffect to its caster. The effect puts an MT_Card_CalcCost percentage modifier on
/// the caster, filtered to race-16 cards and starting at -100%. Each race-16 card the caster then
/// casts weakens it by 20 points, and at 0 the ritual destroys itself. The ritual counts seal flags
/// on itself and asks the effect to refresh its targets when the first seal arrives or the last one
/// leaves.
/// </summary>
public class KimensCodeDragonEffect : Effect
{
    private const int DRAGON_RACE_ID = 16;

    Modifier_AddPercentageLimit m_modifier;
    /// <summary>
    /// Percentage points of the reduction; the modifier uses m_value * -0.01, so 100 becomes -1.0.
    /// </summary>
    int m_value = 100;

    public KimensCodeDragonEffect(BattleObject source, BattleObject parent) : base(source, parent)
    {

    }

    protected override void EffectOnImpl(BattleObject attachedTarget)
    {
        if(attachedTarget is Caster)
        {
            m_modifier = new Modifier_AddPercentageLimit(ModifierType.MT_Card_CalcCost, this, m_value * -0.01f);
            m_modifier.SetTarget(attachedTarget);
            m_modifier.m_checkDelegate = CheckDragon;
        }
        else
        {
            // Only casters can hold this effect; any other target makes it dispose itself.
            Dispose();
        }
    }

    protected override void EffectOffImpl(BattleObject attachedTarget)
    {
        m_modifier.DetachFromTarget(attachedTarget);
        m_modifier = null;
    }

    private bool CheckDragon(BattleObject bo, ModifierType type)
    {
        Card card = bo as Card;

        if(card != null && card.GetProperty().m_raceID == DRAGON_RACE_ID)
        {
            return true;
        }

        return false;
    }

    public int UseOne()
    {
        if(m_modifier != null)
        {
            // Example: five uses take 100 to 80, 60, 40, 20 and 0, and returning 0 tells CheckCast
            // to destroy the ritual. It also returns 0 when no modifier is attached.
            m_value -= 20;
            m_modifier.Percentage = m_value * -0.01f;
            m_modifier.InvalidateTargetsStatus();
            return m_value;
        }

        return 0;
    }

    public void InvalidateTargetsStatus()
    {
        if(m_modifier != null)
        {
            m_modifier.InvalidateTargetsStatus();
        }
    }

    public override object[] GetInsteadUnits()
    {
        return new object[] {m_value};
    }
}

public class KimensCodeDragon : Ritual
{
    private const int DRAGON_RACE_ID = 16;

    KimensCodeDragonEffect m_effect = null;
    int m_sealCount = 0;
    /// <summary>
    /// A negative value means not yet computed; the rate is cached on first use and never
    /// refreshed.
    /// </summary>
    float m_dragonRate = -1;

    public KimensCodeDragon()
    {
        _SetAbility(CardAbility.CA_Immortal);
    }

    void CalculateDragonRate()
    {
        Caster caster = GetCaster();
        // The count starts at 1, so a library of 10 cards holding 2 of race 16 gives (1 + 2) / 10
        // = 0.3, an estimated gain of 150.
        float dragonCount = 1f;
        int totalCount = caster.m_library.m_cards.Count;
        foreach(Card card in caster.m_library.m_cards)
        {
            if(card.GetProperty().m_raceID == DRAGON_RACE_ID)
            {
                ++dragonCount;
            }
        }

        m_dragonRate = totalCount == 0 ? 0 : dragonCount/totalCount;
    }

    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        if(m_dragonRate < 0)
        {
            CalculateDragonRate();
        }

        gainValue += m_dragonRate * 500;

        return 0;
    }

    public override float GetCastTriggerOpportunity()
    {
        Caster caster = GetCaster();
        AI_Parameter aiP = AI_Parameter.GetInstance();
        AICasterWatcher watcher = caster.m_aiWatcher;

        if (m_dragonRate < 0)
        {
            CalculateDragonRate();
        }

        float sp = m_dragonRate * 50 * watcher.m_castTimesPR;
        // The 0.01 floor stops a zero rate from dividing by zero and gives a very large round
        // estimate instead.
        float expectRound = GetProperty().m_goal / Utils.Max(sp, 0.01f);
        return aiP.GetRitualRoundOpportunity(watcher.m_currentTerminalRound, expectRound);
    }

    /// <summary>
    /// Left empty so the triggered ritual is not moved to the pile; it stays and holds the effect.
    /// </summary>
    protected override void ToPlaceAfterTriggered()
    {
    }

    protected override void RegisterCondition()
    {
        EventHandler onCardPlay = new EventHandler(CheckPlay);
        GetHandler().RegisterEvent(BattleEventType.BE_PostPlay, this, onCardPlay, GetCaster());
    }

    protected override void UnregisterCondition()
    {
        GetHandler().UnregisterEvent(BattleEventType.BE_PostPlay, this);
    }

    protected override void OnChangeCaster()
    {
        base.OnChangeCaster();

        // After triggering, the condition is already unregistered, so only the effect moves to the
        // new caster. Before triggering, the play handler is registered again for the new caster.
        if(m_effect != null)
        {
            m_effect.SetTarget(GetCaster());
        }
        else
        {
            UnregisterCondition();
            RegisterCondition();
        }
    }

    Response CheckPlay(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        BattleEventDesc_CardUsing desc = eventDesc as BattleEventDesc_CardUsing;
        Card card = desc != null ? desc.m_usedCard : null;

        if(card != null && card.GetProperty().m_raceID == DRAGON_RACE_ID)
        {
            ModProgress(50, this);
        }

        return Response.R_OK;
    }

    protected override void TriggerImpl()
    {
        base.TriggerImpl();

        m_effect = new KimensCodeDragonEffect(this, this);
        m_effect.SetTarget(GetCaster());

        EventHandler onCast = new EventHandler(CheckCast);
        // Registered without a caster argument, so CheckCast filters on the invoker itself.
        GetHandler().RegisterEvent(BattleEventType.BE_PostCast, this, onCast);
    }

    Response CheckCast(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        Caster caster = invoker as Caster;
        if(m_effect != null && caster != null && caster == GetCaster())
        {
            BattleEventDesc_CardUsing desc = eventDesc as BattleEventDesc_CardUsing;
            Card card = desc != null ? desc.m_usedCard : null;

            if(card != null && card.GetProperty().m_raceID == DRAGON_RACE_ID)
            {
                int result = m_effect.UseOne();
                if(result == 0)
                {
                    DestroyDirectly(this);
                }
            }
        }

        return Response.R_OK;
    }

    protected override void OnDeactivated()
    {
        base.OnDeactivated();

        if(m_effect != null)
        {
            m_effect.Dispose();
            m_effect = null;

            GetHandler().UnregisterEvent(BattleEventType.BE_PostCast, this);
        }

    }

    protected override void OnAttachToThis(BattleObject attachedObject)
    {
        base.OnAttachToThis(attachedObject);

        Modifier_Flag modifier = attachedObject as Modifier_Flag;
        // Only flag modifiers that set MT_Card_IsAvailable to false count as seals.
        if(modifier != null && ((modifier.m_modifierTypeMask & ModifierType.MT_Card_IsAvailable) != 0) && !modifier.Flag)
        {
            ++m_sealCount;
            if(m_effect != null && m_sealCount == 1)
            {
                m_effect.InvalidateTargetsStatus();
            }
        }
    }


    protected override void OnDetachFromThis(BattleObject detachedObject)
    {
        base.OnDetachFromThis(detachedObject);

        Modifier_Flag modifier = detachedObject as Modifier_Flag;
        if(modifier != null && ((modifier.m_modifierTypeMask & ModifierType.MT_Card_IsAvailable) != 0) && !modifier.Flag)
        {
            if(--m_sealCount == 0 && m_effect != null)
            {
                m_effect.InvalidateTargetsStatus();
            }
        }
    }
}
