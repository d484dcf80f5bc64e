/// <summary>
/// The moment of a card or passive that a visual effect is played for (the key of EffectDescMap).
/// </summary>
public enum EffectType
{
    ET_ToAttack,
}
