/// <summary>
/// Demon Power: the attack of the holder's cards rises by the given percent, and the holder loses
/// that much life whenever it casts a spell.
/// </summary>
public class PowerOfDemonEffect : Effect
{
    private Modifier_AddPercentage m_modifier;
    private float m_amount;

    public PowerOfDemonEffect(BattleObject source, float amount) : base(source)
    {
        m_amount = amount;
        m_modifier = new Modifier_AddPercentage(ModifierType.MT_Card_CalcAttack, this, amount / 100f);
    }

    protected override void EffectOnImpl(BattleObject attachedTarget)
    {
        if (attachedTarget is Caster)
        {
            m_modifier.SetTarget(attachedTarget);
            GetHandler().RegisterEvent(BattleEventType.BE_PostCast, this, OnCast, attachedTarget, attachedTarget);
        }
    }

    protected override void EffectOffImpl(BattleObject attachedTarget)
    {
        m_modifier.DetachFromTarget(attachedTarget);
        GetHandler().UnregisterEvent(BattleEventType.BE_PostCast, this, attachedTarget);
    }

    private Response OnCast(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        ((Caster)data).LoseLifeBy(this, m_amount);
        return Response.R_OK;
    }

    public override object[] GetInsteadUnits()
    {
        return new object[] { m_amount };
    }
}
