/// <summary>
/// What a card aims at its target for: an attack can be taken by a blocker, an effect is not.
/// </summary>
public enum TargetType
{
    TT_Attack,
    TT_Effect,
}
