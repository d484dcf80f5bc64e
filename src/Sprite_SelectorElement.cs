using UnityEngine;

/// <summary>
/// One character of the character selector's grid (CharacterSelector/Scroll/Grid): the template
/// of the character it offers.
/// </summary>
public class Sprite_SelectorElement : MonoBehaviour
{
	public CharacterField m_field;

	public CharacterField GetField()
	{
		return this.m_field;
	}
}
