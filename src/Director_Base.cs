/*
 * Runs a scripted UI tutorial as a queue of instructions played strictly one at a time. A subclass
 * enqueues steps in its Start override through the Add methods and then calls base.Start, which
 * dequeues the first step. Each step hands NextInstruction to the mask tool, a coroutine or a
 * custom action as its finish callback, so the chain advances only when that callback fires. Awake
 * must run first because it creates the mask tool and resolves the UI root used for every path
 * lookup. When the queue is empty, the director destroys its own game object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Director_Base : MonoBehaviour
{
	/// <summary>
	/// Marker base for queue entries. NextInstruction tells them apart with type checks, so a new
	/// subclass also needs its own branch there; otherwise it is dequeued, nothing calls back, and
	/// the chain stops.
	/// </summary>
	protected abstract class Instruction
	{
		protected Instruction()
		{
		}
	}

	/// <summary>
	/// Describes one highlighted cut-out in the mask. With m_selections set, the hole covers the
	/// combined bounds of the resolved objects. With no selections, it uses m_position, m_width and
	/// m_height directly.
	/// </summary>
	protected class HoleInstruction : Director_Base.Instruction
	{
		public List<string> m_selections;

		/// <summary>
		/// Path searched under each resolved target; if it is not found, the target itself is kept.
		/// </summary>
		public string m_childName;

		public string m_ignore;

		public Vector3 m_position;

		/// <summary>
		/// Padding added to the measured width in the selection path, or the full width when
		/// m_position is used.
		/// </summary>
		public int m_width;

		public int m_height;

		/// <summary>
		/// Chooses SetupHoleWaiting over SetupHole.
		/// </summary>
		public bool m_waiting;

		public string m_text;

		public MaskToolMain.TextPosition m_textPos;

		/// <summary>
		/// Below zero means use each selected object itself. Zero or more means its child at that
		/// index, and a path with too few children is skipped.
		/// </summary>
		public int m_childIndex = -1;

		public HoleInstruction()
		{
		}
	}

	protected class ConversationInstruction : Director_Base.Instruction
	{
		public string m_portrait;

		public string m_text;

		public ConversationInstruction()
		{
		}
	}

	protected class WaitingInstruction : Director_Base.Instruction
	{
		public WaitingInstruction()
		{
		}
	}

	protected class ClickInstruction : Director_Base.Instruction
	{
		public string m_selection;

		public ClickInstruction()
		{
		}
	}

	protected class WaitForSecondsInstruction : Director_Base.Instruction
	{
		public float m_seconds;

		/// <summary>
		/// Passed to SetupHiding before the delay starts.
		/// </summary>
		public bool m_block;

		public WaitForSecondsInstruction()
		{
		}
	}

	protected class CustomInstruction : Director_Base.Instruction
	{
		public Director_Base.CustomAction m_customAction;

		public CustomInstruction()
		{
		}
	}

	protected class CustomInstructionWithParam : Director_Base.Instruction
	{
		public Director_Base.CustomActionWithParam m_customAction;

		public object m_param;

		public CustomInstructionWithParam()
		{
		}
	}

	/// <summary>
	/// Custom steps receive the continuation and must call it when done, otherwise the queue never
	/// advances.
	/// </summary>
	protected delegate void CustomAction(VoidDelegate onFinish);

	protected delegate void CustomActionWithParam(VoidDelegate onFinish, object param);

	private MaskToolMain m_maskTool;

	protected Transform m_uiRoot;

	/// <summary>
	/// Filled by the Add methods and drained by NextInstruction. Steps are consumed as they run, so
	/// a played queue cannot be replayed.
	/// </summary>
	protected Queue<Director_Base.Instruction> m_instruction = new Queue<Director_Base.Instruction>();

	protected Director_Base()
	{
	}

	protected abstract void OnCompleted();

	/// <summary>
	/// Sends an NGUI OnClick to the object at the path at once, outside the queue; a missing path
	/// does nothing.
	/// </summary>
	protected void ClickObject(string selection)
	{
		Transform found = this.m_uiRoot.Find(selection);
		if (found != null)
		{
			UICamera.Notify(found.gameObject, "OnClick", null);
		}
	}

	private GameObject GetGameObject(string selection)
	{
		Transform found = this.m_uiRoot.Find(selection);
		if (found != null)
		{
			return found.gameObject;
		}
		return null;
	}

	/// <summary>
	/// Returns the child at index of the found object, or null when the path is missing or index is
	/// not below childCount.
	/// </summary>
	private GameObject GetGameObject(string selection, int index)
	{
		Transform found = this.m_uiRoot.Find(selection);
		if (found == null || found.childCount <= index)
		{
			return null;
		}
		return found.GetChild(index).gameObject;
	}

	protected virtual void Awake()
	{
		// Both assignments must happen before a subclass Start runs, since Start overrides query
		// m_uiRoot to decide which steps to queue.
		this.m_maskTool = MaskToolMain.Initialize(base.transform);
		this.m_uiRoot = GameObject.Find("UI Root").transform;
	}

	protected virtual void Start()
	{
		// BeginTutorial only dispatches the first step and returns, so OnCompleted runs straight
		// after that dispatch rather than after the last step.
		this.BeginTutorial();
		this.OnCompleted();
	}

	protected virtual void OnDestroy()
	{
	}

	/// <summary>
	/// Position-based hole: waiting is always false here and m_selections stays null, so
	/// NextInstruction calls SetupHole with these values as given.
	/// </summary>
	protected virtual void AddHoleInstruction(Vector3 position, int width, int height, string text, MaskToolMain.TextPosition textPos)
	{
		this.m_instruction.Enqueue(new Director_Base.HoleInstruction()
		{
			m_position = position,
			m_width = width,
			m_height = height,
			m_waiting = false,
			m_text = text,
			m_textPos = textPos
		});
	}

	/// <summary>
	/// extended becomes both the width and height padding around the measured bounds.
	/// </summary>
	protected virtual void AddHoleInstruction(string objectName, int extended, bool waiting, string text, MaskToolMain.TextPosition textPos)
	{
		this.m_instruction.Enqueue(new Director_Base.HoleInstruction()
		{
			m_selections = new List<string>()
			{
				objectName
			},
			m_childIndex = -1,
			m_width = extended,
			m_height = extended,
			m_waiting = waiting,
			m_text = text,
			m_textPos = textPos
		});
	}

	protected virtual void AddHoleInstruction(string objectName, string ignore, int extended, bool waiting, string text, MaskToolMain.TextPosition textPos)
	{
		this.m_instruction.Enqueue(new Director_Base.HoleInstruction()
		{
			m_selections = new List<string>()
			{
				objectName
			},
			m_childIndex = -1,
			m_ignore = ignore,
			m_width = extended,
			m_height = extended,
			m_waiting = waiting,
			m_text = text,
			m_textPos = textPos
		});
	}

	protected virtual void AddHoleInstruction(string objectName, int childIndex, int extended, bool waiting, string text, MaskToolMain.TextPosition textPos)
	{
		this.m_instruction.Enqueue(new Director_Base.HoleInstruction()
		{
			m_selections = new List<string>()
			{
				objectName
			},
			m_childIndex = childIndex,
			m_width = extended,
			m_height = extended,
			m_waiting = waiting,
			m_text = text,
			m_textPos = textPos
		});
	}

	protected virtual void AddHoleInstruction(string objectName, int childIndex, string childName, int extended, bool waiting, string text, MaskToolMain.TextPosition textPos)
	{
		this.m_instruction.Enqueue(new Director_Base.HoleInstruction()
		{
			m_selections = new List<string>()
			{
				objectName
			},
			m_childIndex = childIndex,
			m_childName = childName,
			m_width = extended,
			m_height = extended,
			m_waiting = waiting,
			m_text = text,
			m_textPos = textPos
		});
	}

	/// <summary>
	/// Names are joined with no separator, so mainName must end with a slash for paths such as
	/// Stage(Clone)/T1S0; the hole spans both objects.
	/// </summary>
	protected virtual void AddHoleInstruction(string mainName, string subName01, string subName02, int extended, bool waiting, string text, MaskToolMain.TextPosition textPos)
	{
		List<string> selections = new List<string>()
		{
			string.Concat(mainName, subName01),
			string.Concat(mainName, subName02)
		};
		this.m_instruction.Enqueue(new Director_Base.HoleInstruction()
		{
			m_selections = selections,
			m_childIndex = -1,
			m_width = extended,
			m_height = extended,
			m_waiting = waiting,
			m_text = text,
			m_textPos = textPos
		});
	}

	protected virtual void AddHoleInstruction(string mainName, string subName01, string subName02, string subName03, int extended, bool waiting, string text, MaskToolMain.TextPosition textPos)
	{
		List<string> selections = new List<string>()
		{
			string.Concat(mainName, subName01),
			string.Concat(mainName, subName02),
			string.Concat(mainName, subName03)
		};
		this.m_instruction.Enqueue(new Director_Base.HoleInstruction()
		{
			m_selections = selections,
			m_childIndex = -1,
			m_width = extended,
			m_height = extended,
			m_waiting = waiting,
			m_text = text,
			m_textPos = textPos
		});
	}

	/// <summary>
	/// The caller's list reference is stored, so changing that list before the step runs changes
	/// its targets.
	/// </summary>
	protected virtual void AddHoleInstruction(List<string> objectNames, int extended, bool waiting, string text, MaskToolMain.TextPosition textPos)
	{
		this.m_instruction.Enqueue(new Director_Base.HoleInstruction()
		{
			m_selections = objectNames,
			m_childIndex = -1,
			m_width = extended,
			m_height = extended,
			m_waiting = waiting,
			m_text = text,
			m_textPos = textPos
		});
	}

	protected virtual void AddConversationInstruction(string portrait, string text)
	{
		this.m_instruction.Enqueue(new Director_Base.ConversationInstruction()
		{
			m_portrait = portrait,
			m_text = text
		});
	}

	protected virtual void AddWaitingInstruction()
	{
		this.m_instruction.Enqueue(new Director_Base.WaitingInstruction());
	}

	protected virtual void AddClickInstruction(string selection)
	{
		this.m_instruction.Enqueue(new Director_Base.ClickInstruction()
		{
			m_selection = selection
		});
	}

	protected virtual void AddWaitForSecondsInstruction(float seconds, bool block = true)
	{
		this.m_instruction.Enqueue(new Director_Base.WaitForSecondsInstruction()
		{
			m_seconds = seconds,
			m_block = block
		});
	}

	protected virtual void AddCustomInstruction(Director_Base.CustomAction customAction)
	{
		this.m_instruction.Enqueue(new Director_Base.CustomInstruction()
		{
			m_customAction = customAction
		});
	}

	protected virtual void AddCustomInstruction(Director_Base.CustomActionWithParam customAction, object param = null)
	{
		this.m_instruction.Enqueue(new Director_Base.CustomInstructionWithParam()
		{
			m_customAction = customAction,
			m_param = param
		});
	}

	protected virtual void BeginTutorial()
	{
		this.NextInstruction();
	}

	private void NextInstruction()
	{
		// An empty queue ends the director by destroying its game object, which also stops
		// coroutines started on it.
		if (this.m_instruction.Count <= 0)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			Director_Base.Instruction instruction = this.m_instruction.Dequeue();
			if (instruction is Director_Base.HoleInstruction)
			{
				Director_Base.HoleInstruction holeInstruction = (Director_Base.HoleInstruction)instruction;
				if (holeInstruction.m_selections != null && holeInstruction.m_selections.Count > 0)
				{
					List<GameObject> targets = new List<GameObject>();
					foreach (string selection in holeInstruction.m_selections)
					{
						// Each path is resolved at dispatch time, and missing objects are skipped
						// silently, so a hole may cover fewer objects than listed.
						GameObject target = (holeInstruction.m_childIndex >= 0 ? this.GetGameObject(selection, holeInstruction.m_childIndex) : this.GetGameObject(selection));
						if (target == null)
						{
							continue;
						}
						if (holeInstruction.m_childName != null)
						{
							Transform child = target.transform.Find(holeInstruction.m_childName);
							target = (child != null ? child.gameObject : target);
						}
						targets.Add(target);
					}
					// Even an empty target list is passed on, where it produces the 32 by 32
					// fallback hole.
					this.ProcessMaskToolByGameObjects(targets, holeInstruction.m_waiting, holeInstruction.m_width, holeInstruction.m_height, holeInstruction.m_text, holeInstruction.m_textPos, new VoidDelegate(this.NextInstruction));
				}
				else if (!holeInstruction.m_waiting)
				{
					this.m_maskTool.SetupHole(holeInstruction.m_position, holeInstruction.m_width, holeInstruction.m_height, holeInstruction.m_text, holeInstruction.m_textPos, new VoidDelegate(this.NextInstruction));
				}
				else
				{
					this.m_maskTool.SetupHoleWaiting(holeInstruction.m_position, holeInstruction.m_width, holeInstruction.m_height, holeInstruction.m_text, holeInstruction.m_textPos, new VoidDelegate(this.NextInstruction));
				}
			}
			else if (instruction is Director_Base.ConversationInstruction)
			{
				Director_Base.ConversationInstruction conversationInstruction = (Director_Base.ConversationInstruction)instruction;
				this.m_maskTool.SetupConversation(conversationInstruction.m_portrait, conversationInstruction.m_text, new VoidDelegate(this.NextInstruction));
			}
			else if (instruction is Director_Base.WaitingInstruction)
			{
				this.m_maskTool.SetupWaiting(new VoidDelegate(this.NextInstruction));
			}
			else if (instruction is Director_Base.ClickInstruction)
			{
				GameObject clickTarget = this.GetGameObject(((Director_Base.ClickInstruction)instruction).m_selection);
				if (clickTarget != null)
				{
					UICamera.Notify(clickTarget, "OnClick", null);
				}
				// Click steps finish synchronously, so the next step is dispatched recursively
				// within this call.
				this.NextInstruction();
			}
			else if (instruction is Director_Base.WaitForSecondsInstruction)
			{
				Director_Base.WaitForSecondsInstruction waitForSecondsInstruction = (Director_Base.WaitForSecondsInstruction)instruction;
				// Hiding is set up first; then the coroutine waits the given seconds in scaled
				// game time and continues the chain.
				this.m_maskTool.SetupHiding(waitForSecondsInstruction.m_block);
				base.StartCoroutine(this.WaitSecondsAndDo(waitForSecondsInstruction.m_seconds, new VoidDelegate(this.NextInstruction)));
			}
			else if (instruction is Director_Base.CustomInstruction)
			{
				((Director_Base.CustomInstruction)instruction).m_customAction(new VoidDelegate(this.NextInstruction));
			}
			else if (instruction is Director_Base.CustomInstructionWithParam)
			{
				Director_Base.CustomInstructionWithParam customInstructionWithParam = (Director_Base.CustomInstructionWithParam)instruction;
				customInstructionWithParam.m_customAction(new VoidDelegate(this.NextInstruction), customInstructionWithParam.m_param);
			}
		}
	}

	protected void ClearMaskTool()
	{
		this.m_maskTool.SetupEmpty();
	}

	protected void ProcessMaskToolByGameObjects(GameObject go, bool waiting, int extendedWidth, int extendedHeight, string text, MaskToolMain.TextPosition textPos, VoidDelegate onFinish)
	{
		this.ProcessMaskToolByGameObjects(new List<GameObject>()
		{
			go
		}, waiting, extendedWidth, extendedHeight, text, textPos, onFinish);
	}

	protected void ProcessMaskToolByGameObjects(List<GameObject> goList, bool waiting, int extendedWidth, int extendedHeight, string text, MaskToolMain.TextPosition textPos, VoidDelegate onFinish)
	{
		float minX = float.MaxValue;
		float minY = float.MaxValue;
		float maxX = float.MinValue;
		float maxY = float.MinValue;
		Vector3 center = Vector3.zero;
		int holeWidth = 0;
		int holeHeight = 0;
		foreach (GameObject go in goList)
		{
			UIWidget widget = go.GetComponent<UIWidget>();
			// A temporary child placed at the widget's origin with an identity local transform is
			// re-parented to the director while keeping its world pose. This yields the widget's
			// position and accumulated scale in this director's local space.
			GameObject dupe = new GameObject("Dupe");
			dupe.transform.SetParent(go.transform, false);
			dupe.transform.SetParent(base.transform, true);
			Vector3 position = dupe.transform.localPosition;
			// Shifts from the pivot to the widget centre by half the scaled size; centre pivots
			// need no shift. Example: a TopLeft pivot at (10, 20) with size 100 by 40 and scale 1
			// gives centre (60, 0) and bounds x 10 to 110, y -20 to 20.
			switch (widget.pivot)
			{
				case UIWidget.Pivot.TopLeft:
				case UIWidget.Pivot.Top:
				case UIWidget.Pivot.TopRight:
				{
					position -= new Vector3(0f, widget.height * dupe.transform.localScale.y * 0.5f, 0f);
					break;
				}
				case UIWidget.Pivot.BottomLeft:
				case UIWidget.Pivot.Bottom:
				case UIWidget.Pivot.BottomRight:
				{
					position += new Vector3(0f, widget.height * dupe.transform.localScale.y * 0.5f, 0f);
					break;
				}
			}
			switch (widget.pivot)
			{
				case UIWidget.Pivot.TopLeft:
				case UIWidget.Pivot.Left:
				case UIWidget.Pivot.BottomLeft:
				{
					position += new Vector3(widget.width * dupe.transform.localScale.x * 0.5f, 0f, 0f);
					break;
				}
				case UIWidget.Pivot.TopRight:
				case UIWidget.Pivot.Right:
				case UIWidget.Pivot.BottomRight:
				{
					position -= new Vector3(widget.width * dupe.transform.localScale.x * 0.5f, 0f, 0f);
					break;
				}
			}
			float scaledWidth = dupe.transform.localScale.x * widget.width;
			float scaledHeight = dupe.transform.localScale.y * widget.height;
			minX = Utils.Min(minX, position.x - scaledWidth * 0.5f);
			minY = Utils.Min(minY, position.y - scaledHeight * 0.5f);
			maxX = Utils.Max(maxX, position.x + scaledWidth * 0.5f);
			maxY = Utils.Max(maxY, position.y + scaledHeight * 0.5f);
			// Unity defers Destroy to the end of the frame, but the measurements above are already
			// taken.
			UnityEngine.Object.Destroy(dupe);
		}
		// With no objects, the bounds keep their start values, so maxX is below minX and a 32 by
		// 32 hole is centred at the origin.
		if (maxX <= minX || maxY <= minY)
		{
			holeWidth = 32;
			holeHeight = 32;
			Debug.Log("Cannot find the game object!!");
		}
		else
		{
			center = new Vector3((minX + maxX) * 0.5f, (minY + maxY) * 0.5f, 0f);
			// Padding is added once per axis, not per side: the example above with extended 2
			// becomes a 102 by 42 hole at (60, 0).
			holeWidth = extendedWidth + Utils.RoundToInt(maxX - minX);
			holeHeight = extendedHeight + Utils.RoundToInt(maxY - minY);
		}
		if (!waiting)
		{
			this.m_maskTool.SetupHole(center, holeWidth, holeHeight, text, textPos, onFinish);
		}
		else
		{
			this.m_maskTool.SetupHoleWaiting(center, holeWidth, holeHeight, text, textPos, onFinish);
		}
	}

	protected IEnumerator WaitSecondsAndDo(float time, VoidDelegate onDone)
	{
		yield return new WaitForSeconds(time);
		onDone();
	}
}
