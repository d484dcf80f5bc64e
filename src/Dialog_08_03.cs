/*
 * Places an opening line and a two-choice prompt, then attaches one Portrait reply to the prompt
 * for each choice. No battle or give-back step is added.
 */
using BraveVan;
using UnityEngine;

public class Dialog_08_03 : Dialog_Base
{
    private void Start()
    {
        NTree root = GetRoot();
        string id_1 = GetPortrait(1);
        root = AddConversationInstruction(root, id_1, "Leave everything valuable, and we shall spare you your life.");
        NTree optionNode = AddConversationWithOptionsInstruction(root, Portrait, "No.", "Fine.");
            root = AddConversationAndWaitingInstruction(optionNode, Portrait, "No way.", 1);
        // The second reply is also attached to optionNode, not to the first reply.
        root = AddConversationAndWaitingInstruction(optionNode, Portrait, "Fine! If only you can beat us.", 1);
    }

}
