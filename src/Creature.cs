/// <summary>
/// A permanent that attacks its caster's target in each creature attack stage, losing 50 life each
/// time, and dies into the pile at zero life.
/// </summary>
public class Creature : Card
{
    public const float ATTACK_LIFE_COST = 50f;

    public Creature() : base()
    {
    }

    /// <summary>
    /// The creature attack of one round.
    /// </summary>
    public Response CreatureAttack()
    {
        if (!m_activated || !IsAvailable())
        {
            return Response.R_UNAVAILABLE;
        }
        Response response = Attack();
        if (GetActivated())
        {
            ModLifeBy(this, -ATTACK_LIFE_COST, NumericType.NT_Lose);
        }
        return response;
    }
}
