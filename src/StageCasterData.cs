using System.Collections.Generic;

/// <summary>
/// One caster of a stage's battle: its side, its start values and its deck. The player's slot
/// takes its name and deck from the player's current character when it has a deck.
/// </summary>
public class StageCasterData
{
    public bool m_isPlayer;
    // 0 is the player's team, 1 the rivals.
    public int m_team;
    public short m_characterID;
    public string m_name = "";
    public float m_life = 1000f;
    public float m_mana = 300f;
    public float m_action = 300f;
    public List<int> m_deck = new List<int>();
}
