using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// The player's set-up of one character: its name and its deck of card ids.
/// </summary>
public class CharacterData {
	public short ID;
	public string Nickname = "";
	public List<int> m_deck = new List<int>();
	public bool m_invalidDeck;

	// the character's template id, the key of DB_Character
	[JsonIgnore]
	public short TID {
		get { return ID; }
	}

	// the points put into each talent
	public TalentData Talent = new TalentData();

	// the talent points not yet put into a talent: those gained at each level above the first
	[JsonIgnore]
	public int RemainPoints {
		get {
			CharacterIDData l_idData;
			MainGameRoot.s_playerData.CharacterIDData.TryGetValue(ID, out l_idData);
			return (l_idData != null ? (l_idData.m_level - 1) * DB_Curve.GetPointGainPerLevel() : 0) - Talent.GetTotalPoints();
		}
	}

	/// <summary>
	/// The attributes the talents give: each element's power from its talent level, and the ring
	/// slot once its talent is learnt. A null talent means this character's own.
	/// </summary>
	public CharacterAttribute ConvertTalentToAttribute(TalentData talent) {
		TalentData l_talent = talent ?? Talent;
		CharacterAttribute l_attr = new CharacterAttribute();
		l_attr.m_naturePower = l_talent.GetLevel(TalentData.NaturePower);
		l_attr.m_firePower = l_talent.GetLevel(TalentData.NaturePower + 1);
		l_attr.m_earthPower = l_talent.GetLevel(TalentData.NaturePower + 2);
		l_attr.m_waterPower = l_talent.GetLevel(TalentData.NaturePower + 3);
		l_attr.m_darkPower = l_talent.GetLevel(TalentData.NaturePower + 4);
		l_attr.m_ring = l_talent.GetLevel(TalentData.Ring);
		return l_attr;
	}
}
