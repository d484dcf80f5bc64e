/// <summary>
/// Wounded: the caster holding it takes the given percent more damage.
/// </summary>
public class WoundedEffect : CasterPercentEffect
{
    public WoundedEffect(BattleObject source, float percent) : base(source, ModifierType.MT_Caster_DamageTaken, percent)
    {
    }
}
