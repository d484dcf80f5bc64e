using System.Collections;
using UnityEngine;

/// <summary>
/// A particle effect played under a UI object. It removes itself after m_duration seconds and
/// then calls back; with no duration it plays until it is destroyed.
/// </summary>
public class UIParticle : MonoBehaviour {
	public float m_duration = 0f;
	VoidDelegate m_onFinish;

	public static UIParticle Play(string prefabPath, Transform parent) {
		return Play(prefabPath, parent, null);
	}

	public static UIParticle Play(string prefabPath, Transform parent, VoidDelegate onFinish) {
		GameObject l_prefab = Resources.Load<GameObject>(prefabPath);
		if(l_prefab == null || parent == null)
			return null;
		UIParticle l_particle = UITools.AddGameObject(l_prefab, parent).GetComponent<UIParticle>();
		l_particle.m_onFinish = onFinish;
		Debug.Log("Effect " + prefabPath + " under " + parent.name);
		return l_particle;
	}

	IEnumerator Start() {
		if(m_duration <= 0f)
			yield break;
		yield return new WaitForSeconds(m_duration);
		Destroy(gameObject);
		if(m_onFinish != null)
			m_onFinish();
	}
}
