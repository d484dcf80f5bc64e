/// <summary>
/// On which object a visual effect is played (EffectDesc.m_targetType).
/// </summary>
public enum EffectTarget
{
    ETT_Target,
    ETT_Source,
}
