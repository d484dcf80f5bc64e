/*
 * Shows four of Arndris's dialogue lines after a 1.0 s opening pause, each followed by a waiting
 * step, and highlights no UI element. All steps are added before base.Start() is called, and
 * completion sets PF_Director_Dead1.
 */
using UnityEngine;

public class Director_Dead1 : Director_Base
{
    protected override void Start()
    {
        AddWaitForSecondsInstruction(1.0f, true);
        AddConversationInstruction("Arndris", "Hey, having trouble with certain dungeon? Keep your chin up! There are multiple ways to power up your characters.");
        AddWaitingInstruction();
        AddConversationInstruction("Arndris", "First, go to the character page and see if your talent points are all allocated. I suggest you take [ffef00]life maximum[ffffff] and [ffef00]action recovery[ffffff] as priorities first.");
        AddWaitingInstruction();
        AddConversationInstruction("Arndris", "Also, don't forget to carry [ffef00]enough cards[ffffff] before entering battles.\nDo note that once the spell cards are drawn up, you are defeated instantly!");
        AddWaitingInstruction();
        AddConversationInstruction("Arndris", "Keep it up!");
        AddWaitingInstruction();
        base.Start();
	}
    protected override void OnCompleted()
    {
        // Records PF_Director_Dead1 through DirectorRoot.
        DirectorRoot.CompleteDirector(PlayerData.Flags.PF_Director_Dead1, true);
    }
}
