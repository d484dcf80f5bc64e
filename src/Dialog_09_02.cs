/*
 * Builds a tree that leads into a two-choice prompt and one branch per choice. Each branch ends in
 * the same battle, the same post-battle lines and a give-back. In the first branch, the SoldierW02
 * ritual reply comes right after the prompt. In the second, a Grand Priest line from GetPortrait
 * slot 1 comes first, and the ritual reply is delayed. Slot 0 and slot 1 ids are fetched once and
 * reused throughout.
 */
using BraveVan;
using UnityEngine;

public class Dialog_09_02 : Dialog_Base
{
    private void Start()
    {
        NTree root = GetRoot();
        NTree subRoot = null;
        // id_0 appears only on lines that pass a trailing 1, and id_1 only on lines that pass
        // none.
        string id_0 = GetPortrait(0);
        string id_1 = GetPortrait(1);

        root = AddConversationAndWaitingInstruction(root, id_1, "(Just got rid of the soldiers and caught up with others, you found that another group of enemy appears)\nHehehe. You just stole from our kingdom, and you think you can get away?");
        root = AddConversationAndWaitingInstruction(root, "SoldierE02", "What are we gonna do? That thing seems quite tough. We're dead as meat!", 1);
        root = AddConversationInstruction(root, "SoldierW02", "Sir! I know a little bit about the Ritual of Teleportation. May I?");
        // Both branches below attach to this node.
        NTree optionNode = AddConversationWithOptionsInstruction(root, Portrait, "Yeah. We're counting on you.", "We can just fight our way!");
        // subRoot holds the head of the first branch, so the next line can chain onto it.
        subRoot = AddConversationAndWaitingInstruction(optionNode, "SoldierW02", "Alright then. But the ritual requires some time to perform. You have to defend me for a while. Don't let them disrupt me.");
        // From here root carries the first branch up to its give-back step.
        root = AddConversationAndWaitingInstruction(subRoot, id_0, "Okay! Brothers! Let's defed him with all our strength. Make sure the ritual is not disruptted! Attack!", 1);
        root = AddBeginBattleInstruction(root);
        root = AddWaitForEndInstruction(root);
            // This blank, null-speaker entry passes 1 in both branches of this file.
            root = AddConversationInstruction(root, null, string.Empty, 1);
            
            root = AddConversationAndWaitingInstruction(root, "SoldierW02", "Done!\n(Ritual is completed. Everyone has been ported to an unknown place)");
            root = AddConversationAndWaitingInstruction(root, id_0, "Whew! Although we don't know where we are, but we are finally safe.\nLet's scout around and figure out how to get back to the Alliance.", 1);
            root = AddGiveBackInstruction(root);

        // The second branch starts from optionNode and assigns straight to root. This is possible
        // because the end of the first branch is no longer needed.
        root = AddConversationAndWaitingInstruction(optionNode, id_1, "Hehehe. Do you have any idea whom I am?\n(the Grand Priest raises his right hand. A dark shadow lurks into a soldier, and the soldier goes down.)");
        root = AddConversationAndWaitingInstruction(root, id_0, "Go get ready with Ritual of Teleportation. Hurry!", 1);
        // The same SoldierW02 line opens the first branch. In this branch it comes after two extra
        // lines.
        root = AddConversationAndWaitingInstruction(root, "SoldierW02", "Alright then. But the ritual requires some time to perform. You have to defend me for a while. Don't let them disrupt me.");
        root = AddConversationAndWaitingInstruction(root, id_0, "Hmm. It doesn't seem like a reliable ritual. Whatever. We don't have other choices anyway. Keep going brothers!", 1);
        root = AddBeginBattleInstruction(root);
        root = AddWaitForEndInstruction(root);
            root = AddConversationInstruction(root, null, string.Empty, 1);
            root = AddConversationAndWaitingInstruction(root, "SoldierW02", "Done!\n(Ritual is completed. Everyone has been ported to an unknown place)");
            root = AddConversationAndWaitingInstruction(root, id_0, "Whew! Although we don't know where we are, but we are finally safe.\nLet's scout around and figure out how to get back to the Alliance.", 1);
            root = AddGiveBackInstruction(root);
    }

}
