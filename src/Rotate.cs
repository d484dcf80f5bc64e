using UnityEngine;

/// <summary>
/// Turns a transform about an axis by an angle over some seconds, then calls back.
/// </summary>
public class Rotate : MonoBehaviour {
	public enum Method {
		Linear,
		// fast at first, slowing to a stop
		Damping_Type1,
	}

	Vector3 m_axis;
	float m_angle;
	float m_delay;
	float m_duration;
	float m_time;
	Method m_method;
	Quaternion m_from;
	GameObjectDelegate m_onFinish;

	public static Rotate Begin(Transform target, Vector3 axis, float angle, float delay, float duration, Method method, GameObjectDelegate onFinish) {
		Rotate l_rotate = target.gameObject.AddComponent<Rotate>();
		l_rotate.m_axis = axis;
		l_rotate.m_angle = angle;
		l_rotate.m_delay = delay;
		l_rotate.m_duration = duration;
		l_rotate.m_method = method;
		l_rotate.m_from = target.localRotation;
		l_rotate.m_onFinish = onFinish;
		return l_rotate;
	}

	void Update() {
		m_time += Time.deltaTime;
		float l_t = m_duration > 0f ? Mathf.Clamp01((m_time - m_delay) / m_duration) : 1f;
		if(m_method == Method.Damping_Type1)
			l_t = 1f - (1f - l_t) * (1f - l_t);
		transform.localRotation = m_from * Quaternion.AngleAxis(m_angle * l_t, m_axis);
		if(l_t >= 1f) {
			Destroy(this);
			if(m_onFinish != null)
				m_onFinish(gameObject);
		}
	}
}
