/*
 * Each turn pass drains 100 life from every target through LoseLifeBy, after the base turn
 * handling runs. Attaching it to anything other than a Caster disposes the effect at once.
 */
using System.Collections.Generic;

public class CursedDishNerfEffect : Effect
{
	public CursedDishNerfEffect(BattleObject source, BattleObject parent) : base(source, parent)
	{

	}

	protected override void EffectOnImpl(BattleObject attachedTarget)
	{
		if (attachedTarget is Caster)
		{

		}
		else
		{
			Dispose();
		}
	}

	protected override void EffectOffImpl(BattleObject attachedTarget) { }

	protected override void TurnPassImpl()
	{
		base.TurnPassImpl();
		// Loops over a snapshot so LoseLifeBy never runs while m_targets itself is being
		// enumerated.
		List<BattleObject> list = new List<BattleObject>(m_targets);
		foreach (Caster t in list)
		{

			t.LoseLifeBy(this, 100f);

		}
	}

}
