/*
 * Scripts a three-option confrontation in which each option leads to its own battle and outcome.
 * Portrait slots 0, 1 and 2 are read once and reused. All three chains start from otree, one for
 * each option string: the first gets a retort, the second an angry line and then a death with two
 * closing remarks, the third a reply under slot 2 and one under slot 1. Each chain runs a battle,
 * clears the lines after it and ends in its own give-back node.
 */
using UnityEngine;

public class Dialog_04_03 : Dialog_Base
{
    // Use this for initialization
    void Start()
    {
        NTree p = GetRoot();
        NTree otree = null;

        string playerPort = GetPortrait(0);
        string boss01Port = GetPortrait(1);
        string boss02Port = GetPortrait(2);

        p = AddConversationInstruction(p, boss01Port, "You fools! The true Gods will be taking over this wretch world soon.\nStop fighting! Let us all welcome the rise of the new world.", 0);
        otree = AddConversationWithOptionsInstruction(p, playerPort, "Die! Scum!", "I am your True God. Why haven't you knelt down before me?", "What a beautiful day!");
        // The first option's chain starts here; p is then extended with its battle and ending
        // before the next chain restarts from otree.
        p = AddConversationAndWaitingInstruction(otree, boss01Port, "Humph! You little rat just don't realize how weak you are.");

        p = AddBeginBattleInstruction(p);
        p = AddWaitForEndInstruction(p, false);

        p = AddConversationInstruction(p, null, string.Empty, 1);  // Remove all
        p = AddConversationAndWaitingInstruction(p, boss01Port, "You've got balls indeed. However, this is just a beginning...");
        p = AddGiveBackInstruction(p);

        p = AddConversationAndWaitingInstruction(otree, boss01Port, "How dare you insult your True God! You should be condemned to death!");
        p = AddBeginBattleInstruction(p);
        p = AddWaitForEndInstruction(p, false);
        p = AddConversationInstruction(p, null, string.Empty, 1);  // Remove all
        p = AddConversationAndWaitingInstruction(p, boss01Port, "No...  How on earth.... (dead)");
        p = AddConversationAndWaitingInstruction(p, playerPort, "This guy seems to have something more to say. Pity.", 1);
        p = AddConversationAndWaitingInstruction(p, boss02Port, "Yeah. We might have been a little bit too rash...", 1);
        p = AddGiveBackInstruction(p);

        p = AddConversationAndWaitingInstruction(otree, boss02Port, "How is it beautiful?", 1);
        p = AddConversationAndWaitingInstruction(p, boss01Port, "Stop babbling. It's time to reshape this world.");

        p = AddBeginBattleInstruction(p);
        p = AddWaitForEndInstruction(p, false);
        p = AddConversationInstruction(p, null, string.Empty, 1);  // Remove all
        p = AddConversationAndWaitingInstruction(p, boss01Port, "Oh no. Can't believe I lost to this kind of guy.");
        p = AddGiveBackInstruction(p);
    }
}
