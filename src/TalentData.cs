using System.Collections.Generic;

/// <summary>
/// The points a character has put into each talent. The talents are in the order of the talent
/// page: life maximum, action recovery, the power of nature, fire, earth, water and dark, and the
/// ring slot.
/// </summary>
public class TalentData
{
	public const int Life = 0;

	public const int ActionRecovery = 1;

	public const int NaturePower = 2;

	public const int Ring = 7;

	public const int Count = 8;

	public const short MaxLevel = 10;

	/// <summary>
	/// The ring slot can be learnt only after this many points are in the other talents.
	/// </summary>
	public const int RingPrerequisite = 20;

	public List<short> m_levels = new List<short>();

	public int GetTotalPoints()
	{
		int total = 0;
		foreach (short level in this.m_levels)
		{
			total += level;
		}
		return total;
	}

	public short GetLevel(int index)
	{
		return (index >= 0 && index < this.m_levels.Count ? this.m_levels[index] : (short)0);
	}

	/// <summary>
	/// Puts one point into a talent. False when the talent is at its maximum or, for the ring slot,
	/// when the other talents do not hold enough points yet.
	/// </summary>
	public bool AddLevel(int index)
	{
		if (index < 0 || index >= TalentData.Count || this.GetLevel(index) >= TalentData.MaxLevel)
		{
			return false;
		}
		if (index == TalentData.Ring && (this.GetLevel(index) > 0 || this.GetTotalPoints() < TalentData.RingPrerequisite))
		{
			return false;
		}
		while (this.m_levels.Count <= index)
		{
			this.m_levels.Add(0);
		}
		this.m_levels[index]++;
		return true;
	}
}
