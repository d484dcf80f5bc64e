using System.Collections;
using UnityEngine;

/// <summary>
/// A word that flies up over a revealed card ("Rare", "Miracle", "Legendary") and goes away.
/// </summary>
public class Sprite_EmitWord : MonoBehaviour {
	public void Begin(string word, float seconds) {
		GetComponent<UILabel>().text = word;
		StartCoroutine(End(seconds));
	}

	IEnumerator End(float seconds) {
		yield return new WaitForSeconds(seconds);
		Destroy(gameObject);
	}
}
