/// <summary>
/// Meditation: the caster's next spell costs the given mana less; the next cast ends it.
/// </summary>
public class LowerManaEffect : NextCastEffect
{
    public LowerManaEffect(BattleObject source, float mana) : base(source)
    {
        m_modifier = new Modifier_Sub(ModifierType.MT_Card_CalcCost, this, mana);
    }

    public override object[] GetInsteadUnits()
    {
        return new object[] { ((Modifier_Sub)m_modifier).SubNumber };
    }
}
