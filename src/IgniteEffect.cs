/// <summary>
/// Ignites permanents: at the beginning of every caster's turn each card it is on takes 50 damage
/// (DB_EffectData), until the effect ends.
/// </summary>
public class IgniteEffect : Effect
{
    public const float DAMAGE = 50f;

    public IgniteEffect(BattleObject source) : base(source)
    {
        SetTurnPass(BattleEventType.BE_OnBeginTurn, null);
    }

    protected override void TurnPassImpl()
    {
        foreach (BattleObject target in m_targets.ToArray())
        {
            if (target is Card)
            {
                target.ModLifeBy(this, -DAMAGE, NumericType.NT_Damage);
            }
        }
    }
}
