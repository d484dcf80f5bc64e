/*
 * Builds a tree with an opening line, then a two-choice prompt whose two branches both end in a
 * battle. Each branch plays a different reply, then starts a battle, waits for it to end, and
 * plays the same closing lines and give-back step. subRoot takes the first node of each branch,
 * and root follows the chain from there. optionNode stays fixed so the second branch can start
 * from it again.
 */
using BraveVan;
using UnityEngine;

public class Dialog_05_06 : Dialog_Base
{
    private void Start()
    {
        NTree subRoot = null;

        string id_1 = GetPortrait(1);
        NTree root = GetRoot();
        root = AddConversationInstruction(root, id_1, "Every soul's silhouette is revealed under the breath of Ynah, but yours is surprisingly vague and subtle.");
        // Both branches below attach to this node. It has to outlive the reassignments of root
        // inside the first branch.
        NTree optionNode = AddConversationWithOptionsInstruction(root, Portrait, "Is it a good thing or a bad thing?", "Could I turn out to be a big bad villain in the future or what?");

        subRoot = AddConversationAndWaitingInstruction(optionNode, id_1, "Neither good nor bad.\nCould I have a fight with you? I would like to get to know more about you.");
        root = AddBeginBattleInstruction(subRoot);
        root = AddWaitForEndInstruction(root);
            root = AddConversationInstruction(root, null, string.Empty, 0);
            root = AddConversationAndWaitingInstruction(root, Portrait, "What's the result?", 1);
            root = AddConversationAndWaitingInstruction(root, id_1, "... (Remaining silent)");
            root = AddGiveBackInstruction(root);

        // The second branch differs from the first only in this reply text. Everything after the
        // battle is identical.
        subRoot = AddConversationAndWaitingInstruction(optionNode, id_1, "That's a secret I cannot give away.\nCould I have a fight with you? I would like to know more about you.");
        root = AddBeginBattleInstruction(subRoot);
        root = AddWaitForEndInstruction(root);
            root = AddConversationInstruction(root, null, string.Empty, 0);
            root = AddConversationAndWaitingInstruction(root, Portrait, "What's the result?", 1);
            root = AddConversationAndWaitingInstruction(root, id_1, "... (Remaining silent)");
            root = AddGiveBackInstruction(root);
    }
}
