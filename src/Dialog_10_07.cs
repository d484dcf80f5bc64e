/*
 * Builds a tree that opens with a Portrait line and a forest guardian line, then a two-choice
 * prompt. The first branch repeats the choice as a Portrait line, fights, waits, and ends with one
 * guardian line and a give-back. The second plays a guardian reply and a Portrait reply before its
 * battle, then a Portrait line and a give-back. subRoot holds the first node of each branch, and
 * root follows the chain from there.
 */
using BraveVan;
using UnityEngine;

public class Dialog_10_07 : Dialog_Base
{

    // Use this for initialization
    void Start()
    {
        NTree root = GetRoot();
        NTree subRoot = null;

        string id_1 = GetPortrait(1);

        root = AddConversationAndWaitingInstruction(root, Portrait, "Finally! Here's Kuxaan's territory. We should be safe here. That forest ahead seems to be rich. Let's replenish our food.", 1);
        root = AddConversationInstruction(root, id_1, "(Crossing the forest) I am the Elf who guards this forest. If you want to take things from the forest, you must prove your strength first!");
        // optionNode stays fixed so both branches below can attach to it.
        NTree optionNode = AddConversationWithOptionsInstruction(root, Portrait, "Come on!", "What the heck? We're just looking for things to eat and that requires a test as well?");

        // The first branch echoes the first option text as a spoken Portrait line before the
        // battle.
        subRoot = AddConversationAndWaitingInstruction(optionNode, Portrait, "Come on!", 1);
        root = AddBeginBattleInstruction(subRoot);
        root = AddWaitForEndInstruction(root);
            root = AddConversationInstruction(root, null, string.Empty, 1);
            root = AddConversationAndWaitingInstruction(root, id_1, "You've passed our test. Be our guest.");
            root = AddGiveBackInstruction(root);

        // The second branch restarts from optionNode, not from the end of the first branch.
        subRoot = AddConversationAndWaitingInstruction(optionNode, id_1, "Your aggressive personality is not allowed in this forest. Please leave at once. We won't provide you with any supply.");
        root = AddConversationAndWaitingInstruction(subRoot, Portrait, "No tests? Awesome. Let's take what we want by force!", 1);
        root = AddBeginBattleInstruction(root);
        root = AddWaitForEndInstruction(root);
            // Here the blank entry passes 0, while the first branch passes 1, and no line from
            // id_1 follows.
            root = AddConversationInstruction(root, null, string.Empty, 0);
            root = AddConversationAndWaitingInstruction(root, Portrait, "Brothers! Get back to the ship once you get your supplies!", 1);
            root = AddGiveBackInstruction(root);
    }
}
