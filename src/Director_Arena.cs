/// <summary>
/// Queues a walkthrough of the ranked PvP arena. It has two introductory lines, then steps that
/// back out of whichever campaign or chapter page is open, then the ranked page, defense-character
/// enrolment, equipment, rules and the arena store, then three closing lines and the battle
/// confirmation. Which back-out and PvP steps are queued is decided once, from the UI tree as it
/// stands when Start runs. Each hole's target is looked up later, when its turn comes. base.Start
/// must come last so the whole queue exists before playback begins.
/// </summary>
public class Director_Arena : Director_Base
{
	public Director_Arena()
	{
	}

	protected override void Start()
	{
		AddWaitForSecondsInstruction(1f, true);
		AddConversationInstruction("Arndris", "Hello. I'm Arndris. Looks like you are pretty much an expertise. Would you like to have a PvP practice with others? In that way, you may improve faster.");
		AddWaitingInstruction();
		AddConversationInstruction("Arndris", "Alliance Training Barracks hold Ranking Fights each week. Everyone can join freely. After the fights, rewards will be distributed according to the your [b]Ratings[/b].");
		AddWaitingInstruction();
		// With a Campaign page found, one leave click is queued. The chapter branch is then
		// skipped because of else-if, even if a Chapter page also exists.
		if (this.m_uiRoot.Find("MainPanel/I_Level/Campaign(Clone)") != null)
		{
			AddHoleInstruction("MainPanel/I_Level/Campaign(Clone)/TitleBar/LeaveButton", 2, false, "Please click here to leave the page.", MaskToolMain.TextPosition.Right);
			AddWaitForSecondsInstruction(0.6f, true);
		}
		else if (this.m_uiRoot.Find("MainPanel/I_Level/Chapter(Clone)") != null)
		{
			AddHoleInstruction("MainPanel/I_Level/Chapter(Clone)/TitleBar/LeaveButton", 2, false, "Please click here to leave the page.", MaskToolMain.TextPosition.Right);
			AddWaitForSecondsInstruction(0.6f, true);
			// Leaving the chapter is followed by the campaign page's leave button. If that path is
			// missing when this step is dequeued, the base class falls back to a 32 by 32 hole at
			// the origin.
			AddHoleInstruction("MainPanel/I_Level/Campaign(Clone)/TitleBar/LeaveButton", 2, false, "Please click here to leave the page.", MaskToolMain.TextPosition.Right);
			AddWaitForSecondsInstruction(0.6f, true);
		}
		// The PvP entry of the mode list is highlighted only when the ranked page is not already
		// open. Otherwise the queue goes straight to enrolment.
		if (this.m_uiRoot.Find("MainPanel/I_Level/Rank(Clone)") == null)
		{
			AddHoleInstruction("MainPanel/I_Level/Modes(Clone)/PvP", 2, false, "Please click here.", MaskToolMain.TextPosition.Right);
			AddWaitForSecondsInstruction(0.6f, true);
		}
		AddHoleInstruction("MainPanel/I_Level/Rank(Clone)/PortraitFrame/Button", 2, false, "Click here to enroll your [ffef00]Defense Character[ffffff].\nOnce you enroll, you are officially a part of the Season.\n[ff1010]Remember to come back and enroll again when a weekly season ends![ffffff]", MaskToolMain.TextPosition.Right);
		AddWaitForSecondsInstruction(0.6f, true);
		AddHoleInstruction("MainPanel/I_Level/AllySelector(Clone)/Background/Panel/Grid/CharacterNode(Clone)", 2, false, "Choose your defense character.\nThe defense character can be changed whenever you want.", MaskToolMain.TextPosition.Down);
		AddWaitForSecondsInstruction(0.6f, true);
		// Waiting is true here, as for the honor panel below, so the mask tool's SetupHoleWaiting
		// is used rather than SetupHole for this step.
		AddHoleInstruction("MainPanel/I_Level/Rank(Clone)/Equip/BG", 2, true, "This is the Equip of your [ffef00]defense character[ffffff].\nYou can purchase them from [ffef00]Arena Store[ffffff].", MaskToolMain.TextPosition.Down);
		AddWaitForSecondsInstruction(0.6f, true);
		AddHoleInstruction("MainPanel/I_Level/Rank(Clone)/Rule", 2, false, "Click to view the description of the arena.", MaskToolMain.TextPosition.DownLeft);
		AddWaitForSecondsInstruction(0.6f, true);
		AddHoleInstruction("MainPanel/I_Level/Rank(Clone)/RuleDetail", 2, false, "Please click here to close the window.", MaskToolMain.TextPosition.Up);
		AddWaitForSecondsInstruction(0.6f, true);
		AddHoleInstruction("MainPanel/I_Level/Rank(Clone)/ArenaStore", 2, false, "Click to enter Arena Store.", MaskToolMain.TextPosition.Up);
		AddWaitForSecondsInstruction(0.6f, true);
		AddHoleInstruction("MainPanel/I_Level/Store(Clone)/HonorLeft/BG", 2, true, "Honor Points can only be obtained via arena.\nThey can be used to purchase the spell cards which are unobtainable elsewhere.", MaskToolMain.TextPosition.Left);
		AddWaitForSecondsInstruction(0.6f, true);
		AddConversationInstruction("Arndris", "We’ve recently been holding some activities. As long as you have registered in the arena, you can gain power stones every week based on your ranking, and the champion earns [ffef00] 50 power stones [ffffff]! Quickly increase your power by defeating opponents in the arena.");
		AddWaitingInstruction();
		AddConversationInstruction("Arndris", "To encourage soldiers to compete to increase their fighting ability, you only need to register with the arena to receive a reward, no matter how well you do! It’d be a shame if you didn’t join!Remember that you have to register each week.");
		AddWaitingInstruction();
		AddConversationInstruction("Arndris", "Now join a PvP battle!");
		AddWaitingInstruction();
		AddHoleInstruction("MainPanel/I_Level/Store(Clone)/LeaveButton", 2, false, "Please click here.", MaskToolMain.TextPosition.Right);
		AddWaitForSecondsInstruction(0.6f, true);
		AddHoleInstruction("MainPanel/I_Level/Rank(Clone)/BeginBattle", 2, false, "Please click here.", MaskToolMain.TextPosition.Up);
		// The last two waits are one second instead of 0.6, giving the Stage page longer to appear
		// before its Confirm path is looked up.
		AddWaitForSecondsInstruction(1f, true);
		AddHoleInstruction("MainPanel/I_Level/Stage(Clone)/Confirm", 2, false, "Don’t worry, your opponent will be chosen from opponents of equal strength. When you’re ready, click on battle!", MaskToolMain.TextPosition.UpLeft);
		AddWaitForSecondsInstruction(1f, true);
		base.Start();
	}

	protected override void OnCompleted()
	{
		// Called from base.Start right after the first step is dispatched, so the arena flag is
		// passed on before the walkthrough has played through.
		DirectorRoot.CompleteDirector(PlayerData.Flags.PF_Director_Arena, true);
	}
}
