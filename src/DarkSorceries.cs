/*
 * Dark sorcery cards, each pairing an AI estimate with the effect it carries out. The Calculate
 * overrides read AI_Parameter and the caster's AI watcher, add to the ref cost and gain totals,
 * and return a priority. The Impl overrides change the battle and then call the base
 * implementation. Constants in an estimate match those in its effect (150 ritual progress, 100
 * life and 150 mana, 1 or 12 eroding stacks), so a change to one must be made to the other.
 * SkandalosBreath also destroys a card while it chooses its attack target.
 */
using System.Collections.Generic;


public class NoirgottsBless : Sorcery
{
    public NoirgottsBless()
    {
    }
    

    /// <summary>
    /// Prices finishing the caster's rituals. For each ritual, basic cast spend divided by its goal
    /// gives a per-point value, which is multiplied by the progress still missing, capped at the
    /// 150 that CastImpl adds. Example: spend 300, goal 600, progress 500 gives 300 / 600 *
    /// min(100, 150) = 50.
    /// </summary>
    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter AI = AI_Parameter.GetInstance();
        Caster caster = GetCaster();
        float remainingProgress = 0;
        float finishCost = 0;
        foreach (Card card in caster.m_ground.m_cards)
        {
            if (card.GetProperty().m_type == CardType.CT_Ritual)
            {
                // The cast to Ritual relies on every CT_Ritual card being a Ritual instance.
                remainingProgress = card.GetProperty().m_goal - ((Ritual)card).m_progress;
                finishCost += (AI.GetBasicCastSpend(card.GetProperty()) / card.GetProperty().m_goal) * Utils.Min(remainingProgress, 150f);
            }
        }
        gainValue += finishCost;
        return (int)Response.R_OK;
    }

    protected override void CastImpl()
    {
        List<Card> cards = new List<Card>();
        // Iterates a copy so the loop is not disturbed if ModProgress changes the ground's card
        // list.
        cards.AddRange(GetCaster().m_ground.m_cards);
        Ritual ritual = null;
        foreach (Card card in cards)
        {
            // Rituals are found here by class, not by card type as in the estimate.
            ritual = card as Ritual;
            if (ritual != null)
            {
                ritual.ModProgress(150f, this);
            }
        }

        base.CastImpl();
    }
    
}


public class Sacrifice : Sorcery
{
    public Sacrifice()
    {
    }
    

    /// <summary>
    /// The 100 life paid is converted into a mana-equivalent cost, and 150 per current ally is the
    /// mana CastImpl hands out. The cost is added even when losing the life is not allowed; in that
    /// case the life-danger priority is returned instead of R_OK.
    /// </summary>
    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter AI = AI_Parameter.GetInstance();
        AICasterWatcher watcher = GetCaster().m_aiWatcher;
        otherCost += AI.ManaLifeTransfer(AI.GetLifeInfluence(100, true), watcher.m_manaLifeTransferRate, true);

        bool allow = watcher.CheckAllowLoseLife(100, 0, false);
        if (allow)
        {
            gainValue += watcher.m_currentAllyAmount * 150;
            return (int)Response.R_OK;
        }
        else
        {
            return AI.SPELL_LIFEDANGER_PRIORITY;
        }
    }

    protected override void CastImpl()
    {
        GetCaster().LoseLifeBy(this, 100);
        Team team = GetCaster().m_team;
        List<Caster> casters = new List<Caster>();
        // Every caster in the battle is gathered. Living ones on the caster's team, the caster
        // included, gain 150 mana after the caster has lost its 100 life.
        GetHandler().m_battle.GetDescendantOfType<Caster>(ref casters);
        foreach (Caster caster in casters)
        {
            if (!caster.m_dead && caster.m_team == team)
            {
                caster.GainManaBy(this, 150);
            }
        }

        base.CastImpl();
    }
    
}


public class ShadowBolt : Sorcery
{
    public ShadowBolt()
    {
    }
    

    /// <summary>
    /// Values the single eroding stack that CycleImpl adds, using the watcher's assumed end round,
    /// then converts it from life into mana terms.
    /// </summary>
    public override int OnCycleCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter AI = AI_Parameter.GetInstance();
        AICasterWatcher watcher = GetCaster().m_aiWatcher;
        float erodingGain = AI.GetErodingGainValue(1, watcher.m_assumeEndTargetRound);
        erodingGain = AI.ManaLifeTransfer(erodingGain, watcher.m_manaLifeTransferRate, true);
        gainValue += erodingGain;
        return (int)Response.R_OK;
    }
    
    protected override void CycleImpl()
    {
        Caster target = GetTarget(TargetType.TT_Effect) as Caster;
        // An existing ShadowErodingEffect on the target is reused so stacks build on one
        // attachment. A new one is attached only when none exists.
        ShadowErodingEffect erodingEffect = target.GetAttachment<ShadowErodingEffect>();
        if (erodingEffect == null)
        {
            erodingEffect = new ShadowErodingEffect(this);
            target.AttachObject(erodingEffect);
        }
        erodingEffect.AddStack(1);

        base.CycleImpl();
    }
    
}


public class ShadowShrouding : Sorcery
{
    public ShadowShrouding()
    {
    }
    

    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter AI = AI_Parameter.GetInstance();
        AICasterWatcher watcher = GetCaster().m_aiWatcher;
        // Same valuation as ShadowBolt's cycle, but for the 12 stacks CastImpl adds.
        float erodingGain = AI.GetErodingGainValue(12, watcher.m_assumeEndTargetRound);
        erodingGain = AI.ManaLifeTransfer(erodingGain, watcher.m_manaLifeTransferRate, true);
        gainValue += erodingGain;
        return (int)Response.R_OK;
    }
    
    protected override void CastImpl()
    {
        Caster target = GetTarget(TargetType.TT_Effect) as Caster;
        ShadowErodingEffect erodingEffect = target.GetAttachment<ShadowErodingEffect>();
        if (erodingEffect == null)
        {
            erodingEffect = new ShadowErodingEffect(this);
            target.AttachObject(erodingEffect);
        }
        erodingEffect.AddStack(12);

        base.CastImpl();
    }
}


public class SkandalosBreath : Sorcery
{
    public SkandalosBreath()
    {
    }
    
    /// <summary>
    /// Looks for the first creature on the caster's ground that lacks Resilience, the card
    /// GetAttackTarget will destroy. If one is found, its basic cast spend is the cost and the
    /// freeze counts as gain. If none is found, the attack is priced as the caster's own life loss
    /// and the freeze as a further cost. The priority is then R_OK or the life-danger value plus
    /// the harmful-use penalty. With a creature found, atkCost stays 0 and 0 is returned.
    /// </summary>
    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        Caster caster = GetCaster();
        AI_Parameter AI = AI_Parameter.GetInstance();
        AICasterWatcher watcher = caster.m_aiWatcher;

        List<BattleObject> effectTars = new List<BattleObject>();
        effectTars.Add(caster);
        // The freeze is valued with the caster itself as the affected object.
        float effectValue = AI.GetEffectGainValue(CasterStatus.CS_FREEZE.ToString(),
                                                    1,
                                                    effectTars);
        // -1 marks that no creature was found.
        float needValue = -1;
        float atkCost = 0;
        foreach (Card card in caster.m_ground.m_cards)
        {
            if (card.GetProperty().m_type == CardType.CT_Creature
                && (card.CalcAbility() & CardAbility.CA_Resilience) == 0)
            {
                needValue = AI.GetBasicCastSpend(card.GetProperty());
                break;
            }
        }

        if (needValue == -1)
        {          
            atkCost = CalcAttack();
            otherCost += AI.ManaLifeTransfer(AI.GetLifeInfluence(atkCost, true), watcher.m_manaLifeTransferRate, true) + effectValue;
        }
        else
        {
            gainValue += effectValue;
            otherCost += needValue;
        }

        int prio = 0;
        if (atkCost > 0)
        {
            prio = watcher.CheckAllowLoseLife(atkCost, 0, false) ? (int)Response.R_OK :
                AI.SPELL_LIFEDANGER_PRIORITY;
            prio += AI.SPELL_OFNOUSE_HARMFUL_PRIORITY;
        }
        return prio;
    }
    
    /// <summary>
    /// Choosing the target has a side effect: the first non-Resilience creature on the caster's
    /// ground is destroyed here, and the target then comes from GetTarget. Without such a creature,
    /// the target is whatever TargetCaster returns for the caster.
    /// </summary>
    public override List<BattleObject> GetAttackTarget()
    {
        List<BattleObject> tars = new List<BattleObject>(1);
        Caster caster = GetCaster();
        Card selected = null;
        foreach (Card card in caster.m_ground.m_cards)
        {
            if (card.GetProperty().m_type == CardType.CT_Creature
                && (card.CalcAbility() & CardAbility.CA_Resilience) == 0)
            {
                selected = card;
                break;
            }
        }
        
        BattleObject target = null;
        if(selected == null)
        {
            target = caster.TargetCaster(this, TargetType.TT_Attack);  
        }
        else
        {
            selected.DestroyDirectly(this);
            target = GetTarget(TargetType.TT_Attack);
        }
        tars.Add(target);
        return tars;
    }
    
    protected override void AttackImpl(List<BattleObject> targets)
    {
        // The base attack is applied first. Afterwards each Caster among the targets gets
        // CS_FREEZE with value 1; other objects get nothing.
        base.AttackImpl(targets);
        
        foreach (BattleObject target in targets)
        {
            if (target is Caster)
            {
                (target as Caster).AddStatus(this, CasterStatus.CS_FREEZE, 1);
            }
        }
        
    }
    
    
}


public class SoulDevour : Sorcery
{
    public SoulDevour()
    {
    }

    /// <summary>
    /// Prices turning every creature not of race 3 into card 124. Per team, each such card adds the
    /// spend of 124 minus its own: gain for the caster's team, cost for the others. A second pass
    /// adds, per caster, 124's life / 50 times the one-round eroding value of all converted cards
    /// times that caster's assumed end round times its card count. Example: ratio 2, eroding 10,
    /// end round 3, 2 cards gives 120.
    /// </summary>
    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter AI = AI_Parameter.GetInstance();
        BattleHandler handler = GetHandler();
        Team team = GetCaster().m_team;
        PropertyField soulVessel = DB_Card.GetPropertyFieldByID(124);
        float soulCost = AI.GetBasicCastSpend(soulVessel);

        float outLifeRatio = soulVessel.m_life / 50f;

        int totalSoulCount = 0;
        int soulCount = 0;
        bool bHasConvertible = false;
        float conversionValue = 0;
        float allyTotalGain = 0;
        float enemyGain = 0;

        Dictionary<Caster, int> endRoundByCaster = new Dictionary<Caster, int>();
        Dictionary<Caster, int> soulCountByCaster = new Dictionary<Caster, int>();

        foreach (Team tm in handler.m_battle.m_teams)
        {
            //此玩家的所有卡
            foreach (Caster caster in tm.m_casters)
            {                
                foreach (Card card in caster.m_ground.m_cards)
                {
                    if (card.GetProperty().m_type == CardType.CT_Creature
                        && card.GetProperty().m_raceID != 3)//已经是灵魂就不成
                    {
                        bHasConvertible = true;
                        soulCount++;
                        conversionValue += soulCost - AI.GetBasicCastSpend(card.GetProperty());
                    }
                }
                // Only casters with at least one convertible card enter the dictionaries, so the
                // second pass skips the rest. soulCount resets per caster and conversionValue per
                // team.
                if (bHasConvertible)
                {
                    endRoundByCaster.Add(caster, caster.m_aiWatcher.m_assumeEndTargetRound);
                    soulCountByCaster.Add(caster, soulCount);
                }
                bHasConvertible = false;               
                totalSoulCount += soulCount;
                soulCount = 0;
            }            
            if (tm == team)
            {
                allyTotalGain += conversionValue;
            }
            else
            {
                enemyGain += conversionValue;   
            }

            conversionValue = 0;
        }
        float erodingValue = AI.GetErodingGainValue(totalSoulCount, 1);  
        
        foreach (KeyValuePair<Caster, int> pair in endRoundByCaster)
        {
            conversionValue = (outLifeRatio * erodingValue * pair.Value * soulCountByCaster[pair.Key]);
            if (pair.Key.m_team == team)
            {
                allyTotalGain += conversionValue;
            }
            else
            {
                enemyGain += conversionValue;
            }
        }

        gainValue += allyTotalGain;
        otherCost += enemyGain;
        return (int)Response.R_OK;
    }

    protected override void CastImpl()
    {       
        BattleHandler handler = GetHandler();
        // Cards are collected first and transferred afterwards, so no transfer runs while a ground
        // list is being iterated.
        List<Card> soulCards = new List<Card>();
        foreach (Caster caster in Macro.TraverseCaster(GetHandler(), GetCaster()))
        {
            foreach (Card card in caster.m_ground.m_cards)
            {
                if (card.GetProperty().m_type == CardType.CT_Creature
                    && card.GetProperty().m_raceID != 3)
                {
                    soulCards.Add(card);
                }
            }
        }

        foreach (Card card in soulCards)
        {
            // Each card is transferred on its own into ID 124, the same card the estimate prices.
            handler.TransferPermanent(124, new List<Card> { card }, this);
        }

        base.CastImpl();
    }
}
