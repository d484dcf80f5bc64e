using UnityEngine;

/// <summary>
/// The main menu (MainOptions): Option01..06 each show one page of MainPanel, in the panel's
/// child order, and hide the others.
/// </summary>
public class Sprite_MainMenu : MonoBehaviour {
	Transform m_mainPanel;

	void Awake() {
		m_mainPanel = transform.parent.Find("MainPanel");
		for(int i = 0;i < transform.childCount;i++)
			transform.GetChild(i).GetComponent<UIEventListener>().onClick += OnOptionClicked;
	}

	void OnOptionClicked(GameObject go) {
		int l_page = go.transform.GetSiblingIndex();
		for(int i = 0;i < m_mainPanel.childCount;i++)
			m_mainPanel.GetChild(i).gameObject.SetActive(i == l_page);
	}
}
