/*
 * Keeps the character table in a static map that is loaded on first use of CharacterMap.
 * UninitializeDB drops it, so the next access reloads it.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// The characters table, loaded from Resources "Data/CharacterData" as { "<id>": CharacterField }.
/// </summary>
public static class DB_Character {
	static Dictionary<short, CharacterField> s_characterMap;

	public static Dictionary<short, CharacterField> CharacterMap {
		get {
			if(s_characterMap == null)
				InitializeDB();
			return s_characterMap;
		}
	}

	public static void InitializeDB() {
		TextAsset l_text = Resources.Load("Data/CharacterData") as TextAsset;
		// A missing asset or a null parse leaves an empty map, never null.
		s_characterMap = l_text != null ? JsonConvert.DeserializeObject<Dictionary<short, CharacterField>>(l_text.text) : null;
		if(s_characterMap == null)
			s_characterMap = new Dictionary<short, CharacterField>();
	}

	public static void UninitializeDB() {
		s_characterMap = null;
	}
}
