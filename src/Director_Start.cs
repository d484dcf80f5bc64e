/*
 * Opening tutorial that leads from the main menu through campaign and chapter to a stage, explains
 * energy cost, the opponent and targeting, and ends at the battle confirm button. The stage entry
 * to highlight is chosen from the character ID while the steps are queued.
 */
using System;
using UnityEngine;

public class Director_Start : Director_Base
{
	protected override void Start()
	{
		AddWaitForSecondsInstruction(1f);
		
		AddConversationInstruction("Renatus", "Hello and welcome to the Alliance. \n I haven't got time for an introduction. The Recruits' Barrack is under attack. Go help them repel the black-clad intruders!");
		AddWaitingInstruction();

		AddHoleInstruction("MainOptions/Option01", 2, false, "Please click here.", MaskToolMain.TextPosition.Left);
		AddWaitForSecondsInstruction(0.6f);
		
		AddHoleInstruction("MainPanel/I_Level/Modes(Clone)/Campaign", 2, false, "Please click here.", MaskToolMain.TextPosition.Right);
		AddWaitForSecondsInstruction(0.6f);

		AddHoleInstruction("MainPanel/I_Level/Campaign(Clone)/ScrollView/Table/ChapterNode(Clone)", 2, false, "Please click here.", MaskToolMain.TextPosition.Down);
		AddWaitForSecondsInstruction(0.6f);

		AddHoleInstruction("MainPanel/I_Level/Chapter(Clone)/ScrollView/Table/StageNode(Clone)/", "Energy", "Cost", 2, true, "Conducting campaigns consumes energy.", MaskToolMain.TextPosition.Down);
		AddHoleInstruction("PlayerInfo/Energy/", "ProgressBar/Foreground", "Text", 2, true, "Your remaining energy is shown here. \n Don't worry, energy is naturally replenished over time, \n and it will replenish to full whenever you level up.", MaskToolMain.TextPosition.Down);
		
		// GetSuitableStageIndex is evaluated here when steps are queued, not when this step is
		// shown.
		AddHoleInstruction("MainPanel/I_Level/Chapter(Clone)/ScrollView/Table", GetSuitableStageIndex(), 2, false, "Please click here.", MaskToolMain.TextPosition.Down);
		AddWaitForSecondsInstruction(1.5f);
		
		AddHoleInstruction("MainPanel/I_Level/Stage(Clone)/T2S0", 2, true, "This is your opponent's portrait.", MaskToolMain.TextPosition.Down);
		AddHoleInstruction("MainPanel/I_Level/Stage(Clone)/", "T1S0", "T2S0", 2, true, "The arrow in the middle indicates that \n you are each other's [ffef00]target[ffffff]. \n Don't forget, most [ffef00]spells[ffffff] are target-specific.", MaskToolMain.TextPosition.Right);
		AddHoleInstruction("MainPanel/I_Level/Stage(Clone)/Confirm", 2, false, "Click here to join the battle.", MaskToolMain.TextPosition.Up);

		base.Start();
	}

	protected override void OnCompleted()
	{
		DirectorRoot.CompleteDirector(PlayerData.Flags.PF_Director_Start, true);
	}

	/// <summary>
	/// Maps the character ID to a stage entry index: ID 1 gives (3 - 1) % 3 = 2, ID 2 gives 1, and
	/// IDs 0 and 3 give 0.
	/// </summary>
	private int GetSuitableStageIndex()
	{
		short characterId = MainGameRoot.s_playerData.CurrentCharacter.ID;
		return (3 - characterId) % 3;
	}
}
