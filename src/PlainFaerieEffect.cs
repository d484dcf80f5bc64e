/*
 * When attached to a Caster, this effect adds a modifier that raises the Caster's action gain by
 * 10; any other target disposes it, and switching it off detaches and clears the modifier.
 */
using UnityEngine;

public class PlainFaerieEffect : Effect
{
	private Modifier_Add m_modifier;

	public PlainFaerieEffect (BattleObject source, BattleObject parent)
		: base (source, parent)
	{
	}

	protected override void EffectOnImpl (BattleObject attachedTarget)
	{
		if (attachedTarget is Caster) {
			m_modifier = new Modifier_Add (ModifierType.MT_Caster_ActionGain, this, 10);
			m_modifier.SetTarget (attachedTarget);
		} else {
			Dispose ();
		}

	}
	protected override void EffectOffImpl (BattleObject attachedTarget)
	{
		m_modifier.DetachFromTarget (attachedTarget);
		m_modifier = null;
	}
}
