/// <summary>
/// An effect on a caster whose modifier sits on the caster's hand until the caster casts a spell
/// that ends it (any spell, unless the effect says otherwise).
/// </summary>
public abstract class NextCastEffect : Effect
{
    protected Modifier m_modifier;

    protected NextCastEffect(BattleObject source) : base(source)
    {
    }

    /// <summary>
    /// Does casting this card end the effect.
    /// </summary>
    protected virtual bool EndsWith(Card card)
    {
        return true;
    }

    protected override void EffectOnImpl(BattleObject attachedTarget)
    {
        Caster caster = attachedTarget as Caster;
        if (caster != null)
        {
            m_modifier.SetTarget(caster.m_hand);
            GetHandler().RegisterEvent(BattleEventType.BE_PostCast, this, OnCast, caster, caster);
        }
    }

    protected override void EffectOffImpl(BattleObject attachedTarget)
    {
        Caster caster = attachedTarget as Caster;
        if (caster != null)
        {
            m_modifier.DetachFromTarget(caster.m_hand);
            GetHandler().UnregisterEvent(BattleEventType.BE_PostCast, this, caster);
        }
    }

    private Response OnCast(BattleObject invoker, BattleEventDesc eventDesc, object data)
    {
        BattleEventDesc_CardUsing desc = eventDesc as BattleEventDesc_CardUsing;
        if (EndsWith(desc != null ? desc.m_usedCard : null))
        {
            DetachFromTarget((BattleObject)data);
        }
        return Response.R_OK;
    }
}
