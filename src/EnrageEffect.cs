/// <summary>
/// Enrage: the attack of every card of the caster holding it rises by the given percent.
/// </summary>
public class EnrageEffect : CasterPercentEffect
{
    public EnrageEffect(BattleObject source, float percent) : base(source, ModifierType.MT_Card_CalcAttack, percent)
    {
    }
}
