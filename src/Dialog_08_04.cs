/*
 * Chains three lines that alternate between GetPortrait slot 1 and Portrait, with no choice or
 * battle. Only the Portrait line passes a trailing 1.
 */
using BraveVan;
using UnityEngine;

public class Dialog_08_04 : Dialog_Base
{
    private void Start()
    {
        NTree root = GetRoot();
        string id_1 = GetPortrait(1);
        root = AddConversationAndWaitingInstruction(root, id_1, "Leave everything valuable, and we shall spare you your life.");
        root = AddConversationAndWaitingInstruction(root, Portrait, "Why do you pirates use the same lines all the time?", 1);
        root = AddConversationAndWaitingInstruction(root, id_1, "Die!");
    }
}
