/*
 * Scripts a skeleton fight with a two-option reply that changes the route into battle. The first
 * chain from otree goes straight into the battle and a grateful ending. The second first adds an
 * apology and the player's answer, then runs its own battle, clearing step and ending. Each chain
 * ends in its own give-back node.
 */
using UnityEngine;

public class Dialog_04_02 : Dialog_Base
{
    // Use this for initialization
    void Start()
    {
        NTree p = GetRoot();
        NTree otree = null;

        p = AddConversationAndWaitingInstruction(p, "SkeletonSoldier", "Roar! Roar!");
        p = AddConversationInstruction(p, "Soldier01", "Watch me burn you to death...\nHmmm... Why doesn't it hurt? Oh my! Help!!!");
        otree = AddConversationWithOptionsInstruction(p, Dialog_Base.Portrait, "These skeleton soldiers are not easy to deal with. Let's fight together!", "Look at you... It's obvious that you've never paid much attention to your training. Oh boy...");

        p = AddBeginBattleInstruction(otree);
        p = AddWaitForEndInstruction(p, false);
        p = AddConversationInstruction(p, null, string.Empty, 1);  // Remove all
        p = AddConversationAndWaitingInstruction(p, "Soldier01", "You are my savior. No matter what kind of trouble you run into, I will strive my best to help you!");
        p = AddGiveBackInstruction(p);

        // Restarting from otree rather than from p begins the second option's chain; continuing
        // from p here would append after the first chain's give-back node.
        p = AddConversationAndWaitingInstruction(otree, "Soldier01", "I was wrong. Help me! Please don't just leave it this way.");
        p = AddConversationAndWaitingInstruction(p, Dialog_Base.Portrait, "Thank God you know it's your fault.", 1);
        p = AddBeginBattleInstruction(p);
        p = AddWaitForEndInstruction(p, false);
        p = AddConversationInstruction(p, null, string.Empty);  // Remove all
        p = AddConversationAndWaitingInstruction(p, Dialog_Base.Portrait, "Do pay more attention to practicing from now on.", 1);
        p = AddConversationAndWaitingInstruction(p, "Soldier01", "Alright. Noted...");
        p = AddGiveBackInstruction(p);
    }

}
