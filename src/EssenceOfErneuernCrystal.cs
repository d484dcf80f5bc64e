/// <summary>
/// Casting costs the caster 200 life. The AI estimate books that life as otherCost and returns
/// SPELL_LIFEDANGER_PRIORITY instead of OK when the watcher does not allow losing 200.
/// </summary>
public class EssenceOfErneuernCrystal : Sorcery
{
    public EssenceOfErneuernCrystal()
    {
    }

    public override int OnCastCalculate(ref float manaCost, ref float actionCost, ref float otherCost, ref float gainValue)
    {
        AI_Parameter aiP = AI_Parameter.GetInstance();
        AICasterWatcher watcher = GetCaster().m_aiWatcher;

        float cost = aiP.ManaLifeTransfer(aiP.GetLifeInfluence(200f), watcher.m_manaLifeTransferRate);
        otherCost += cost;

        return watcher.CheckAllowLoseLife(200f) ? Macro.OK_RESULT : aiP.SPELL_LIFEDANGER_PRIORITY;
    }

    protected override void CastImpl()
    {
        GetCaster().LoseLifeBy(this, 200);

        base.CastImpl();
    }
}
