/*
 * Chains three lines with no choice or battle, with speakers taken from GetPortrait slots 3, 2 and
 * 1, in that order.
 */
using BraveVan;
using UnityEngine;

public class Dialog_05_05 : Dialog_Base
{

    private void Start()
    {
        NTree root = GetRoot();
        root = AddConversationAndWaitingInstruction(root, GetPortrait(3), "(Squeaking)");
        root = AddConversationAndWaitingInstruction(root, GetPortrait(2), "Go away!", 1);
        root = AddConversationAndWaitingInstruction(root, GetPortrait(1), "Raarghhhhh!");
    }
}
