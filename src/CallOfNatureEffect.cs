/// <summary>
/// Call of Nature: the caster's next creature spell costs 150 less; casting one ends it.
/// </summary>
public class CallOfNatureEffect : NextCastEffect
{
    public CallOfNatureEffect(BattleObject source) : base(source)
    {
        m_modifier = new Modifier_Sub(ModifierType.MT_Card_CalcCost, this, 150f);
        m_modifier.m_checkDelegate = IsCreature;
    }

    private bool IsCreature(BattleObject bo, ModifierType type)
    {
        Card card = bo as Card;
        return card != null && card.GetProperty().m_type == CardType.CT_Creature;
    }

    protected override bool EndsWith(Card card)
    {
        return IsCreature(card, ModifierType.MT_Card_CalcCost);
    }
}
