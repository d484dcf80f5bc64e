/*
 * Chains two lines, an enemy line from GetPortrait slot 1 and then a reply from Portrait, with no
 * choice or battle.
 */
using BraveVan;
using UnityEngine;

public class Dialog_05_09 : Dialog_Base
{
    private void Start()
    {
        NTree root = GetRoot();
        root = AddConversationAndWaitingInstruction(root, GetPortrait(1), "Now that you came, you are not gonna leave here.");
        root = AddConversationAndWaitingInstruction(root, Portrait, "Guess we will have to pass through by force.", 1);
    }
}
