/// <summary>
/// A price or an amount in the two in-game currencies.
/// </summary>
public class Currency {
	public int m_gold;
	public int m_stone;

	public bool EqualTo(Currency other) {
		return other != null && m_gold == other.m_gold && m_stone == other.m_stone;
	}
}
