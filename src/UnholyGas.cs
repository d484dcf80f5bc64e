/*
 * While in effect, this enchantment acts at each BE_OnBeginTurn of its caster. Every card on the
 * target caster's ground loses 30 life, and the effect-target caster gains three
 * ShadowErodingEffect stacks, with the effect created first if it is absent. The enchantment also
 * attaches a Modifier_Add on MT_Card_CalcCastCostValue to the caster's team, worth 30 after life
 * influence and mana-life transfer, for every card except sorceries. OnChangeCaster re-registers
 * the turn handler and re-targets the modifier at the new caster's team. The AI estimate combines
 * erosion value over the life cycle with 30 per card on the target's ground.
 */
using System;
using System.Collections.Generic;

public class UnholyGas : Enchantment
{
    /// <summary>
    /// Cast-value modifier for the caster's team. It exists only while the effect is on.
    /// </summary>
    private Modifier_Add m_modGainValue;

    public UnholyGas()
    {
    }

    // **AI
    public override int OnCastCalculate(
        ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter ai = AI_Parameter.GetInstance();
        Caster owner = GetCaster();
        AICasterWatcher watcher = owner.m_aiWatcher;
        int lifeCycle = ai.GetLifeCycle(this, 3);
        // Three erosion stacks per turn, so lifeCycle 3 is valued as 9 stacks against the expected
        // rounds to the target's end.
        float gainModLife = ai.GetErodingGainValue(lifeCycle * 3, owner.m_aiWatcher.m_assumeEndTargetRound);
        // Each card on the target's ground is counted at the fixed 30 below. Example: 4 cards give
        // 120 before life influence.
        float opMinionAmount = GetTarget().m_ground.m_cards.Count;
        float cardValue = 30f; //판단은 정확히 안되지만, 가치는 안정적으로 낸다
        opMinionAmount = ai.GetLifeInfluence(opMinionAmount * cardValue, false);
        float gainModManaTransfer = ai.ManaLifeTransfer(opMinionAmount + gainModLife, watcher.m_manaLifeTransferRate);
        gainValue += gainModManaTransfer;

        return (int)Response.R_OK;
    }

    protected override void EffectOnImpl()
    {
        Caster owner = GetCaster();

        GetHandler().RegisterEvent(BattleEventType.BE_OnBeginTurn, this,
                                    new EventHandler(CheckRound), owner, null);

        AI_Parameter ai = AI_Parameter.GetInstance();
        float gainManaVal = 30f; // 판단은 정확히 안되지만, 가치는 안정적으로 낸다
        gainManaVal = ai.GetLifeInfluence(gainManaVal, false);
        gainManaVal = ai.ManaLifeTransfer(gainManaVal, owner.m_aiWatcher.m_manaLifeTransferRate);
        // The value is computed once, with the caster's transfer rate at effect-on time. A caster
        // change re-targets the modifier but keeps this value.
        m_modGainValue = new Modifier_Add(ModifierType.MT_Card_CalcCastCostValue, this, gainManaVal);
        m_modGainValue.m_checkDelegate = new ModifierCheck(CheckCastCard);
        m_modGainValue.SetTarget(owner.m_team);
    }

    protected override void EffectOffImpl()
    {
        GetHandler().UnregisterEvent(BattleEventType.BE_OnBeginTurn, this, null);
        m_modGainValue.DetachFromTarget(GetCaster().m_team);
        m_modGainValue.m_checkDelegate = null;
        m_modGainValue = null;
    }

    protected override void OnChangeCaster()
    {
        base.OnChangeCaster();

        Caster owner = GetCaster();

        GetHandler().UnregisterEvent(BattleEventType.BE_OnBeginTurn, this, null);
        GetHandler().RegisterEvent(BattleEventType.BE_OnBeginTurn, this,
                                    new EventHandler(CheckRound), owner, null);

        m_modGainValue.Dispose();
        m_modGainValue.SetTarget(owner.m_team);
    }

    private bool CheckCastCard(BattleObject bo, ModifierType type)
    {
        // A direct cast, so the check assumes the modifier is only asked about cards.
        Card card = (Card)bo;
        // Every card type except CT_Sorcery receives the bonus.
        return card.GetProperty().m_type == CardType.CT_Sorcery ? false : true;
    }

    private Response CheckRound(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        List<BattleObject> opCards = new List<BattleObject>();
        Caster target = GetTarget();
        foreach (Card card in target.m_ground.m_cards)
        {
            opCards.Add(card);
        }
        // The ground cards are copied into a list of BattleObject for ModTargetsLife. The loss is
        // typed NT_Lose, not NT_Damage.
        ModTargetsLife(opCards, -30f, NumericType.NT_Lose);

        // Stacks go to the effect target, which is looked up separately from the caster whose
        // ground loses life.
        Caster receiver = (GetTarget(TargetType.TT_Effect) as Caster);

        // An existing ShadowErodingEffect is reused, so repeated turns build stacks on a single
        // effect.
        ShadowErodingEffect se = receiver.GetAttachment<ShadowErodingEffect>();
        if (se == null)
        {
            se = new ShadowErodingEffect(this);
            receiver.AttachObject(se);
        }
        se.AddStack(3);

        return Response.R_OK;
    }
}
