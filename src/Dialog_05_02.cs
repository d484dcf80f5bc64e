/*
 * Builds a scripted exchange: an opening line, then a two-choice prompt with a separate branch for
 * each choice. Each branch leads into a battle, waits for it to end, then plays a short closing
 * exchange and a give-back step. Every Add call receives the node the previous call returned, so
 * reassigning root chains the steps in order. optionNode is held separately so both branches can
 * be attached to it.
 */
using BraveVan;
using UnityEngine;

public class Dialog_05_02 : Dialog_Base
{
    private void Start()
    {
        NTree root = GetRoot();

        NTree subRoot = null;

        string id_1 = GetPortrait(1);
        root = AddConversationInstruction(root, id_1, "Hey, that was a good fight!\nBut I'm not as soft as that one!");

        // optionNode gets its own variable because two branches below start from it, and root is
        // overwritten by the first branch.
        NTree optionNode = AddConversationWithOptionsInstruction(root, Portrait, "Bring it on!", "Every person defeated by me told me he's a hard nut to crack.");
        root = AddBeginBattleInstruction(optionNode);
        root = AddWaitForEndInstruction(root);
            // This blank, null-speaker entry matches the one in the other branch except for its
            // last argument: 1 here, 0 there.
            root = AddConversationInstruction(root, null, string.Empty, 1);
            root = AddConversationAndWaitingInstruction(root, id_1, "You did got some guts. You won this time. We'll have to do it again some other day.");
            root = AddGiveBackInstruction(root);

        // The second branch is attached to optionNode again, not to the end of the first branch.
        subRoot = AddConversationAndWaitingInstruction(optionNode, id_1, "How arrogant!\nI shall let you witness the power of Senior Wizards from the Kingdom of Fire!");
        root = AddBeginBattleInstruction(subRoot);
        root = AddWaitForEndInstruction(root);
            root = AddConversationInstruction(root, null, string.Empty, 0);
            root = AddConversationAndWaitingInstruction(root, Portrait, "My my. Guess it's not that hard to deal with.", 1);
            root = AddConversationAndWaitingInstruction(root, id_1, "... ...");
            root = AddGiveBackInstruction(root);
    }
}
