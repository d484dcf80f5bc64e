using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A node of the level page's tree (modes, campaign, chapter, stage, arena, store). Turning a node
/// on puts its screen on the page; turning it off removes the screen.
/// </summary>
public class DataNodeBase {
	// The portrait every caster slot instantiates.
	public static GameObject s_template_Portrait;
	// Where the screens of the level page are placed.
	public static Transform s_screenParent;

	public List<DataNodeBase> m_children = new List<DataNodeBase>();
	public DataNodeBase m_parent;

	protected string m_prefabPath;
	protected GameObject m_screen;

	public DataNodeBase(string prefabPath) {
		m_prefabPath = prefabPath;
	}

	public DataNodeBase AddChild(DataNodeBase child) {
		child.m_parent = this;
		m_children.Add(child);
		return child;
	}

	// Shows this node's screen; false when the screen can't be made.
	public virtual bool TurnOn() {
		if(m_screen != null)
			return true;

		GameObject l_prefab = Resources.Load<GameObject>(m_prefabPath);
		if(l_prefab == null || s_screenParent == null)
			return false;

		m_screen = UITools.AddGameObject(l_prefab, s_screenParent);
		m_screen.GetComponent<Sprite_LevelNode>().SetData(this);
		return true;
	}

	public virtual void TurnOff() {
		if(m_screen != null) {
			UITools.RemoveGameObject(m_screen);
			m_screen = null;
		}
	}
}
