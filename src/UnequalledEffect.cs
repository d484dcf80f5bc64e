/// <summary>
/// Incarnation: the caster or permanent holding it takes no damage.
/// </summary>
public class UnequalledEffect : Effect
{
    public UnequalledEffect(BattleObject source) : base(source)
    {
    }

    protected override void EffectOnImpl(BattleObject attachedTarget)
    {
        GetHandler().RegisterEvent(BattleEventType.BE_PreLifeChange, this, PreventDamage, attachedTarget, attachedTarget);
    }

    protected override void EffectOffImpl(BattleObject attachedTarget)
    {
        GetHandler().UnregisterEvent(BattleEventType.BE_PreLifeChange, this, attachedTarget);
    }

    private Response PreventDamage(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        BattleEventDesc_LifeChange desc = eventDesc as BattleEventDesc_LifeChange;
        // Only a loss (a negative amount) of damage type is cancelled, and only when the invoker
        // is the object passed as data; a heal or a non-damage loss passes unchanged, while a
        // damage change of -30 becomes 0.
        if (invoker == data && desc != null && desc.m_currAmount < 0 && Macro.IsNumericType(desc.m_type, NumericType.NT_Damage))
        {
            desc.m_currAmount = 0;
            desc.AddAffecter(this, Response.R_OK);
        }
        // R_OK comes back whether or not the amount was zeroed.
        return Response.R_OK;
    }
}
