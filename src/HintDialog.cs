using UnityEngine;

/// <summary>
/// A description box over the screen; a click closes it and calls back.
/// </summary>
public class HintDialog : MonoBehaviour {
	VoidDelegate m_onClose;

	public static void Show(string text, VoidDelegate onClose) {
		GameObject l_prefab = Resources.Load<GameObject>("Prefabs/Main/Common/Hints");
		GameObject l_hint = UITools.AddGameObject(l_prefab, GameObject.Find("UI Root").transform);
		l_hint.GetComponent<HintDialog>().m_onClose = onClose;
		l_hint.transform.Find("Description/Text").GetComponent<UILabel>().text = text;
	}

	void OnClick() {
		UITools.RemoveGameObject(gameObject);
		if(m_onClose != null)
			m_onClose();
	}
}
