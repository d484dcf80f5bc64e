/*
 * Builds a tree that opens with a Portrait line and an enemy line, then a two-choice prompt. The
 * first branch plays a short reply, fights, waits for the end, then plays a blank entry with last
 * argument 1, two closing lines and a give-back. The second branch goes straight into the battle
 * from the prompt, then plays a blank entry with last argument 0, one closing line and a
 * give-back. subRoot holds the first node of each branch.
 */
using BraveVan;
using UnityEngine;

public class Dialog_07_04 : Dialog_Base
{
    private void Start()
    {
        NTree root = GetRoot();
        NTree subRoot = null;

        root = AddConversationAndWaitingInstruction(root, Portrait, "Whew! It's freezing here.\nWhy is it blasting blizzard here! This is awkward.", 1);

        string id_1 = GetPortrait(1);

        root = AddConversationInstruction(root, id_1, "Hahaha! Taste the power of my freezing magic!");
        // Both branches attach to this node, so it is kept apart from root.
        NTree optionNode = AddConversationWithOptionsInstruction(root, Portrait, "Such puny magic can never trap me.", "Blackrobes again? Will it ever be an end?");


            subRoot = AddConversationAndWaitingInstruction(optionNode, id_1, "Argh!");
            root = AddBeginBattleInstruction(subRoot);
            root = AddWaitForEndInstruction(root);
            root = AddConversationInstruction(root, null, string.Empty, 1);

            root = AddConversationAndWaitingInstruction(root, id_1, "Sooner or later, Lord Ragnarek will be back. Ahhh... (Falling down)");
            root = AddConversationAndWaitingInstruction(root, Portrait, "Whew! Finally got some Essence of Ynah. Let's take it back to the Alliance at once!", 1);
            root = AddGiveBackInstruction(root);

            // The second branch opens with the battle itself, attached directly to optionNode with
            // no reply line before it.
            subRoot = AddBeginBattleInstruction(optionNode);
            root = AddWaitForEndInstruction(subRoot);
            // Here the blank entry passes 0 as its last argument, unlike the first branch, which
            // passes 1.
            root = AddConversationInstruction(root, null, string.Empty, 0);
            root = AddConversationAndWaitingInstruction(root, Portrait, "Whew! Finally got some Essence of Ynah. Let's take it back to the Alliance at once!", 1);
            root = AddGiveBackInstruction(root);
    }
}
