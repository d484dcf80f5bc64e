using System.Collections;
using UnityEngine;

/// <summary>
/// A short message over the screen that goes away by itself.
/// </summary>
public class Tooltips : MonoBehaviour {
	public static void Show(string text, float seconds) {
		GameObject l_prefab = Resources.Load<GameObject>("Prefabs/Main/Common/Tooltips");
		GameObject l_tip = UITools.AddGameObject(l_prefab, GameObject.Find("UI Root").transform);
		l_tip.transform.Find("Label").GetComponent<UILabel>().text = text;
		l_tip.GetComponent<Tooltips>().StartCoroutine(l_tip.GetComponent<Tooltips>().Hide(seconds));
	}

	IEnumerator Hide(float seconds) {
		yield return new WaitForSeconds(seconds);
		Destroy(gameObject);
	}
}
