/*
 * Chains six lines in sequence, alternating between Portrait, the literal SoldierE02 id and
 * GetPortrait slot 1, with no choice or battle. Every Portrait line passes a trailing 1.
 */
using BraveVan;
using UnityEngine;

public class Dialog_09_01 : Dialog_Base
{

    private void Start()
    {
        NTree root = GetRoot();

        string id_1 = GetPortrait(1);

        root = AddConversationAndWaitingInstruction(root, Portrait, "Whew! With invisibility potion, I've finally collected a large amount of Erneuern Crystal. You guys should head to the beach first. Reinforcement from the Alliance will be there to pick you up.", 1);
        root = AddConversationAndWaitingInstruction(root, "SoldierE02", "Yes, sir!");
        // The parenthesised narration is part of the spoken text, so it appears as a Portrait line
        // rather than as a separate step.
        root = AddConversationAndWaitingInstruction(root, Portrait, "(Just then, the effects of Invisibility Potion ran out)\nUh-oh, we are revealed!", 1);
        root = AddConversationAndWaitingInstruction(root, id_1, "How on earth did these people get in here! Get them!");
        root = AddConversationAndWaitingInstruction(root, Portrait, "You go first. I will stop them!", 1);
        root = AddConversationAndWaitingInstruction(root, "SoldierE02", "Yes, sir!");
    }
}
