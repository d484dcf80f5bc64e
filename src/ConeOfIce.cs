/// <summary>
/// ConeOfIce is a sorcery whose attack gains 100 while its target is frozen. It listens to status
/// changes so its displayed status is refreshed whenever freeze may come or go. The listener is
/// registered in OnBorn and removed in OnTerminate.
/// </summary>
public class ConeOfIce: Sorcery
{
    public ConeOfIce(): base()
    {

    }

    protected override void OnBorn()
    {
        base.OnBorn();

        // The attack bonus depends on the target's freeze status, so every status change
        // invalidates the UI status.
        GetHandler().RegisterEvent(BattleEventType.BE_Caster_AfterStatusChange, this, new EventHandler(CheckFreeze));
    }

    protected override void OnTerminate()
    {
        base.OnTerminate();

        GetHandler().UnregisterEvent(BattleEventType.BE_Caster_AfterStatusChange, this);
    }

    private Response CheckFreeze(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        InvalidateUIStatus();

        return Response.R_OK;
    }

    public override float GetAttack()
    {
        float attack = base.GetAttack();

        if (GetTarget().CheckHasStatus(CasterStatus.CS_FREEZE))
        {
            attack += 100.0f;
        }

        return attack;
    }
}
