/*
 * Earth and fire sorcery cards, plus the effects some of them attach. Each sorcery pairs an AI
 * estimate (OnCastCalculate, OnCycleCalculate or OnGainValueCalculate, adjusting the ref cost and
 * gain values) with an Impl override that changes the battle. The effects subclass Effect:
 * EffectOnImpl installs modifiers or event handlers on an attached target, and EffectOffImpl
 * removes them. A casting sorcery creates the effect, sets its target and often a turn limit.
 * Several effects dispose themselves when attached to the wrong kind of object or once their
 * trigger fires.
 */
using System;
using System.Collections.Generic;

public class AntiMagicShieldEffect : Effect
{
    public AntiMagicShieldEffect(BattleObject source) : base(source)
    {
    }

    /// <summary>
    /// Only a Caster can hold the shield, which hooks BE_PreLifeChange for that caster. On any
    /// other object the effect disposes itself.
    /// </summary>
    protected override void EffectOnImpl(BattleObject attachedTarget)
    {
        if (attachedTarget is Caster)
        {
            EventHandler handler = CheckSorceryAttack;
            GetHandler().RegisterEvent(BattleEventType.BE_PreLifeChange, this, handler, attachedTarget);
        }
        else
        {
            Dispose();
        }
    }

    protected override void EffectOffImpl(BattleObject attachedTarget)
    {
        GetHandler().UnregisterEvent(BattleEventType.BE_PreLifeChange, this);
    }

    /// <summary>
    /// Acts only on a damage-type change with a negative amount whose modder is a sorcery card. The
    /// amount is replaced by +120, matching the estimate that counts the average sorcery damage
    /// plus 120 as gain. The effect disposes after this first match, so one sorcery hit is
    /// absorbed.
    /// </summary>
    private Response CheckSorceryAttack(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        BattleEventDesc_LifeChange lifeChange = eventDesc as BattleEventDesc_LifeChange;
        if (lifeChange != null)
        {
            Card sorcery = lifeChange.m_modder as Card;
            if (sorcery != null &&
                sorcery.GetProperty().m_type == CardType.CT_Sorcery &&
                lifeChange.m_currAmount < 0 &&
                Macro.IsNumericType(lifeChange.m_type, NumericType.NT_Damage))
            {
                lifeChange.m_currAmount = 120f;
                // The source is recorded as an affecter only when it is a card.
                if (m_source is Card)
                {
                    lifeChange.AddAffecter(m_source, Response.R_OK);
                }
                Dispose();
            }
        }
        return Response.R_OK;
    }
}


public class AntiMagicShield : Sorcery
{
    public AntiMagicShield()
    {
    }

    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter AI = AI_Parameter.GetInstance();
        CardType[] types = new CardType[] { CardType.CT_Sorcery };
        // Gain is the assumed average sorcery damage plus the 120 the shield turns it into, taken
        // as life influence and then converted into mana terms.
        float unchecked_avg = AI.GetAssumeAverageNumber(NumericType.NT_Damage, types);
        unchecked_avg += 120f;
        unchecked_avg = AI.GetLifeInfluence(unchecked_avg, true);
        unchecked_avg = AI.ManaLifeTransfer(unchecked_avg, GetCaster().m_aiWatcher.m_manaLifeTransferRate, true);

        gainValue += unchecked_avg;
        return (int)Response.R_OK;
    }

    protected override void CastImpl()
    {
        AntiMagicShieldEffect effect = new AntiMagicShieldEffect(this);
        effect.SetTarget(GetCaster());
        // The turn limit is 2; a qualifying sorcery hit can end the effect earlier by disposing
        // it.
        effect.SetTurnLimit(2);
        base.CastImpl();
    }
    
}




public class DustStormEffect : Effect
{
    /// <summary>
    /// One modifier granting CA_Block is shared by every card this effect is attached to.
    /// </summary>
    private Modifier_Join m_modifier;

    public DustStormEffect(BattleObject source)
        : base(source)
    {
    }

    protected override void EffectOnImpl(BattleObject attachedTarget)
    {
        if (attachedTarget is Card)
        {
            // Created on the first card attach and reused for later ones; a non-card target
            // disposes the effect.
            if (m_modifier == null)
            {
                m_modifier = new Modifier_Join(ModifierType.MT_Card_CalcAbility, this, (int)CardAbility.CA_Block);
            }
            m_modifier.SetTarget(attachedTarget);
        }
        else
        {
            Dispose();
        }
    }

    protected override void EffectOffImpl(BattleObject attachedTarget)
    {
        m_modifier.DetachFromTarget(attachedTarget);
        // When m_targets holds a single entry, the shared modifier is dropped, so a later attach
        // builds a fresh one.
        if (m_targets.Count == 1)
        {
            m_modifier = null;
        }
    }

}


public class DustStorm : Sorcery
{
    public DustStorm()
    {
    }
    
    
    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter AI = AI_Parameter.GetInstance();
        Caster caster = GetCaster();
        AICasterWatcher watcher = caster.m_aiWatcher;
        Team team = caster.m_team;

        //计算损失的生命值 = 面对的下家攻墙数量结算的攻击力总和和和自己的墙总寿命取小值
        float totalDamage = 0;
        float enemyAttack = 0;
        float allyGroundLife = 0;
        foreach (Caster ally in team.m_casters)
        {
            if (AI.CheckInDangerLifeRate(ally) && ally.m_ground.m_cards.Count > 0)
            {
                allyGroundLife = 0;
                enemyAttack = 0;
                foreach (Card card in ally.m_ground.m_cards)
                {
                    allyGroundLife += card.GetCurrentLife();
                }
                foreach (Caster enemy in ally.m_aiWatcher.m_currentTargetOnMe)
                {
                    foreach (Card card in enemy.m_ground.m_cards)
                    {
                        if (card is Creature && card.GetProperty().m_attackable)
                        {
                            enemyAttack += card.CalcAttack();
                        }
                    }
                }

                // Both sums are this ally's alone: they are reset at the start of each ally.
                if ((allyGroundLife) > enemyAttack)
                {
                    totalDamage += enemyAttack;
                }
                else
                {
                    totalDamage += allyGroundLife;
                }
            }
        }
        // Example: an ally in danger with 200 ground life facing 150 creature attack adds 150;
        // with only 100 ground life it adds 100. The summed caps are then valued in mana terms.
        float gain = AI.ManaLifeTransfer(AI.GetLifeInfluence(totalDamage, true), watcher.m_manaLifeTransferRate, true);

        gainValue += gain;
        return (int)Response.R_OK;
    }

    protected override void CastImpl()
    {
        DustStormEffect effect = new DustStormEffect(this);

        List<Card> cards = new List<Card>();
        
        // One effect covers the ground cards of all casters that TraverseCaster yields, and the
        // cards are collected before any SetTarget call.
        foreach (Caster caster in Macro.TraverseCaster(GetHandler(), GetCaster()))
        {
            if (caster.m_ground.m_cards.Count > 0)
            {
                cards.AddRange(caster.m_ground.m_cards);
            }
        }
        foreach (Card card in cards)
        {
            effect.SetTarget(card);
        }
        
        // The turn limit of 1 is set once for all those cards, since they share one effect.
        effect.SetTurnLimit(1);

        base.CastImpl();
    }
}



public class Earthquake : Sorcery
{
    public Earthquake()
    {
    }
    

    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter AI = AI_Parameter.GetInstance();
        Caster caster = GetCaster();
        Caster target = GetTarget();
        // times starts at 2 and becomes 3 if the caster has any ground card of race 8; the break
        // stops it rising further. CastImpl repeats this rule, so the two must change together.
        int times = 2;
        int helping = 8;

        foreach (Card enchant in caster.m_ground.m_cards)
        {
            if (enchant.GetProperty().m_raceID == helping)
            {
                times += 1;
                break;
            }
        }

        int count = 0;
        float recover = 0;
        // Values the first times cards on the target's ground without Resilience, the ones
        // CastImpl destroys. Resilience cards are skipped and do not count toward times.
        foreach (Card card in target.m_ground.m_cards)
        {
            if ((card.CalcAbility() & CardAbility.CA_Resilience) == 0)
            {
                count++;
                recover += AI.GetBasicCastSpend(card.GetProperty());
                if (count == times)
                {
                    break;
                }
            }
        }

        gainValue += recover;

        return (int)Response.R_OK;
    }

    protected override void CastImpl()
    {
        Caster caster = GetCaster();
        Caster target = GetTarget();
        int times = 2;
        int helping = 8;

        foreach (Card enchant in caster.m_ground.m_cards)
        {
            if (enchant.GetProperty().m_raceID == helping)
            {
                times += 1;
                break;
            }
        }

        // A copy is iterated so destruction does not disturb the loop.
        List<Card> groundCards = new List<Card>(target.m_ground.m_cards);
        int count = 0;
        
        foreach (Card card in groundCards)
        {
            if ((card.CalcAbility() & CardAbility.CA_Resilience) == 0)
            {
                count++;
                card.DestroyDirectly(this);
                if (count == times)
                {
                    break;
                }
            }
        }

        // The target's top times library cards are viewed before the draws; a null selection skips
        // viewing.
        List<Card> cards = target.SelectMultipleHeadCards(times, BattlePlace.BP_Library);
        if (cards != null)
        {
            target.ViewCards(cards);
        }

        Response drawnRes = Response.R_OK;
        Card drawn = null;
        for (int i = 0; i < times; i++)
        {
            // drawnRes is ORed over all draws, so each check also carries the responses of earlier
            // draws. Each drawn card that passes is placed into its owner pile.
            drawnRes |= target.DrawCard(out drawn);
            if (Macro.IsProcessContinue(drawnRes))
            {
                drawn.PlaceTo(drawn.GetOwnerPile());
            }
        }

        base.CastImpl();
    }

    
}


public class EssenseOfEarth : Sorcery
{
    public EssenseOfEarth()
    {
    }
    
    /// <summary>
    /// Each earth card in hand other than this one is worth 50, scaled by (100 + mana) / (100 + 2 *
    /// mana). Example: 2 cards at mana 100 give 2 * 50 * 200 / 300 ≈ 66.7. At mana 0 they give the
    /// full 100, and large mana tends toward half.
    /// </summary>
    public override int OnCycleCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
         Caster caster = GetCaster();
         AI_Parameter AI = AI_Parameter.GetInstance();
         AICasterWatcher watcher = caster.m_aiWatcher;
         int earthCount = 0;

         foreach (Card card in caster.m_hand.m_cards) 
         {
             if (card != this &&
                 (card.CalcElement() & CardElement.CE_Earth) != 0)
             {
                 ++earthCount;
             }
         }

         float value = earthCount * 50 * (100f + caster.m_mana) /
             (100f + caster.m_mana * 2);

         gainValue += value;
         return (int)Response.R_OK;
    }

    protected override void CycleImpl()
    {
        // The base cycle runs first. Then every earth card then in hand gets a 50 cost reduction
        // with no source object.
        base.CycleImpl();

        foreach (Card card in GetCaster().m_hand.m_cards)
        {
            if ((card.CalcElement() & CardElement.CE_Earth) != 0)
            {
                Modifier_Sub modifier = new Modifier_Sub(ModifierType.MT_Card_CalcCost, null, 50);
                modifier.SetTarget(card);
            }
        }
    }


}




public class FallingStone : Sorcery
{
    public FallingStone()
    {
    }
    
}


public class GroundBreaking : Sorcery
{
    public GroundBreaking()
    {
    }
    

    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter AI = AI_Parameter.GetInstance();
        Caster caster = GetCaster();
        
        bool enchant = false;
        // Block is valued only when an Enchantment exists, since otherwise CastImpl has nothing to
        // grant it to.
        foreach (Card seal in caster.m_ground.m_cards)
        {
            if (seal is Enchantment)
            {
                enchant = true;
                break;
            }
        }
        if (enchant)
        {
            gainValue += AI.GetJoinAbilityGainValue(this, CardAbility.CA_Block, 1);
        }

        return (int)Response.R_OK;
    }

    protected override void CastImpl()
    {
        Caster caster = GetCaster();
        if (caster.m_ground.m_cards.Count > 0)
        {
            Card target = null;
            float curLife = 0;
            // Starting at float.MinValue lets any enchantment win, and the strict comparison keeps
            // the first one among equal lives.
            float maxLife = float.MinValue;
            foreach (Card seal in caster.m_ground.m_cards)
            {
                if (seal is Enchantment)
                {
                    curLife = seal.GetCurrentLife();
                    if (curLife > maxLife)
                    {
                        maxLife = curLife;
                        target = seal;
                    }
                }
            }
            if (target != null)
            {
                // The Block modifier is created with no source object.
                Modifier_Join modifier = new Modifier_Join(ModifierType.MT_Card_CalcAbility, null, (int)CardAbility.CA_Block);
                modifier.SetTarget(target);
            }
        }
        base.CastImpl();
    }


}


public class Nourish : Sorcery
{
    public Nourish()
    {
    }
    
    /// <summary>
    /// Prices the first creature on the ground, the one CastImpl buffs. A creature is assumed to
    /// survive life / 50 rounds and deal its attack each round, capped at the terminal round.
    /// Example: attack 40, life 100, terminal 5: before 40 * 2 = 80, after 70 * 3 = 210, so the
    /// gain is 130 before mana conversion.
    /// </summary>
    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        Caster caster = GetCaster();
        AI_Parameter AI = AI_Parameter.GetInstance();
        AICasterWatcher watcher = caster.m_aiWatcher;
        Card target = null;
        
        foreach (Card card in caster.m_ground.m_cards)
        {
            if (card.GetProperty().m_type == CardType.CT_Creature)
            {
                target = card;
                break;
            }
        }
        if (target != null)
        {
            float beforeAtk = target.CalcAttack();
            float beforeLife = target.GetCurrentLife();
            float addAtk = 30f;
            float addMaxLife = 50f;
            float beforeRounds = beforeLife / 50f;
            float beforeHit = beforeAtk * Utils.Min(beforeRounds, watcher.m_currentTerminalRound);
            float afterRounds = (beforeLife + addMaxLife) / 50f;
            float afterHit = (beforeAtk + addAtk) * Utils.Min(afterRounds, watcher.m_currentTerminalRound);

            gainValue += AI.ManaLifeTransfer(afterHit - beforeHit, watcher.m_manaLifeTransferRate, true);
        }

        return (int)Response.R_OK;
    }
    
    protected override void CastImpl()
    {
        // The base cast runs before the buff here. Only the first creature gets +50 max life, +30
        // attack and Resilience, then 50 healing.
        base.CastImpl();
        
        foreach (Card card in GetCaster().m_ground.m_cards)
        {
            if (card.GetProperty().m_type == CardType.CT_Creature)
            {
                Modifier_Add modifier1 = new Modifier_Add(ModifierType.MT_Card_CalcMaxLife, null,
                                50f);
                Modifier_Add modifier2 = new Modifier_Add(ModifierType.MT_Card_CalcAttack, null, 
                                30f);
                Modifier_Join modifier3 = new Modifier_Join(ModifierType.MT_Card_CalcAbility, null, (int)CardAbility.CA_Resilience);
                modifier1.SetTarget(card);
                modifier2.SetTarget(card);
                modifier3.SetTarget(card);
                HealLifeTo(card, 50f);
                break;
            }
        }
    }
    
    
    
}


public class LowerInjuryEffect : Effect
{
    private Modifier_Mul modifier;

    public LowerInjuryEffect(BattleObject source)
        : base(source)
    {

    }

    /// <summary>
    /// Creates the damage-taken multiplier once, so later calls keep the first rate. It must run
    /// before SetTarget, or EffectOnImpl has no modifier to attach.
    /// </summary>
    public void SetLowerRate(float rate)
    {
        if (modifier == null)
        {
            modifier = new Modifier_Mul(ModifierType.MT_Caster_DamageTaken, this, rate);
        }
    }

    protected override void EffectOnImpl(BattleObject attachedTarget)
    {
        if (modifier != null)
        {
            modifier.SetTarget(attachedTarget);
        }
    }

    protected override void EffectOffImpl(BattleObject attachedTarget)
    {
        // The modifier is dropped after the first detach, so later detaches do nothing and a
        // reattach gets no modifier.
        if (modifier != null)
        {
            modifier.DetachFromTarget(attachedTarget);
            modifier = null;
        }
    }

}


public class StoneSkin : Sorcery
{
    public StoneSkin()
    {
    }
    

     public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
     {
         AI_Parameter AI = AI_Parameter.GetInstance();
         AICasterWatcher watcher = GetCaster().m_aiWatcher;
         // Half of the damage the watcher expects to resist over the effect cycle counts as saved,
         // matching the 0.5 rate. It counts only when that damage is positive.
         int prefCycle = AI.GetEffectCycle(this, 3, true);
         float trueRes = watcher.GetResistDamage(prefCycle);
         if (trueRes > 0)
         {
             gainValue += AI.ManaLifeTransfer(
                 trueRes * 0.5f,
                 watcher.m_manaLifeTransferRate, true);
         }

         return (int)Response.R_OK;
     }

    protected override void CastImpl()
    {
        LowerInjuryEffect effect = new LowerInjuryEffect(this);
        // The rate is set before SetTarget so the modifier exists when the effect attaches.
        effect.SetLowerRate(0.5f);
        effect.SetTarget(GetCaster());
        effect.SetTurnLimit(3);

        base.CastImpl();
    }

}

public class StrataImpulse : Sorcery
{
    public StrataImpulse()
    {
    }
    
}


public class Armageddon : Sorcery 
{
    public Armageddon()
    {
    }
    
    /// <summary>
    /// The first pass sorts each living caster's ground spend by side: gain for rivals, cost for
    /// the caster's team. It also adds that caster's card count to damage, at 10 per card, so 7
    /// cards give 70. The second pass counts living casters whose life is at most that damage. The
    /// cast is refused if more teammates than rivals would fall, or if the caster itself would drop
    /// below 0 while fewer than 2 allies remain.
    /// </summary>
    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        Caster caster = GetCaster();
        BattleHandler handler = GetHandler();
        AICasterWatcher watcher = caster.m_aiWatcher;
        AI_Parameter AI = AI_Parameter.GetInstance();
        float damage = 0;
        float groundValue = 0;
        float gain = 0;
        float allCost = 0;
        float selfTargetLife = 0;
        float teamMate = 0;
        float rival = 0;
        List<Caster> casters = new List<Caster>();
        handler.m_battle.GetDescendantOfType<Caster>(ref casters);
        foreach(Caster cst in casters)
        {
            if (!cst.m_dead)
            {
                foreach (Card card in cst.m_ground.m_cards)
                {
                    // groundValue is reset after each caster, so it holds only the total of that
                    // caster's cards.
                    groundValue += AI.GetBasicCastSpend(card.GetProperty());
                }
                damage += cst.m_ground.m_cards.Count;
            }
            if (cst.m_team != caster.m_team)
            {
                gain += groundValue;
            }
            else
            {
                allCost += groundValue;
            }
            groundValue = 0;
        }

        damage *= 10f;
        foreach (Caster cst in casters)
        {
            if (!cst.m_dead && cst.m_life <= damage)
            {
                if (cst.m_team != caster.m_team)
                {
                    rival += 1;
                }
                else
                {
                    teamMate += 1;
                }
            }
        }

        gainValue += gain;
        otherCost += allCost;

        bool allow = true;
        if (teamMate - rival > 0)
        {
            allow = false;
        }
        else if (caster.m_life - damage < 0 &&
            watcher.m_currentAllyAmount - teamMate < 2)
        {
            allow = false;
        }
        
        return allow ? (int)Response.R_OK : AI.SPELL_LIFEDANGER_PRIORITY;
    }

    protected override void CastImpl()
    {
        List<Card> cards = new List<Card>();
        List<Caster> casters = new List<Caster>();
        foreach (Caster caster in Macro.TraverseCaster(GetHandler(), GetCaster()))
        {
            if (!caster.m_dead)
            {
                casters.Add(caster);
                cards.AddRange(caster.m_ground.m_cards);
            }
        }

        // All ground cards of living casters are sealed first, under one effect.
        SealEffect seal = new SealEffect(this);
        foreach (Card card in cards)
        {
            seal.SetTarget(card);
        }

        // The list is rebuilt from the current ground lists after sealing, and only destructions
        // that return OK are counted.
        cards.Clear();
        foreach (Caster caster in casters)
        {
            cards.AddRange(caster.m_ground.m_cards);
        }
        int die = 0;
        foreach (Card card in cards)
        {
            if (Macro.IsResponseOK(card.DestroyDirectly(this)))
            {
                die++;
            }
        }

        List<BattleObject> all = new List<BattleObject>();
        foreach (Caster caster in casters)
        {
            all.Add(caster);
        }

        float cost = 0;
        // Every collected caster takes 10 damage per card actually destroyed, whereas the estimate
        // assumes every ground card is destroyed.
        ModTargetsLife(all, -10f * die, NumericType.NT_Damage, ref cost);

        base.CastImpl();

    }

    
}

public class AggregatePower : Sorcery
{
    /// <summary>
    /// Action spent on casting, added to the attack while the cast runs.
    /// </summary>
    private float m_additionalAttack;

    public AggregatePower()
    {
    }


    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        Caster caster = GetCaster();

        // Raises actionCost to the caster's full current action, since the whole pool is spent.
        float extraCost = caster.m_action - actionCost;
        actionCost += extraCost;

        return (int)Response.R_OK;
    }


    public override void OnGainValueCalculate(ref float gainAttack, ref float gainLife, ref float gainValue, ref float gainTimes, ref int lifeCycle)
    {
        Caster caster = GetCaster();
        // The extra attack is whatever action remains beyond the caster's action cost.
        float extraGain = caster.m_action - caster.CalcActionCost();

        gainAttack += extraGain;
    }

    protected override Response AdditionalCostForCasting(bool check)
    {
        // Only a real cast (check false) stores and spends all remaining action; a check run
        // changes nothing.
        if (!check)
        {
            Caster caster = GetCaster();
            m_additionalAttack = caster.m_action;
            caster.LoseActionBy(this, m_additionalAttack);
        }
        return Response.R_OK;
    }

    public override float GetAttack()
    {
        return base.GetAttack() + m_additionalAttack;
    }

    protected override void CastImpl()
    {
        base.CastImpl();
        // Cleared after the base cast so the bonus applies to this cast only; GetAttack then
        // returns the base value.
        m_additionalAttack = 0;
    }
}
public class Blaze : Sorcery
{
    public Blaze()
    {
    }
    
}
/// <summary>
/// While on a Caster, attackable sorceries in the caster's hand cost 50 less and gain 100 attack,
/// until such a sorcery is cast.
/// </summary>
public class BlessingOfLightEffect : Effect
{
    private Modifier_Sub m_modifierMana;
    private Modifier_Add m_modifierAtk;
    public BlessingOfLightEffect(BattleObject source)
        : base(source)
    {
    }

    protected override void EffectOnImpl(BattleObject attachedTarget)
    {
        if (attachedTarget is Caster)
        {
            EventHandler handler = PostCast;
            GetHandler().RegisterEvent(BattleEventType.BE_PostCast, this, handler, attachedTarget);
            Caster caster = GetCaster();
            m_modifierMana = new Modifier_Sub(ModifierType.MT_Card_CalcCost, this,
                50f);
            m_modifierMana.m_checkDelegate = CheckSorcery;
            // Both modifiers target GetCaster()'s hand, and CheckSorcery limits them to attackable
            // sorceries.
            m_modifierMana.SetTarget(caster.m_hand);
            m_modifierAtk = new Modifier_Add(ModifierType.MT_Card_CalcAttack, this,
                100f);
            m_modifierAtk.m_checkDelegate = CheckSorcery;
            m_modifierAtk.SetTarget(caster.m_hand);
        }
        else
        {
            Dispose();
        }
    }

    protected override void EffectOffImpl(BattleObject detachedTarget)
    {
        // The null check makes teardown run once: it unregisters the handler and disposes both
        // modifiers.
        if (m_modifierMana != null)
        {
            GetHandler().UnregisterEvent(BattleEventType.BE_PostCast, this);
            m_modifierMana.Dispose();
            m_modifierMana.m_checkDelegate = null;
            m_modifierMana = null;
            m_modifierAtk.Dispose();
            m_modifierAtk.m_checkDelegate = null;
            m_modifierAtk = null;
        }
    }

    private bool CheckSorcery(BattleObject bo, ModifierType type)
    {
        // Assumes every object the hand modifiers test is a Card.
        Card card = (Card)bo;
        if (card.GetProperty().m_type == CardType.CT_Sorcery &&
            card.GetProperty().m_attackable) 
        {
            return true;
        }
        return false;
    }
    private Response PostCast(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        BattleEventDesc_CardUsing cardUsing = (BattleEventDesc_CardUsing)eventDesc;
        Card sorcery = cardUsing.m_usedCard;
        // Any attackable sorcery cast ends the effect, so the bonus covers one such card.
        if (sorcery.GetProperty().m_type == CardType.CT_Sorcery &&
            sorcery.GetProperty().m_attackable)
        {
            Dispose();
        }
        return Response.R_OK;
    }
}


public class BlessingOfLight : Sorcery
{
    public BlessingOfLight()
    {
    }
    
    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        // Mirrors the effect's 50 mana reduction, floored at 0.
        manaCost = manaCost > 50f ?
            manaCost - 50f : 0;
        return (int)Response.R_OK;
    }
    
    public override void OnGainValueCalculate(ref float gainAttack, ref float gainLife, ref float gainValue, ref float gainTimes, ref int lifeCycle)
    {
        // Sets, rather than adds, the 100 attack bonus.
        gainAttack = 100f;
    }
    
    protected override void CastImpl()
    {
        BlessingOfLightEffect effect = new BlessingOfLightEffect(this);
        effect.SetTarget(GetCaster());
        base.CastImpl();
    }
    
}



public class Burn : Sorcery
{
    public Burn()
    {
    }
    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter AI = AI_Parameter.GetInstance();
        AICasterWatcher watcher = GetCaster().m_aiWatcher;
        // The 60 life is priced as a cost, and the life-danger priority is returned when the
        // watcher disallows losing it.
        otherCost += AI.ManaLifeTransfer(AI.GetLifeInfluence(60f, true),
            watcher.m_manaLifeTransferRate, true);
        bool allow = watcher.CheckAllowLoseLife(60f, 0, false);
        return allow ? (int)Response.R_OK : AI.SPELL_LIFEDANGER_PRIORITY;
    }

    protected override void CastImpl()
    {
        GetCaster().LoseLifeBy(this, 60f);
        base.CastImpl();
    }
}

public class DeadlyFire : Sorcery
{
    public DeadlyFire()
    {
    }
    
}


public class DragonFlame : Sorcery
{
    public DragonFlame()
    {
    }
    
    /// <summary>
    /// The place-change handler is registered for the current caster here and again on caster
    /// change, and removed on termination. OnChangeCaster unregisters first so the old caster is no
    /// longer followed.
    /// </summary>
    protected override void OnBorn()
    {
        base.OnBorn();
        EventHandler handler = CountDragon;
        GetHandler().RegisterEvent(BattleEventType.BE_AfterChangePlace,
            this, handler, GetCaster());
    }

    protected override void OnTerminate()
    {
        base.OnTerminate();
        GetHandler().UnregisterEvent(BattleEventType.BE_AfterChangePlace, this);
    }

    protected override void OnChangeCaster()
    {
        base.OnChangeCaster();
        GetHandler().UnregisterEvent(BattleEventType.BE_AfterChangePlace, this);
        EventHandler handler = CountDragon;
        GetHandler().RegisterEvent(BattleEventType.BE_AfterChangePlace, 
            this, handler, GetCaster());
    }


    /// <summary>
    /// A race 16 card entering or leaving the field changes GetAttack, so the UI status is
    /// invalidated to show the new value.
    /// </summary>
    private Response CountDragon(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        Card card = invoker as Card;
        BattleEventDesc_PlaceChange desc = eventDesc as BattleEventDesc_PlaceChange;
        if (card != null && card.GetProperty().m_raceID == 16
            && desc != null)
        {
            if (desc.m_origPlace.m_placeID == BattlePlace.BP_Field ||
                desc.m_finalPlace.m_placeID == BattlePlace.BP_Field)
            {
                InvalidateUIStatus();
            }
        }
        return Response.R_OK;
    }

    /// <summary>
    /// Adds 50 per race 16 card on the caster's ground. Example: base 100 with two such cards gives
    /// 200.
    /// </summary>
    public override float GetAttack()
    {
        float atk = base.GetAttack();

        foreach (Card card in GetCaster().m_ground.m_cards)
        {           
            if (card.GetProperty().m_raceID == 16)
            {
                atk += 50f;
            }
        }

        return atk;
    }

}
