/*
 * Builds a tree with an opening line and a three-choice prompt, then hangs three branches from the
 * prompt node. Each branch plays a reply, fights, waits for the battle to end, plays a blank entry
 * with last argument 1 and closing lines, then adds a give-back step. The first branch has unique
 * closing text. The second and third share their closing lines. The third adds an extra pre-battle
 * line. id_0 is fetched but is not used in any of the calls shown.
 */
using BraveVan;
using UnityEngine;

public class Dialog_10_05 : Dialog_Base
{
    private void Start()
    {
        NTree root = GetRoot();
        NTree subRoot = null;

        string id_0 = GetPortrait(0);
        string id_1 = GetPortrait(1);

        root = AddConversationInstruction(root, id_1, "Leave everything valuable, and we shall spare you your life.");

        // The prompt lists three option texts, and three branches below attach to this node.
        NTree optionNode = AddConversationWithOptionsInstruction(root, Portrait,
            "Where am I?",
            "Leave everything valuable, and we shall spare you your life.",
            "Not again. Where do all these pirates come from?");


        // The first branch begins here; subRoot holds its head so the battle can chain onto it.
        subRoot = AddConversationAndWaitingInstruction(optionNode, id_1, "Leave your valuables, and I will tell you. Haha.");
        root = AddBeginBattleInstruction(subRoot);
        root = AddWaitForEndInstruction(root);
            root = AddConversationInstruction(root, null, string.Empty, 1);
            root = AddConversationAndWaitingInstruction(root, id_1, "Please don't! I'll tell you where you are!");
            root = AddConversationAndWaitingInstruction(root, Portrait, "So, this is an island off the coast of the Kingdom of Darkness. I just want to see if you would lie to us.\nI will let you go this time, but we are going to \"borrow\" your ship.", 1);
            root = AddConversationAndWaitingInstruction(root, id_1, "....");
        // The give-back step sits at the outer indent but still chains from the last closing line
        // through root.
        root = AddGiveBackInstruction(root);

        // The second branch restarts from optionNode, discarding the end of the first branch held
        // in root.
        subRoot = AddConversationAndWaitingInstruction(optionNode, id_1, "Damn it! Kill him!");
        root = AddBeginBattleInstruction(subRoot);
        root = AddWaitForEndInstruction(root);
            root = AddConversationInstruction(root, null, string.Empty, 1);
            root = AddConversationAndWaitingInstruction(root, id_1, "Please! Don't kill me!");
            root = AddConversationAndWaitingInstruction(root, Portrait, "I'll let you go this time. Just run as far as you can. However, I would like to take that ship!", 1);
            root = AddConversationAndWaitingInstruction(root, id_1, "....");
        root = AddGiveBackInstruction(root);


        // The third branch has two reply lines before its battle, so the second reply chains from
        // subRoot.
        subRoot = AddConversationAndWaitingInstruction(optionNode, id_1, "I've been a pirate for 3 decades! You don't know how competitive this job had become since 5 years ago. Now there are more pirates than fat meat to pillage. Some unluck ones were even killed by other stronger pirates. So this time, it's going to be my last raid!");
        root = AddConversationAndWaitingInstruction(subRoot, id_1, "Why did I bother saying all these? Get them, brothers!");
        root = AddBeginBattleInstruction(root);
        root = AddWaitForEndInstruction(root);
            // The post-battle steps from here match the second branch exactly.
            root = AddConversationInstruction(root, null, string.Empty, 1);
            root = AddConversationAndWaitingInstruction(root, id_1, "Please! Don't kill me!");
            root = AddConversationAndWaitingInstruction(root, Portrait, "I'll let you go this time. Just run as far as you can. However, I would like to take that ship!", 1);
            root = AddConversationAndWaitingInstruction(root, id_1, "....");
        root = AddGiveBackInstruction(root);
    }
}
