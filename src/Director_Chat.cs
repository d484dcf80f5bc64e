/*
 * Runs a short chat tutorial. Inka's dialogue lines each wait for the player, and highlighted
 * clicks on the social option and its Chat entry each have a 0.6 s pause after them. All steps are
 * added before base.Start() is called.
 */
using UnityEngine;

public class Director_Chat : Director_Base
{
    protected override void Start()
    {
        AddWaitForSecondsInstruction(1.0f, true);
        AddConversationInstruction("Inka", "Hey, I am Inka.\nYou can go talk to other veterans if you've got time. It'll help you a lot!");
        AddWaitingInstruction();
        AddConversationInstruction("Inka", "What? You didn't know there's a chatroom inside the barracks? Let me show you the way!");
        AddWaitingInstruction();
        AddHoleInstruction("MainOptions/Option05", 2, false, "Please click here.", MaskToolMain.TextPosition.Left);
        AddWaitForSecondsInstruction(0.6f, true);
        AddHoleInstruction("MainPanel/V_Social/Options/Scroll/Chat", 2, false, "Please click here.", MaskToolMain.TextPosition.Up);
        AddWaitForSecondsInstruction(0.6f, true);
        AddConversationInstruction("Inka", "Here it is! Say hi to everyone! Feel free to ask anything you want. I'm sure a lot of people are willing to answer you.");
        AddWaitingInstruction();
	    base.Start();
	}
    protected override void OnCompleted()
    {
        // Marks PF_Director_Chat through DirectorRoot so this walkthrough counts as finished.
        DirectorRoot.CompleteDirector(PlayerData.Flags.PF_Director_Chat, true);
    }
}
