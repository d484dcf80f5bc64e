/*
 * Gives a second round of advice as four Arndris dialogue lines, each followed by a waiting step,
 * after a 1.0 s pause. It is built like Director_Dead1 but completes a separate flag, so both
 * walkthroughs can run independently.
 */
using UnityEngine;

public class Director_Dead2 : Director_Base
{
    protected override void Start()
    {
        AddWaitForSecondsInstruction(1.0f, true);
        AddConversationInstruction("Arndris", "Hey, running into troubles again? Keep going!\nEach dungeon is marked with suitable level accordingly. If your level isn't high enough, you can focus on levelling up first!");
        AddWaitingInstruction();
        AddConversationInstruction("Arndris", "Don't forget to equip the proper items, and upgrade your equips via [ffef00]Daily Missions[ffffff] and [ffef00]Imp Dungeons[ffffff].\nDon't look down on items' effects. With a complete suit of items, you could be very powerful!");
        AddWaitingInstruction();
        AddConversationInstruction("Arndris", "Besides, [ffef00]Imp Dungeons[ffffff] and [ffef00]the Arena[ffffff] are excellent places for levelling up. The rewards are lavish as well. Drill yourself with these Dungeons!");
        AddWaitingInstruction();
        AddConversationInstruction("Arndris", "Keep it up!");
        AddWaitingInstruction();
        base.Start();
	}
    protected override void OnCompleted()
    {
        // Records PF_Director_Dead2 through DirectorRoot.
        DirectorRoot.CompleteDirector(PlayerData.Flags.PF_Director_Dead2, true);
    }
}
