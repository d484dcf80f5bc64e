/// <summary>
/// Queues a walkthrough for a leader dungeon. It opens the first campaign and chapter entries from
/// whichever level page is open, explains the stage's leader and caster slots, and shows how to
/// pick a companion. The companion part depends on the friend list and owned characters, read once
/// when Start runs; with neither, it sends the player to the social page instead. The panel checks
/// also run only at Start, while each hole target is resolved when dequeued.
/// </summary>
public class Director_Boss : Director_Base
{
	public Director_Boss()
	{
	}

	protected override void Start()
	{
		AddWaitForSecondsInstruction(1f, true);
		AddConversationInstruction("SoldierE02", "Leader of the Blackrobes is here! God help us!!");
		AddWaitingInstruction();
		// From the mode list, the campaign button comes first. The two table holes use child index
		// 0, so the first campaign and the first chapter are highlighted, and a longer 2 second
		// wait follows the chapter click.
		if (this.m_uiRoot.Find("MainPanel/I_Level/Modes(Clone)") != null)
		{
			AddHoleInstruction("MainPanel/I_Level/Modes(Clone)/Campaign", 2, false, "Hurry up and help people fight against the leader of the Blackrobes!", MaskToolMain.TextPosition.Right);
			AddWaitForSecondsInstruction(0.6f, true);
			AddHoleInstruction("MainPanel/I_Level/Campaign(Clone)/ScrollView/Table", 0, 2, false, "Please click here.", MaskToolMain.TextPosition.Down);
			AddWaitForSecondsInstruction(0.6f, true);
			AddHoleInstruction("MainPanel/I_Level/Chapter(Clone)/ScrollView/Table", 0, 2, false, "Please click here.", MaskToolMain.TextPosition.Down);
			AddWaitForSecondsInstruction(2f, true);
		}
		else if (this.m_uiRoot.Find("MainPanel/I_Level/Campaign(Clone)") != null)
		{
			AddHoleInstruction("MainPanel/I_Level/Campaign(Clone)/ScrollView/Table", 0, 2, false, "Hurry up and help people fight against the leader of the Blackrobes!", MaskToolMain.TextPosition.Down);
			AddWaitForSecondsInstruction(0.6f, true);
			AddHoleInstruction("MainPanel/I_Level/Chapter(Clone)/ScrollView/Table", 0, 2, false, "Please click here.", MaskToolMain.TextPosition.Down);
			AddWaitForSecondsInstruction(2f, true);
		}
		else if (this.m_uiRoot.Find("MainPanel/I_Level/Chapter(Clone)") != null)
		{
			AddHoleInstruction("MainPanel/I_Level/Chapter(Clone)/ScrollView/Table", 0, 2, false, "Hurry up and help people fight against the leader of the Blackrobes!", MaskToolMain.TextPosition.Down);
			AddWaitForSecondsInstruction(2f, true);
		}
		AddHoleInstruction("MainPanel/I_Level/Stage(Clone)/T2S0", 2, true, "Beware, this is a Leader Dungeon. It's much difficult than normal dungeons.\nThere is buff information beside the leader's portrait as players' reminder.", MaskToolMain.TextPosition.Down);
		// The three names are joined onto the Stage prefix, and one hole spans the bounds of all
		// of them.
		AddHoleInstruction("MainPanel/I_Level/Stage(Clone)/", "T1S0", "T1S1", "T2S0", 2, true, "The arrow in the middle indicates the [ffef00]target[ffffff] of the [ffef00]casters[ffffff].\nDuring this battle, you may choose one company to fight with you.", MaskToolMain.TextPosition.Up);
		AddHoleInstruction("MainPanel/I_Level/Stage(Clone)/T1S1", 2, false, "Click here to choose your company.", MaskToolMain.TextPosition.Up);
		AddWaitForSecondsInstruction(0.6f, true);
		AddHoleInstruction("MainPanel/I_Level/AllySelector(Clone)/Owned", 2, true, "You may use your other unlocked characters to join the battle.\n[ffef00]All the characters participating the battle\n can gain the same amount of experience![ffffff]", MaskToolMain.TextPosition.Down);
		AddHoleInstruction("MainPanel/I_Level/AllySelector(Clone)/Friend", 2, false, "You may choose your friend to join the battle with you.\n[ffef00]If you choose you friend to fight with you,\n both you and your friend may obtain extra gold as reward![ffffff]", MaskToolMain.TextPosition.Down);
		bool hasFriends = MainGameRoot.s_playerData.FriendList.Count > 0;
		// Owning allies means more than one character ID, or more than one slot in the current
		// character data.
		bool hasOwnAllies = MainGameRoot.s_playerData.CharacterIDData.Count > 1 || MainGameRoot.s_playerData.CurrentCharacterIDData.GetSlotCount() > 1;
		if (!hasFriends && !hasOwnAllies)
		{
			AddConversationInstruction("Lacima", "Uh-oh! You don't have any friend for now, soldier!\nI think what you need right now is to make some friends.");
			AddWaitingInstruction();
			// extended 0 makes this hole exactly the option's measured size.
			AddHoleInstruction("MainOptions/Option05", 0, false, "Please click here.", MaskToolMain.TextPosition.Left);
			AddWaitForSecondsInstruction(0.6f, true);
			AddHoleInstruction("MainPanel/V_Social/Options/Scroll/AddFriend", 0, false, "You can look for friends here.", MaskToolMain.TextPosition.Down);
			AddWaitForSecondsInstruction(0.6f, true);
			AddConversationInstruction("Lacima", "Look around and see if there is any friend you like.\nMaking friends require mutual consent. Wait for the player to respond after you send out a friend request.");
			AddWaitingInstruction();
		}
		else
		{
			// Only the no-friends case gets an extra reminder over the Owned tab.
			if (!hasFriends && hasOwnAllies)
			{
				AddHoleInstruction("MainPanel/I_Level/AllySelector(Clone)/Owned", 2, true, "Uh-oh! You don't have any friend for now. Use your own characters then.", MaskToolMain.TextPosition.Down);
			}
			// Child index 0 and extended 0: the hole fits the first node in the selector grid with
			// no padding.
			AddHoleInstruction("MainPanel/I_Level/AllySelector(Clone)/Background/Panel/Grid", 0, 0, false, "Click to choose the allies.", MaskToolMain.TextPosition.Down);
			AddWaitForSecondsInstruction(0.6f, true);
			AddHoleInstruction("MainPanel/I_Level/Stage(Clone)/", "T1S0", "T1S1", 2, true, "Also, there is a tiny number on the right of the character's portrait.\n[ffef00]Portraits with the same numbers can exchange their position.[ffffff]\nTry it yourself later.", MaskToolMain.TextPosition.Up);
			AddHoleInstruction("MainPanel/I_Level/Stage(Clone)/Confirm", 2, true, "You may join the battle whenever you are ready.", MaskToolMain.TextPosition.UpLeft);
		}
		base.Start();
	}

	protected override void OnCompleted()
	{
		// Runs right after base.Start dispatches the first step, so the boss flag is passed on
		// whichever companion branch was queued.
		DirectorRoot.CompleteDirector(PlayerData.Flags.PF_Director_Boss, true);
	}
}
