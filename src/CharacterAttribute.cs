/// <summary>
/// A character's attributes as its talents make them: the power of each element and the number
/// of unlocked ring slots (0 while the ring slot is locked).
/// </summary>
public class CharacterAttribute
{
	public short m_naturePower;

	public short m_firePower;

	public short m_earthPower;

	public short m_waterPower;

	public short m_darkPower;

	public short m_ring;
}
