/// <summary>
/// Revenge: the caster's next attackable spell gains the given attack; casting one ends it.
/// </summary>
public class RevengeEffect : NextCastEffect
{
    public RevengeEffect(BattleObject source, float attack) : base(source)
    {
        m_modifier = new Modifier_Add(ModifierType.MT_Card_CalcAttack, this, attack);
        m_modifier.m_checkDelegate = IsAttackable;
    }

    private bool IsAttackable(BattleObject bo, ModifierType type)
    {
        Card card = bo as Card;
        return card != null && card.GetProperty().m_attackable;
    }

    protected override bool EndsWith(Card card)
    {
        return IsAttackable(card, ModifierType.MT_Card_CalcAttack);
    }

    public override object[] GetInsteadUnits()
    {
        return new object[] { ((Modifier_Add)m_modifier).AddNumber };
    }
}
