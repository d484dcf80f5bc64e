/*
 * Guides the player from whichever level page is open to a stage in the activity mode, then
 * explains the loot list, companion slots and the AI toggle. Start decides which leave buttons to
 * highlight by checking which page exists at that moment. Each scroll setup runs just before the
 * selection on the same page. SelectChapter highlights the first chapter node whose id is in a
 * fixed list and SelectStage highlights the last stage node; both advance without a highlight when
 * no target is found.
 */
using UnityEngine;

public class Director_Loot : Director_Base
{
	protected override void Start()
	{
		AddWaitForSecondsInstruction(1f);

		AddConversationInstruction("Soldier01", "Hey, did you know these Imps often carry magical Gems. These Gems can strengthen the magic power of your jewelry. Come. Let me show you.");
		AddWaitingInstruction();

		// Only one branch runs; a chapter page needs two exits, first the chapter's and then the
		// campaign's behind it.
		if(m_uiRoot.Find("MainPanel/I_Level/Campaign(Clone)") != null)
		{
			AddHoleInstruction("MainPanel/I_Level/Campaign(Clone)/TitleBar/LeaveButton", 2, false, "Please click here to leave the page.", MaskToolMain.TextPosition.Right);
			AddWaitForSecondsInstruction(0.6f);
		}
		else if(m_uiRoot.Find("MainPanel/I_Level/Chapter(Clone)") != null)
		{
			AddHoleInstruction("MainPanel/I_Level/Chapter(Clone)/TitleBar/LeaveButton", 2, false, "Please click here to leave the page.", MaskToolMain.TextPosition.Right);
			AddWaitForSecondsInstruction(0.6f);

			AddHoleInstruction("MainPanel/I_Level/Campaign(Clone)/TitleBar/LeaveButton", 2, false, "Please click here to leave the page.", MaskToolMain.TextPosition.Right);
			AddWaitForSecondsInstruction(0.6f);
		}
		else if(m_uiRoot.Find("MainPanel/I_Level/Rank(Clone)") != null)
		{
			AddHoleInstruction("MainPanel/I_Level/Rank(Clone)/LeaveButton", 2, false, "Please click here to leave the page.", MaskToolMain.TextPosition.Right);
			AddWaitForSecondsInstruction(0.6f);
		}

		AddHoleInstruction("MainPanel/I_Level/Modes(Clone)/Activity", 2, false, "Please click here.", MaskToolMain.TextPosition.Right);
		AddWaitForSecondsInstruction(0.6f);

		// The scroll setups and selections are interleaved so each page is scrolled before its
		// node is highlighted.
		AddCustomInstruction(SetupCampaignScrollBar);
		AddCustomInstruction(SelectChapter);
		AddWaitForSecondsInstruction(0.6f);
		AddCustomInstruction(SetupChapterScrollBar);
		AddCustomInstruction(SelectStage);
		AddWaitForSecondsInstruction(2f);

		AddConversationInstruction("Soldier01", "Here it is. By the way, some people have already sorted out the items carried by various kinds of enemies. You can take it as reference before you start hunting.");
		AddWaitingInstruction();
		AddHoleInstruction("MainPanel/I_Level/Stage(Clone)/Loot", 2, true, "Later, you can click here to check the information of your loot.", MaskToolMain.TextPosition.Left);

		AddConversationInstruction("Soldier01", "Fight with your friends to earn extra gold and experience, but don’t waste it.");
		AddWaitingInstruction();

		AddConversationInstruction("Soldier01", "However, I've already got company. Sorry about that.\nWhen you are about to hunt the imps, remember to invite a companion along.");
		AddWaitingInstruction();

		AddHoleInstruction("MainPanel/I_Level/Stage(Clone)/T1S1", 2, true, "Click here to choose your company, as I’m sure you know.", MaskToolMain.TextPosition.Up);
		AddHoleInstruction("MainPanel/I_Level/Stage(Clone)/", "T1S0", "T1S1", 2, true, "[ffef00]You can drag portraits to switch places with your company, don’t forget![ffffff]", MaskToolMain.TextPosition.Up);
		AddHoleInstruction("MainPanel/I_Level/Stage(Clone)/T1S1/Portrait(Clone)/Label/AI", 2, false, "You can choose to determine how your company uses their spell cards. If you wish for your company to decide, then click on this button!", MaskToolMain.TextPosition.Up);

		AddConversationInstruction("Soldier01", "Two days ago I got a[ffef00] chaos diamond[ffffff], I hope you can get one too! Good luck!");
		AddWaitingInstruction();

		base.Start();
	}

	protected override void OnCompleted()
	{
		DirectorRoot.CompleteDirector(PlayerData.Flags.PF_Director_Loot, true);
	}

	/// <summary>
	/// Sets the campaign scroll bar to 1, the end of its 0 to 1 range, if the bar exists, and
	/// advances in either case.
	/// </summary>
	private void SetupCampaignScrollBar(VoidDelegate nextStep)
	{
		Transform bar = m_uiRoot.Find("MainPanel/I_Level/Campaign(Clone)/ScrollBar");
		if(bar != null)
		{
			bar.GetComponent<UIScrollBar>().value = 1f;
		}
		nextStep();
	}

	private void SelectChapter(VoidDelegate nextStep)
	{
		Transform table = m_uiRoot.Find("MainPanel/I_Level/Campaign(Clone)/ScrollView/Table");
		// Accepted chapter ids; the order of nodes in the table decides which match wins, not the
		// order of this array.
		int[] chapters = {1839617460, 1529555809, 1180700794, 1106095439, 1306130723, 261288740};
		GameObject goal = null;
		foreach(Transform child in table)
		{
			Sprite_ChapterNode node = child.GetComponent<Sprite_ChapterNode>();
			if(node != null)
			{
				foreach(int id in chapters)
				{
					if(id == node.m_chapterData.m_id)
					{
						goal = node.gameObject;
						break;
					}
				}
				// Leaves the outer loop as soon as the inner loop finds a match.
				if(goal != null) break;
			}
		}

		// With no match the step advances with nothing highlighted.
		if(goal != null)
		{
			ProcessMaskToolByGameObjects(goal, false, 2, 2, "Please click here.", MaskToolMain.TextPosition.Up, nextStep);
		}
		else
		{
			nextStep();
		}
	}

	/// <summary>
	/// Same as SetupCampaignScrollBar, for the chapter page.
	/// </summary>
	private void SetupChapterScrollBar(VoidDelegate nextStep)
	{
		Transform bar = m_uiRoot.Find("MainPanel/I_Level/Chapter(Clone)/ScrollBar");
		if(bar != null)
		{
			bar.GetComponent<UIScrollBar>().value = 1f;
		}
		nextStep();
	}

	private void SelectStage(VoidDelegate nextStep)
	{
		Transform table = m_uiRoot.Find("MainPanel/I_Level/Chapter(Clone)/ScrollView/Table");
		if(table != null && table.childCount > 0)
		{
			// The last child of the table is taken as the stage to highlight; an empty or missing
			// table skips the highlight.
			GameObject goal = table.GetChild(table.childCount - 1).gameObject;
			ProcessMaskToolByGameObjects(goal, false, 2, 2, "Please click here.", MaskToolMain.TextPosition.Up, nextStep);
		}
		else
		{
			nextStep();
		}
	}
}
