/*
 * Points the player to the spell card handbook. It shows an Inka dialogue line, highlights clicks
 * on the settings option and its Collection entry with 0.6 s pauses, and ends with a closing line.
 * base.Start() runs after all steps are added.
 */
using UnityEngine;

public class Director_Collection : Director_Base
{
    protected override void Start()
    {
        AddWaitForSecondsInstruction(1.0f, true);
        AddConversationInstruction("Inka", "Hi, do you have any idea that every time you learn a new spell,\nyou may collect rewards from the Alliance Training Barracks?");
        AddWaitingInstruction();
        AddHoleInstruction("MainOptions/Option06", 2, false, "Please click here.", MaskToolMain.TextPosition.UpLeft);
        AddWaitForSecondsInstruction(0.6f, true);
        AddHoleInstruction("MainPanel/VI_Setting/Menu(Clone)/ScrollView/Table/Collection", 2, false, "Please click here.", MaskToolMain.TextPosition.Up);
        AddWaitForSecondsInstruction(0.6f, true);
        AddConversationInstruction("Inka", "Here is the Handbook of your spell cards. When you learn a new spell, don't forget to come and collect your reward.");
        AddWaitingInstruction();
        base.Start();
	}
    protected override void OnCompleted()
    {
        // Records PF_Director_Collection through DirectorRoot when the sequence completes.
        DirectorRoot.CompleteDirector(PlayerData.Flags.PF_Director_Collection, true);
    }
}
