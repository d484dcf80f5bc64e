/// <summary>
/// How a visual effect is played (EffectDesc.m_style, tuned by m_styleParam).
/// </summary>
public enum EffectPlayStyle
{
    EPS_Normal,
}
