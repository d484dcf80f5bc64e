using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The overlay a screen guide draws over the main menus. It darkens the screen except for one
/// hole, shows a hint beside the hole, and shows a speaker with a line of text. The mask itself is
/// the full-screen blocker: a tap on it dismisses a waiting step, while a click inside a hole goes
/// through to the control below and then moves the guide on.
/// </summary>
public class MaskToolMain : MonoBehaviour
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

	private enum State
	{
		Empty,
		Blocking,
		Hole,
		HoleWaiting,
		Waiting
	}

	/// <summary>
	/// The hint is placed this far beyond the edge of the hole.
	/// </summary>
	private const float TextMargin = 40f;

	private const int ScreenSize = 3000;

	private const int Depth = 1000;

	private State m_state;

	private Vector3 m_center;

	private int m_width;

	private int m_height;

	private VoidDelegate m_onFinish;

	private UIWidget m_hole;

	/// <summary>
	/// The full-screen collider drawn above the menus: while it is on, every touch comes to the mask.
	/// </summary>
	private Collider2D m_blocker;

	private UILabel m_hint;

	private GameObject m_conversation;

	private UISprite m_portrait;

	private UILabel m_line;

	/// <summary>
	/// The controls inside the current hole, whose clicks move the guide on.
	/// </summary>
	private List<GameObject> m_hooked = new List<GameObject>();

	/// <summary>
	/// Builds the overlay as a child of the guide, at its origin with scale 1, so hole centres in
	/// the guide's space are the mask's own.
	/// </summary>
	public static MaskToolMain Initialize(Transform parent)
	{
		GameObject mask = new GameObject("Mask");
		mask.transform.SetParent(parent, false);
		mask.transform.localPosition = Vector3.zero;
		mask.transform.localScale = Vector3.one;
		UIWidget blocker = mask.AddComponent<UIWidget>();
		blocker.width = MaskToolMain.ScreenSize;
		blocker.height = MaskToolMain.ScreenSize;
		blocker.depth = MaskToolMain.Depth;
		MaskToolMain tool = mask.AddComponent<MaskToolMain>();
		tool.m_blocker = mask.AddComponent<BoxCollider2D>();
		tool.m_hole = MaskToolMain.AddChild(mask.transform, "Hole").AddComponent<UIWidget>();
		tool.m_hint = MaskToolMain.AddChild(tool.m_hole.transform, "Hint").AddComponent<UILabel>();
		tool.m_conversation = MaskToolMain.AddChild(mask.transform, "Conversation");
		tool.m_portrait = MaskToolMain.AddChild(tool.m_conversation.transform, "Portrait").AddComponent<UISprite>();
		tool.m_line = MaskToolMain.AddChild(tool.m_conversation.transform, "Text").AddComponent<UILabel>();
		tool.SetupEmpty();
		return tool;
	}

	private static GameObject AddChild(Transform parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent, false);
		return child;
	}

	/// <summary>
	/// The player must click the control inside the hole: that click goes through to the control
	/// and then onFinish runs. A tap on the mask itself is held back.
	/// </summary>
	public void SetupHole(Vector3 center, int width, int height, string text, MaskToolMain.TextPosition textPos, VoidDelegate onFinish)
	{
		this.ShowHole(center, width, height, text, textPos);
		this.SetState(State.Hole);
		this.m_onFinish = onFinish;
		string inside = this.DescribeHole();
		foreach (GameObject go in this.m_hooked)
		{
			UIEventListener.Get(go).onClick += new UIEventListener.VoidDelegate(this.OnHoleClick);
		}
		Debug.Log(this.m_hooked.Count > 0 ? string.Concat("Guide: click inside the hole (", inside, ")") : string.Concat("Guide: the hole covers nothing; tap the mask (", this.GetPath(), ") to go on"));
	}

	/// <summary>
	/// The hole only points something out: a tap on the mask dismisses it and onFinish runs.
	/// </summary>
	public void SetupHoleWaiting(Vector3 center, int width, int height, string text, MaskToolMain.TextPosition textPos, VoidDelegate onFinish)
	{
		this.ShowHole(center, width, height, text, textPos);
		this.SetState(State.HoleWaiting);
		this.m_onFinish = onFinish;
		Debug.Log(string.Concat("Guide: look at ", this.DescribeHole(), "; tap the mask (", this.GetPath(), ") to go on"));
		this.m_hooked.Clear();
	}

	/// <summary>
	/// Shows the speaker and the line, then goes straight on: the guide always follows a line with a
	/// waiting step, which holds it on screen until a tap.
	/// </summary>
	public void SetupConversation(string portrait, string text, VoidDelegate onFinish)
	{
		this.HideAll();
		this.SetState(State.Blocking);
		this.m_conversation.SetActive(true);
		this.m_portrait.spriteName = portrait;
		this.m_line.text = text;
		onFinish();
	}

	/// <summary>
	/// Waits for a tap anywhere, then closes the conversation and runs onFinish.
	/// </summary>
	public void SetupWaiting(VoidDelegate onFinish)
	{
		this.SetState(State.Waiting);
		this.m_onFinish = onFinish;
		Debug.Log(string.Concat("Guide: tap the mask (", this.GetPath(), ") to go on"));
	}

	/// <summary>
	/// Hides the overlay during a timed pause; with block the invisible mask still holds every tap.
	/// </summary>
	public void SetupHiding(bool block)
	{
		this.HideAll();
		this.SetState((block ? State.Blocking : State.Empty));
		this.m_onFinish = null;
	}

	/// <summary>
	/// Clears everything and lets every tap through; a game callback drives the next step.
	/// </summary>
	public void SetupEmpty()
	{
		this.HideAll();
		this.SetState(State.Empty);
		this.m_onFinish = null;
	}

	/// <summary>
	/// A click on a control inside the hole: the control has it as usual, and the guide goes on in
	/// the next frame, once the control has done its part.
	/// </summary>
	private void OnHoleClick(GameObject go)
	{
		VoidDelegate onFinish = this.m_onFinish;
		this.SetupEmpty();
		base.StartCoroutine(this.FinishAfterClick(onFinish));
	}

	private IEnumerator FinishAfterClick(VoidDelegate onFinish)
	{
		yield return null;
		onFinish();
	}

	/// <summary>
	/// A tap on the mask itself.
	/// </summary>
	private void OnClick()
	{
		if (this.m_state == State.Waiting || this.m_state == State.HoleWaiting)
		{
			VoidDelegate onFinish = this.m_onFinish;
			this.SetupEmpty();
			onFinish();
		}
		else if (this.m_state == State.Hole && this.m_hooked.Count == 0)
		{
			// A hole over nothing would hold the guide for ever; a tap on the mask passes it.
			this.OnHoleClick(base.gameObject);
		}
		else if (this.m_state == State.Hole && this.m_hooked.Contains(UICamera.touchedObject))
		{
			// A touch on a control inside the hole goes through to it.
			UICamera.Notify(UICamera.touchedObject, "OnClick", null);
		}
		else if (this.m_state == State.Hole)
		{
			Debug.Log("Guide: the mask holds this click back; click inside the hole");
		}
	}

	/// <summary>
	/// Every state but Empty holds the touches: the blocker takes them and OnClick sorts them out.
	/// </summary>
	private void SetState(State state)
	{
		this.m_state = state;
		this.m_blocker.enabled = state != State.Empty;
	}

	private void HideAll()
	{
		foreach (GameObject go in this.m_hooked)
		{
			if (go != null)
			{
				UIEventListener.Get(go).onClick -= new UIEventListener.VoidDelegate(this.OnHoleClick);
			}
		}
		this.m_hooked.Clear();
		this.m_hole.gameObject.SetActive(false);
		this.m_conversation.SetActive(false);
	}

	private void ShowHole(Vector3 center, int width, int height, string text, MaskToolMain.TextPosition textPos)
	{
		this.HideAll();
		this.m_center = center;
		this.m_width = width;
		this.m_height = height;
		this.m_hole.transform.localPosition = center;
		this.m_hole.width = width;
		this.m_hole.height = height;
		this.m_hole.gameObject.SetActive(true);
		float x = 0f;
		float y = 0f;
		switch (textPos)
		{
			case MaskToolMain.TextPosition.Up:
			case MaskToolMain.TextPosition.UpLeft:
			case MaskToolMain.TextPosition.UpRight:
			{
				y = height * 0.5f + MaskToolMain.TextMargin;
				break;
			}
			case MaskToolMain.TextPosition.Down:
			case MaskToolMain.TextPosition.DownLeft:
			case MaskToolMain.TextPosition.DownRight:
			{
				y = -(height * 0.5f + MaskToolMain.TextMargin);
				break;
			}
		}
		switch (textPos)
		{
			case MaskToolMain.TextPosition.Left:
			case MaskToolMain.TextPosition.UpLeft:
			case MaskToolMain.TextPosition.DownLeft:
			{
				x = -(width * 0.5f + MaskToolMain.TextMargin);
				break;
			}
			case MaskToolMain.TextPosition.Right:
			case MaskToolMain.TextPosition.UpRight:
			case MaskToolMain.TextPosition.DownRight:
			{
				x = width * 0.5f + MaskToolMain.TextMargin;
				break;
			}
		}
		this.m_hint.transform.localPosition = new Vector3(x, y, 0f);
		if (this.m_hint.text == text)
		{
			// The same hint again: the label does not change, so it is told once more.
			Debug.Log(string.Concat("Guide: ", text));
		}
		this.m_hint.text = text;
	}

	/// <summary>
	/// Finds the widgets that lie wholly inside the hole (into m_hooked) and names what the player
	/// sees uncovered: the controls that take clicks (those with a collider), else the outermost
	/// widgets.
	/// </summary>
	private string DescribeHole()
	{
		this.m_hooked.Clear();
		List<string> outermost = new List<string>();
		GameObject root = GameObject.Find("UI Root");
		if (root != null)
		{
			this.CollectInside(root.transform, outermost);
		}
		List<string> controls = new List<string>();
		foreach (GameObject go in this.m_hooked)
		{
			if (go.GetComponent<Collider2D>() != null)
			{
				controls.Add(MaskToolMain.GetPath(go.transform));
			}
		}
		List<string> names = (controls.Count > 0 ? controls : outermost);
		return (names.Count > 0 ? string.Join(", ", names) : "nothing");
	}

	private void CollectInside(Transform parent, List<string> outermost)
	{
		foreach (Transform child in parent)
		{
			if (!child.gameObject.activeInHierarchy || child == base.transform.parent)
			{
				continue;
			}
			bool inside = child.GetComponent<UIWidget>() != null && this.Contains(child.gameObject);
			if (inside)
			{
				this.m_hooked.Add(child.gameObject);
				if (outermost != null)
				{
					outermost.Add(MaskToolMain.GetPath(child));
				}
			}
			this.CollectInside(child, (inside ? null : outermost));
		}
	}

	/// <summary>
	/// Whether the object's box lies wholly inside the hole, measured in the mask's space from the
	/// widget's pivot as the guide measures its targets.
	/// </summary>
	private bool Contains(GameObject go)
	{
		Vector3 position = base.transform.InverseTransformPoint(go.transform.position);
		Vector3 scale = Vector3.Scale(go.transform.lossyScale, new Vector3(1f / base.transform.lossyScale.x, 1f / base.transform.lossyScale.y, 1f));
		float halfWidth = 0f;
		float halfHeight = 0f;
		UIWidget widget = go.GetComponent<UIWidget>();
		if (widget != null)
		{
			halfWidth = widget.width * scale.x * 0.5f;
			halfHeight = widget.height * scale.y * 0.5f;
			switch (widget.pivot)
			{
				case UIWidget.Pivot.TopLeft:
				case UIWidget.Pivot.Left:
				case UIWidget.Pivot.BottomLeft:
				{
					position.x += halfWidth;
					break;
				}
				case UIWidget.Pivot.TopRight:
				case UIWidget.Pivot.Right:
				case UIWidget.Pivot.BottomRight:
				{
					position.x -= halfWidth;
					break;
				}
			}
			switch (widget.pivot)
			{
				case UIWidget.Pivot.TopLeft:
				case UIWidget.Pivot.Top:
				case UIWidget.Pivot.TopRight:
				{
					position.y -= halfHeight;
					break;
				}
				case UIWidget.Pivot.BottomLeft:
				case UIWidget.Pivot.Bottom:
				case UIWidget.Pivot.BottomRight:
				{
					position.y += halfHeight;
					break;
				}
			}
		}
		// Half a pixel of slack absorbs the rounding of the hole's size.
		return System.Math.Abs(position.x - this.m_center.x) + halfWidth <= this.m_width * 0.5f + 0.5f && System.Math.Abs(position.y - this.m_center.y) + halfHeight <= this.m_height * 0.5f + 0.5f;
	}

	private string GetPath()
	{
		return MaskToolMain.GetPath(base.transform);
	}

	private static string GetPath(Transform t)
	{
		string path = MaskToolMain.GetPart(t);
		for (Transform parent = t.parent; parent != null; parent = parent.parent)
		{
			path = string.Concat(MaskToolMain.GetPart(parent), "/", path);
		}
		return path;
	}

	/// <summary>
	/// An object's name in a path; the n-th (from 0) of several rows of one name reads Name#n, as
	/// a click names it.
	/// </summary>
	private static string GetPart(Transform t)
	{
		int n = 0;
		for (int i = 0; t.parent != null && i < t.GetSiblingIndex(); i++)
		{
			if (t.parent.GetChild(i).gameObject.name == t.gameObject.name)
			{
				n++;
			}
		}
		return (n > 0 ? string.Concat(t.gameObject.name, "#", n.ToString()) : t.gameObject.name);
	}
}
