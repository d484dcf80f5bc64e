/// <summary>
/// Cycling costs the caster 100 life. The AI estimate adds that life, converted at the caster's
/// mana-life rate, to otherCost and returns SPELL_LIFEDANGER_PRIORITY when the watcher forbids
/// losing 100.
/// </summary>
public class EssenceOfTheDark : Sorcery
{
    public EssenceOfTheDark()
    {
    }

    public override int OnCycleCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter aiP = AI_Parameter.GetInstance();
        AICasterWatcher watcher = GetCaster().m_aiWatcher;

        float cost = aiP.ManaLifeTransfer(aiP.GetLifeInfluence(100f), watcher.m_manaLifeTransferRate);
        otherCost += cost;

        return watcher.CheckAllowLoseLife(100f) ? Macro.OK_RESULT : aiP.SPELL_LIFEDANGER_PRIORITY;
    }

    protected override void CycleImpl()
    {
        GetCaster().LoseLifeBy(this, 100);

        base.CycleImpl();
    }
}
