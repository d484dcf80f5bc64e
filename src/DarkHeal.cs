/// <summary>
/// DarkHeal heals the living ally with the most missing life, 240 on cast and 100 on cycle, and its
/// AI estimates value those same amounts through GetLifeInfluence and the caster's mana-life rate.
/// DarkHealEffect hooks each attached caster's turn start. Every time that caster begins a turn, it
/// loses 50 life and the caster the battle controller names as its target gains 50. Registration
/// happens per attached target in EffectOnImpl and is undone per target in EffectOffImpl.
/// </summary>
public class DarkHealEffect : Effect
{
    public DarkHealEffect(BattleObject source) : base(source)
    {

    }

    protected override void EffectOnImpl(BattleObject attachedTarget)
    {
        EventHandler OnBeginTurn = new EventHandler(StealBlood);
        GetHandler().RegisterEvent(BattleEventType.BE_OnBeginTurn, this, OnBeginTurn, attachedTarget);
    }

    protected override void EffectOffImpl(BattleObject attachedTarget)
    {
        GetHandler().UnregisterEvent(BattleEventType.BE_OnBeginTurn, this, attachedTarget);
    }

    Response StealBlood(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        Caster target = invoker as Caster;
        BattleHandler handler = GetHandler();
        // Does nothing when the invoker is not a Caster or the effect has no handler.
        if (target != null && handler != null)
        {
            target.LoseLifeBy(this, 50);
            handler.m_battleController.GetTarget(target).GainLifeBy(this, 50);
        }

        return Response.R_OK;
    }
}

public class DarkHeal : Sorcery
{
    public DarkHeal()
    {

    }

    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter aiP = AI_Parameter.GetInstance();
        AICasterWatcher watcher = GetCaster().m_aiWatcher;

        float darkHealValue = aiP.ManaLifeTransfer(aiP.GetLifeInfluence(240f), watcher.m_manaLifeTransferRate);

        gainValue += darkHealValue;

        return Macro.OK_RESULT;
    }

    public override int OnCycleCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter aiP = AI_Parameter.GetInstance();
        AICasterWatcher watcher = GetCaster().m_aiWatcher;

        float darkHealValue = aiP.ManaLifeTransfer(aiP.GetLifeInfluence(100f), watcher.m_manaLifeTransferRate);

        gainValue += darkHealValue;

        return Macro.OK_RESULT;
    }

    protected override void CastImpl()
    {
        Caster target = SelectLowLifeCaster();
        target.GainLifeBy(this, 240);

        base.CastImpl();
    }

    protected override void CycleImpl()
    {
        Caster target = SelectLowLifeCaster();
        target.GainLifeBy(this, 100);

        base.CycleImpl();
    }

    /// <summary>
    /// Scans only the caster's own team, skipping dead members, and picks the largest m_initLife
    /// minus m_life. The caster is the fallback when no one qualifies.
    /// </summary>
    Caster SelectLowLifeCaster()
    {
        BattleHandler handler = GetHandler();
        Caster caster = GetCaster();
        Caster res = caster;

        float damagedLife = 0;
        // Starting below every possible value lets the first living ally win even at zero damage
        // taken.
        float maxDamagedLife = float.MinValue;

        foreach (Team team in handler.m_battle.m_teams)
        {
            if (team == caster.m_team)
            {
                foreach (Caster sTarget in team.m_casters)
                {
                    if (!sTarget.m_dead)
                    {
                        damagedLife = sTarget.m_initLife - sTarget.m_life;
                        if (damagedLife > maxDamagedLife)
                        {
                            maxDamagedLife = damagedLife;
                            res = sTarget;
                        }
                        else if (damagedLife == maxDamagedLife)
                        {
                            // Ties go to the caster. A later ally with equal damage never
                            // displaces it, since that needs strictly more, and the caster
                            // displaces an earlier ally with equal damage. Example: caster and
                            // ally both missing 100 gives the caster.
                            if (sTarget == caster)
                            {
                                maxDamagedLife = damagedLife;
                                res = sTarget;
                            }
                        }
                    }
                }
            }
        }

        return res;
    }
}
