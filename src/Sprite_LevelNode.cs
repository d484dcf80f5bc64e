using UnityEngine;

/// <summary>
/// The base of the level page's screens. Each screen shows one node of the level tree, and its
/// buttons turn on the node's parent or one of its children.
/// </summary>
public abstract class Sprite_LevelNode : MonoBehaviour {
	// Indexes of a node's children: the arena's fight and revenge stages come first.
	public enum NextNodeType {
		Form,
		Revenge,
	}

	// True while a screen tweens in or out, when its buttons must wait. The level page's screens
	// appear and go at once, so none of them sets it.
	protected bool m_tweening = false;

	public abstract void SetData(DataNodeBase dataNode);
	public abstract DataNodeBase GetData();

	// Leaves this screen for the parent node's screen.
	protected void TurnToParent() {
		DataNodeBase l_node = GetData();
		if(l_node.m_parent != null && l_node.m_parent.TurnOn())
			l_node.TurnOff();
	}

	// Leaves this screen for a child node's screen.
	protected void TurnToChild(DataNodeBase child) {
		if(child != null && child.TurnOn())
			GetData().TurnOff();
	}
}
