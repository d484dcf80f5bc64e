/*
 * Builds a tree with an opening line and a two-choice prompt, with one branch hung from the prompt
 * node per choice. The first branch goes straight into a battle. The second plays one reply line
 * before its battle. Both wait for the battle to end, then play a closing exchange and a give-back
 * step. Reassigning root chains steps in sequence, while optionNode stays fixed so both branches
 * can attach to it.
 */
using BraveVan;
using UnityEngine;

public class Dialog_05_04 : Dialog_Base
{
    // Use this for initialization
    private void Start()
    {
        NTree root = GetRoot();

        NTree subRoot = null;

        string id_1 = GetPortrait(1);
        root = AddConversationInstruction(root, id_1, "What a fight! I'm wondering if I could have the honor to have a round of competition with you?");
        // optionNode is kept in its own variable because both branches below must start from this
        // node.
        NTree optionNode = AddConversationWithOptionsInstruction(root, Portrait, "Sure.", "I uh... Do you have to be this polite?");
        root = AddBeginBattleInstruction(optionNode);
        root = AddWaitForEndInstruction(root);
            root = AddConversationInstruction(root, null, string.Empty, 1);
            root = AddConversationAndWaitingInstruction(root, id_1, "No wonder they say that \"there is always someone out there that is better than you.\" I should get more trainings.");
            root = AddConversationAndWaitingInstruction(root, Portrait, "Thanks for the game.", 1);
            root = AddGiveBackInstruction(root);

        // The second branch starts from optionNode, not from where the first branch ended, so the
        // two paths stay separate.
        subRoot = AddConversationAndWaitingInstruction(optionNode, id_1, "If I accidentally hurt you during the fight, please forgive me.");
        root = AddBeginBattleInstruction(subRoot);
        root = AddWaitForEndInstruction(root);
            // This is the same null-speaker, blank entry as in the first branch, but with 0 as its
            // last argument instead of 1.
            root = AddConversationInstruction(root, null, string.Empty, 0);
            root = AddConversationAndWaitingInstruction(root, Portrait, "Oh my, did I hurt you? Please forgive me! Haha.", 1);
            root = AddConversationAndWaitingInstruction(root, id_1, "It's fine.");
            root = AddGiveBackInstruction(root);
    }
}
