/// <summary>
/// Queues an introduction to the optional advanced trainings and then hands the queue to the base
/// class to play. The opening lines depend on the basic-tutorial flag. Both branches then highlight
/// the same main option and the Tutorial entry of the settings menu, followed by two closing lines.
/// </summary>
public class Director_Advance : Director_Base
{
	public Director_Advance()
	{
	}

	protected override void Start()
	{
		AddWaitForSecondsInstruction(1f, true);
		if (MainGameRoot.s_playerData.HasFlag(PlayerData.Flags.PF_Tutorial_Basic_Complete))
		{
			AddConversationInstruction("Renatus", "Hello. Nice to see you again.\nI noticed that you are quite capable! If you'd like to improve yourself, you can take the advanced trainings of the Alliance.");
			AddWaitingInstruction();
			AddConversationInstruction("Renatus", "Let me show you around!");
			AddWaitingInstruction();
		}
		else
		{
			AddConversationInstruction("Renatus", "Hello. Nice to see you again.\nI noticed that your training sessions are not completed yet. Although you are quite capable now, I still hope you can spare some time to finish the trainings.");
			AddWaitingInstruction();
			AddConversationInstruction("Renatus", "Don't remember the location of the trainings? Let me show you. Oh, and there are advanced trainings opening. If you have completed the basic trainings, you are welcome to continue with the advanced ones.");
			AddWaitingInstruction();
		}
		AddHoleInstruction("MainOptions/Option06", 2, false, "Please click here.", MaskToolMain.TextPosition.Left);
		// Hole targets are looked up only when their step is dequeued, so this 0.6 second blocking
		// wait lets the settings menu appear before the Tutorial path below is searched.
		AddWaitForSecondsInstruction(0.6f, true);
		AddHoleInstruction("MainPanel/VI_Setting/Menu(Clone)/ScrollView/Table/Tutorial", 2, false, "Please click here.", MaskToolMain.TextPosition.Down);
		AddWaitForSecondsInstruction(0.6f, true);
		AddConversationInstruction("Renatus", "Here it is. Sign up whenever you want or need it.\nYou can also take the same training again. No extra charge.");
		AddWaitingInstruction();
		AddConversationInstruction("Renatus", "Also, please note that advanced trainings are optional. [ff1010]Finishing advanced trainings will not obtain any extra reward![ffffff]\nIf you don't feel like signing up, you can leave as you wish. ");
		AddWaitingInstruction();
		base.Start();
	}

	protected override void OnCompleted()
	{
		// Runs right after base.Start dispatches the first queued step, not after the last one.
		DirectorRoot.CompleteDirector(PlayerData.Flags.PF_Director_Advance, true);
	}
}
