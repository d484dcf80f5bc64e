using System.Collections;
using UnityEngine;

/// <summary>
/// Tells a tap from a long press: held for c_longPressSeconds it reports a long press (and the
/// release that follows is no tap); released sooner, the click reports a tap.
/// </summary>
public class LongPressListener : MonoBehaviour {
	const float c_longPressSeconds = 0.8f;

	public GameObjectDelegate m_onClick;
	public GameObjectDelegate m_onLongPress;

	bool m_pressed;
	bool m_longPressed;
	int m_pressCount;

	void OnPress(bool pressed) {
		m_pressed = pressed;
		if(pressed) {
			m_longPressed = false;
			StartCoroutine(WaitLongPress(++m_pressCount));
		}
	}

	IEnumerator WaitLongPress(int pressCount) {
		yield return new WaitForSeconds(c_longPressSeconds);
		// only the press still held fires; a release and a new press start over
		if(m_pressed && pressCount == m_pressCount) {
			m_longPressed = true;
			if(m_onLongPress != null)
				m_onLongPress(gameObject);
		}
	}

	void OnClick() {
		if(m_longPressed) {
			m_longPressed = false;
			return;
		}
		if(m_onClick != null)
			m_onClick(gameObject);
	}
}
