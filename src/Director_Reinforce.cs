/*
 * Walks the player through registering a character as a friend's backup on the social page.
 * ScrollDown moves the social options list into place so the Reinforce entry can be highlighted.
 */
using UnityEngine;

public class Director_Reinforce : Director_Base
{
	protected override void Start()
	{
		AddWaitForSecondsInstruction(1f);

		AddConversationInstruction("Soldier01", "Hey! The mission that the Commander assigned me to is so difficult. I cannot handle it well. Would you like to come to my assistance?");
		AddWaitingInstruction();

		AddConversationInstruction("Soldier01", "Really? Fantastic! I know I can count on you. Let's go register as backup, so that I can appoint you specifically when missions come up. Now that I got you to help, there's nothing we cannot conquer! Haha!");
		AddWaitingInstruction();

		AddHoleInstruction("MainOptions/Option05", 2, false, "Please click here.", MaskToolMain.TextPosition.Left);
		AddWaitForSecondsInstruction(0.6f);

		// Runs after the social page opens and before the Reinforce option is highlighted.
		AddCustomInstruction(ScrollDown);
		AddWaitForSecondsInstruction(0.6f);
		AddHoleInstruction("MainPanel/V_Social/Options/Scroll/Reinforce", 2, false, "Please click here.", MaskToolMain.TextPosition.Up);
		AddWaitForSecondsInstruction(0.6f);
		AddHoleInstruction("MainPanel/V_Social/E_Reinforce/Frame", 2, false, "Click here to choose the character as your friend's backup.", MaskToolMain.TextPosition.Up);
		AddWaitForSecondsInstruction(0.6f);
		AddHoleInstruction("MainPanel/V_Social/AllySelector(Clone)/Background/Panel/Grid/CharacterNode(Clone)", 2, false, "Please click here.", MaskToolMain.TextPosition.Down);
		AddWaitForSecondsInstruction(0.6f);

		AddConversationInstruction("Soldier01", "Great! By the way, setting out to battle with friends can obtain extra rewards of experience and gold. Don't be silly and act on your own all the time!");
		AddWaitingInstruction();

		base.Start();
	}

	protected override void OnCompleted()
	{
		DirectorRoot.CompleteDirector(PlayerData.Flags.PF_Director_Reinforce, true);
	}

	/// <summary>
	/// Reaches the UI through this object's grandparent rather than m_uiRoot. It sets the clip
	/// offset to (0, -130) and the local position to (0, 161), and calls onFinish even when the
	/// panel is not found.
	/// </summary>
	private void ScrollDown(VoidDelegate onFinish)
	{
		Transform panel = transform.parent.parent.Find("MainPanel/V_Social/Options/Scroll/");
		if(panel != null)
		{
			UIPanel uiPanel = panel.GetComponent<UIPanel>();
			uiPanel.clipOffset = new Vector2(0f, -130f);
			uiPanel.transform.localPosition = new Vector3(0f, 161f, 0f);
		}
		onFinish();
	}
}
