/// <summary>
/// A character of the game: its name and portrait.
/// </summary>
public class CharacterField {
	public short m_id;
	public string m_name = "";
	public string m_resourceName = "";
	public string m_description = "";
}
