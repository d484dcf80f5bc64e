using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle's mask in the Tutorial scene ("MaskTool"). It is a full-screen blocker drawn above
/// the battle: it dims all but the hole, shows the hint beside the hole and the speaker with a
/// line. A touch inside the hole goes through to what is under it; a tap on the mask dismisses a
/// waiting step; any other touch is held back.
/// </summary>
public class MaskTool : MonoBehaviour
{
	public enum TextPosition
	{
		Up,
		Down,
		Left,
		Right,
		UpLeft,
		UpRight,
		DownLeft,
		DownRight
	}

	/// <summary>
	/// What a hole uncovers: objects of the battle (with their children), or a fixed rectangle in
	/// screen space. m_name says what it is when no object is shown for it.
	/// </summary>
	public class HoleArea
	{
		public List<GameObject> m_targets = new List<GameObject>();
		public List<string> m_names = new List<string>();
		public bool m_isRect = false;
		public Vector3 m_center;
		public int m_width;
		public int m_height;
		// The margin around the targets, in pixels.
		public int m_extended;
	}

	private enum State
	{
		Empty,
		Blocking,
		Waiting,
		Hole,
		HoleWaiting
	}

	private State m_state = State.Empty;
	private HoleArea m_area;
	private VoidDelegate m_onFinish;
	private GameObject m_hole;
	private UILabel m_hint;
	private GameObject m_speaker;
	private UISprite m_portrait;
	private UILabel m_line;
	private Collider2D m_blocker;

	void Awake()
	{
		m_hole = transform.Find("Hole").gameObject;
		m_hint = transform.Find("Hole/Text").GetComponent<UILabel>();
		m_speaker = transform.Find("Speaker").gameObject;
		m_portrait = m_speaker.GetComponent<UISprite>();
		m_line = transform.Find("Speaker/Text").GetComponent<UILabel>();
		m_blocker = GetComponent<Collider2D>();
		SetupEmpty();
	}

	/// <summary>
	/// A hole the player must click inside (waiting false: the click goes through and onFinish
	/// runs), or one that only points something out (waiting true: a tap goes on).
	/// </summary>
	public void SetupHole(HoleArea area, string text, TextPosition textPos, bool waiting, VoidDelegate onFinish)
	{
		HideHole();
		m_area = area;
		m_state = waiting ? State.HoleWaiting : State.Hole;
		m_onFinish = onFinish;
		m_blocker.enabled = true;
		m_hole.SetActive(true);
		m_hint.text = text;
		string where = Describe(area);
		if(waiting)
			Debug.Log("Tutorial: look at " + where + " (text " + textPos + " of it); tap the mask (" + GetPath(transform) + ") to go on");
		else
			Debug.Log("Tutorial: click inside the hole (" + where + "; text " + textPos + " of it)");
	}

	/// <summary>
	/// Shows the speaker and the line; it stays until the conversation is cleared.
	/// </summary>
	public void SetupConversation(string portrait, string text)
	{
		HideHole();
		m_state = State.Blocking;
		m_blocker.enabled = true;
		m_speaker.SetActive(true);
		m_portrait.spriteName = portrait;
		m_line.text = text;
	}

	/// <summary>
	/// Waits for a tap anywhere, then clears the conversation and runs onFinish.
	/// </summary>
	public void SetupWaiting(VoidDelegate onFinish)
	{
		HideHole();
		m_state = State.Waiting;
		m_blocker.enabled = true;
		m_onFinish = onFinish;
		Debug.Log("Tutorial: tap the mask (" + GetPath(transform) + ") to go on");
	}

	/// <summary>
	/// Nothing shown, but the invisible mask holds every touch.
	/// </summary>
	public void SetupBlocking()
	{
		HideAll();
		m_state = State.Blocking;
		m_blocker.enabled = true;
	}

	/// <summary>
	/// Nothing shown and every touch goes through: the player plays freely.
	/// </summary>
	public void SetupEmpty()
	{
		HideAll();
		m_state = State.Empty;
		m_blocker.enabled = false;
	}

	/// <summary>
	/// A touch the mask took (it is drawn above everything while it blocks).
	/// </summary>
	void OnClick()
	{
		GameObject touched = UICamera.touchedObject;
		if(m_state == State.Waiting || m_state == State.HoleWaiting)
		{
			Finish();
		}
		else if(m_state == State.Hole && touched != null && touched != gameObject && IsInside(touched))
		{
			Finish();
			UICamera.Notify(touched, "OnClick", null);
		}
		else if(m_state == State.Hole && touched == gameObject && IsFullScreen(m_area))
		{
			// A hole over the whole screen: a touch on the empty space goes on.
			Finish();
		}
		else if(m_state == State.Hole && m_area.m_targets.Count == 0 && !m_area.m_isRect)
		{
			// A hole over nothing shown would hold the lesson for ever: a tap passes it.
			Finish();
		}
		else if(m_state != State.Empty)
		{
			Debug.Log("Tutorial: the mask holds this touch back");
		}
	}

	/// <summary>
	/// The step is over: the mask blocks until the next step sets it up, then onFinish runs
	/// (after a forwarded click, once the control has had it: the caller forwards first when it
	/// must).
	/// </summary>
	private void Finish()
	{
		VoidDelegate onFinish = m_onFinish;
		m_onFinish = null;
		HideAll();
		m_state = State.Blocking;
		if(onFinish != null)
			StartCoroutine(FinishNextFrame(onFinish));
	}

	private System.Collections.IEnumerator FinishNextFrame(VoidDelegate onFinish)
	{
		yield return null;
		onFinish();
	}

	/// <summary>
	/// A touched object is inside the hole when it is a target or under one; for a rectangle, when
	/// its box overlaps the rectangle (a touch on a large backdrop can land there).
	/// </summary>
	private bool IsInside(GameObject touched)
	{
		foreach(GameObject target in m_area.m_targets)
		{
			for(Transform t = touched.transform; t != null; t = t.parent)
			{
				if(target != null && t == target.transform)
					return true;
			}
		}
		if(!m_area.m_isRect)
			return false;
		UIWidget widget = touched.GetComponent<UIWidget>();
		Vector3 position = touched.transform.position;
		Vector3 scale = touched.transform.lossyScale;
		float halfWidth = (widget != null ? widget.width : 0) * scale.x * 0.5f;
		float halfHeight = (widget != null ? widget.height : 0) * scale.y * 0.5f;
		return System.Math.Abs(position.x - m_area.m_center.x) < halfWidth + m_area.m_width * 0.5f
			&& System.Math.Abs(position.y - m_area.m_center.y) < halfHeight + m_area.m_height * 0.5f;
	}

	private static bool IsFullScreen(HoleArea area)
	{
		return area.m_isRect && area.m_width >= Screen.width && area.m_height >= Screen.height;
	}

	private void HideHole()
	{
		m_hole.SetActive(false);
		m_area = null;
		m_onFinish = null;
	}

	private void HideAll()
	{
		HideHole();
		m_speaker.SetActive(false);
	}

	private string Describe(HoleArea area)
	{
		List<string> names = new List<string>(area.m_names);
		if(IsFullScreen(area))
			names.Add("anywhere: tap the mask (" + GetPath(transform) + ")");
		else if(area.m_isRect)
			names.Add("the area " + area.m_width + "x" + area.m_height + " at (" + area.m_center.x + ", " + area.m_center.y + ")" + DescribeRect());
		return names.Count > 0 ? string.Join(" + ", names.ToArray()) : "nothing";
	}

	/// <summary>
	/// The controls a touch in the rectangle can reach, the first few of them.
	/// </summary>
	private string DescribeRect()
	{
		List<string> names = new List<string>();
		foreach(Collider2D control in FindObjectsOfType<Collider2D>())
		{
			if(control.enabled && control.gameObject != gameObject && IsInside(control.gameObject))
				names.Add(GetPath(control.transform));
		}
		int count = names.Count;
		if(count > 3)
			names.RemoveRange(3, count - 3);
		return count > 0 ? ": " + string.Join(", ", names.ToArray()) + (count > 3 ? ", ..." : "") : "";
	}

	public static string GetPath(Transform t)
	{
		string path = t.gameObject.name;
		for(Transform parent = t.parent; parent != null; parent = parent.parent)
			path = parent.gameObject.name + "/" + path;
		return path;
	}
}
