using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Keeps the screen guides of the Main scene. Each entry into the scene starts one guide, the first
/// in the order of PlayerData.Flags whose flag the player has not set yet, so every guide begins
/// on the screen a fresh entry shows (a guide destroys itself at its end). Each guide object is a
/// child of this one, so it is a grandchild of "UI Root" as the guides expect.
/// </summary>
public class DirectorRoot : MonoBehaviour
{
	private const string FlagPrefix = "PF_Director_";

	/// <summary>
	/// The guide playing now (null, as a destroyed object is, when none plays).
	/// </summary>
	public static GameObject s_guide;

	/// <summary>
	/// Sets the player's flag; with save it is also kept by the server, so the guide does not run
	/// again on the next entry into the Main scene.
	/// </summary>
	public static void CompleteDirector(PlayerData.Flags flag, bool save = true)
	{
		PlayerData playerData = MainGameRoot.s_playerData;
		playerData.SetFlag(flag);
		if (save && !ServerFactory.GetServer().RequestSetFlag(playerData.PlayerGuid, flag))
		{
			Debug.Log(string.Concat("The server did not keep ", flag.ToString(), ": ", ServerFactory.GetServer().m_lastRequestMessage.ToString()));
		}
	}

	private void Start()
	{
		base.StartCoroutine(this.PlayDirectors());
	}

	private IEnumerator PlayDirectors()
	{
		// The guides lead through the player's character and its menus: a player with no
		// character yet is not guided.
		if (MainGameRoot.s_playerData == null || MainGameRoot.s_playerData.CurrentCharacter == null)
		{
			yield break;
		}
		foreach (PlayerData.Flags flag in Enum.GetValues(typeof(PlayerData.Flags)))
		{
			string name = flag.ToString();
			if (!name.StartsWith(DirectorRoot.FlagPrefix) || MainGameRoot.s_playerData.HasFlag(flag))
			{
				continue;
			}
			GameObject guide = new GameObject("Guide");
			DirectorRoot.s_guide = guide;
			guide.transform.SetParent(base.transform, false);
			Debug.Log(string.Concat("Guide: ", name.Substring(DirectorRoot.FlagPrefix.Length)));
			guide.AddComponent(Type.GetType(string.Concat("Director_", name.Substring(DirectorRoot.FlagPrefix.Length))));
			yield break;
		}
	}
}
