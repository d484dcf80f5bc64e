/// <summary>
/// While attached to a Caster, holds a Modifier_AddLimit of 20 on MT_Caster_DamageTaken that
/// targets it, and detaches and clears that modifier when the effect goes off. Any non-Caster
/// target disposes the effect immediately.
/// </summary>
public class ProtectionOfChigiEffect : Effect
{
	private Modifier_AddLimit m_modifier;
	public ProtectionOfChigiEffect(BattleObject source, BattleObject parent) : base(source, parent)
	{

	}

	protected override void EffectOnImpl(BattleObject attachedTarget)
	{
		if (attachedTarget is Caster)
		{

			m_modifier = new Modifier_AddLimit(ModifierType.MT_Caster_DamageTaken, this, 20f);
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
		m_modifier = null;
	}
}
