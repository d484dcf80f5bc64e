/// <summary>
/// PrayToTheSeaGod is a ritual whose progress follows mana gains: the target's positive mana
/// changes subtract from it and the caster's add to it. On trigger it applies one PoseidonEffect
/// for three turns to every living caster from Macro.TraverseCaster. The effect sets a shared
/// MT_Card_IsCastable flag modifier to false on each target. When a prayer is set, it also adds
/// cycle gain and a priority offset to each target's hand and adds 100 cycle cost to enemy hands.
/// It then pays the prayer 100 mana whenever a card moves into a Nether from another place.
/// </summary>
public class PoseidonEffect : Effect
{
    Modifier_Flag m_modifier;

    Modifier_Add m_modGainValue;
    Modifier_AddInt m_modPriority;

    Modifier_Add m_modCostValue;

    /// <summary>
    /// Fixed by the first SetPrayer call; later calls are ignored.
    /// </summary>
    Caster m_prayer = null;

    public PoseidonEffect(BattleObject source) : base(source)
    {
        
    }

    public void SetPrayer(Caster prayer)
    {
        if(m_prayer == null)
        {
            m_prayer = prayer;
        }
    }

    protected override void EffectOnImpl(BattleObject attachedTarget)
    {
        // The shared modifiers are built on the first attach only, so SetPrayer has to run before
        // the first SetTarget or the prayer-dependent parts are never created.
        if(m_modifier == null)
        {
            if(m_prayer != null)
            {
                EventHandler onChangePlace = new EventHandler(CheckNetherVisitor);
                GetHandler().RegisterEvent(BattleEventType.BE_AfterChangePlace, this, onChangePlace);

                m_modGainValue = new Modifier_Add(ModifierType.MT_Card_CalcCycleGainValue, this, 100);
                // The priority is lowered by the cycle limit priority taken from AI_Parameter.
                m_modPriority = new Modifier_AddInt(ModifierType.MT_Card_CalcCyclePriority, this, -AI_Parameter.GetInstance().GetLimitActPriority(PriorityType.PT_CYCLE));
            }

            m_modifier = new Modifier_Flag(ModifierType.MT_Card_IsCastable, null, false);
        }

        m_modifier.SetTarget(attachedTarget);

        if(m_prayer != null)
        {
            Caster caster = attachedTarget as Caster;
            if(caster != null)
            {
                var hand = caster.m_hand;
                m_modGainValue.SetTarget(hand);
                m_modPriority.SetTarget(hand);

                // Allies of the prayer, the prayer included, get no extra cycle cost.
                if(caster.m_team != m_prayer.m_team)
                {
                    // One cost modifier is shared by every enemy target.
                    if(m_modCostValue == null)
                        m_modCostValue = new Modifier_Add(ModifierType.MT_Card_CalcCycleCostValue, this, 100);
                    m_modCostValue.SetTarget(hand);
                }
            }
        }
    }

    protected override void EffectOffImpl(BattleObject attachedTarget)
    {
        if(m_modifier != null)
        {
            m_modifier.DetachFromTarget(attachedTarget);
        }

        // The shared hand modifiers leave only the detaching caster's hand.
        Caster caster = attachedTarget as Caster;
        if(m_modGainValue != null && caster != null)
        {
            m_modGainValue.DetachFromTarget(caster.m_hand);
            m_modPriority.DetachFromTarget(caster.m_hand);
        }

        if(m_modCostValue != null && caster != null)
        {
            m_modCostValue.DetachFromTarget(caster.m_hand);
        }

        // When m_targets holds a single entry, the place-change handler is unregistered and the
        // flag modifier dropped, so a later attach rebuilds it.
        if(m_prayer != null && m_targets.Count == 1)
        {
            GetHandler().UnregisterEvent(BattleEventType.BE_AfterChangePlace, this);
            m_modifier = null;
        }
    }

    Response CheckNetherVisitor(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        BattleEventDesc_PlaceChange desc = eventDesc as BattleEventDesc_PlaceChange;
        Card card = invoker as Card;
        if(card != null && desc != null && desc.m_finalPlace is Nether 
            && desc.m_finalPlace != desc.m_origPlace && !m_prayer.m_dead)
        {
            // Moves within the same place and moves after the prayer has died pay nothing.
            m_prayer.GainManaBy(this, 100);
        }

        return Response.R_OK;
    }

}

public class PrayToTheSeaGod : Ritual
{
    public PrayToTheSeaGod()
    {

    }

    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        Caster caster = GetCaster();
        AICasterWatcher watcher = caster.m_aiWatcher;

        // Example: three allies and two non-cyclable cards in hand give 100 * 2 + 200 = 400.
        float estimatedGain = 100f * (watcher.m_currentAllyAmount - 1f);
        foreach(Card card in caster.m_hand.m_cards)
        {
            if(!card.IsCyclable())
            {
                estimatedGain += 100f;
            }
        }

        gainValue += estimatedGain;

        return Macro.OK_RESULT;
    }


    protected override void RegisterCondition()
    {
        EventHandler onManaChange = new EventHandler(CheckModMana);
        GetHandler().RegisterEvent(BattleEventType.BE_OnManaChange, this, onManaChange);
    }

    protected override void UnregisterCondition()
    {
        GetHandler().UnregisterEvent(BattleEventType.BE_OnManaChange, this);
    }

    protected override void TriggerImpl()
    {
        base.TriggerImpl();

        PoseidonEffect poseidonEffect = new PoseidonEffect(this);
        Caster prayer = GetCaster();
        poseidonEffect.SetPrayer(prayer);

        foreach (Caster caster in Macro.TraverseCaster(GetHandler(), GetCaster()))
        {
            if(!caster.m_dead)
            {
                poseidonEffect.SetTarget(caster);
            }
        }

        poseidonEffect.SetTurnLimit(3);
    }

    Response CheckModMana(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        BattleEventDesc_ManaChange desc = eventDesc as BattleEventDesc_ManaChange;
        Caster caster = invoker as Caster;
        // Only positive amounts count, so mana loss never moves progress either way.
        if(desc != null && caster != null && desc.m_currAmount > 0)
        {
            if(caster == GetTarget())
            {
                ModProgress(-desc.m_currAmount, this);
            }
            else if (caster == GetCaster())
            {
                ModProgress(desc.m_currAmount, this);    
            }
        }

        return Response.R_OK;
    }
}
