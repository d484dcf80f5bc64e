using System.Collections;
using UnityEngine;

/// <summary>
/// The settings page (MainPanel/VI_Setting): its menu of entries. "Tutorial" plays the battle
/// lessons again from the first one the player has not completed.
/// </summary>
public class Sprite_Setting : MonoBehaviour
{
	private GameObject m_menu;

	void Start()
	{
		m_menu = Instantiate(Resources.Load("Prefabs/Main/Setting/Menu") as GameObject, transform);
		Transform tutorial = m_menu.transform.Find("ScrollView/Table/Tutorial");
		if(tutorial != null)
			UIEventListener.Get(tutorial.gameObject).onClick = OnTutorialClicked;
	}

	private void OnTutorialClicked(GameObject go)
	{
		base.StartCoroutine(LoadTutorial(DirectorRoot.s_guide));
	}

	/// <summary>
	/// A guide that leads here says its last lines before the lesson loads.
	/// </summary>
	private IEnumerator LoadTutorial(GameObject guide)
	{
		while(guide != null)
			yield return null;
		MainGameRoot.s_gameData = null;
		MainGameRoot.LoadScene("Tutorial");
	}
}
