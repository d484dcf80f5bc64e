/// <summary>
/// The place of banished cards and of cards that could be neither cast nor cycled; they rarely leave.
/// </summary>
public class Nether : Place
{
    public Nether(Caster caster) : base(caster, BattlePlace.BP_Nether)
    {
    }
}
