using BraveVan;
using UnityEngine;

/// <summary>
/// Chains two lines, first from GetPortrait slot 1 and then from Portrait with a trailing 1, with
/// no choice or battle.
/// </summary>
public class Dialog_10_06 : Dialog_Base
{
    private void Start()
    {
        NTree root = GetRoot();
        string id_1 = GetPortrait(1);

        root = AddConversationAndWaitingInstruction(root, id_1, "These guys stole our precious Erneuern Crystal. Kill them!");
        root = AddConversationAndWaitingInstruction(root, Portrait, "Oh my, people from the Kingdom of Darkness have tracked us all the way here.", 1);
    }

}
