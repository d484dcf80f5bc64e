/*
 * Adds one line from GetPortrait slot 1 to the root.
 */
using BraveVan;
using UnityEngine;

public class Dialog_10_01 : Dialog_Base
{

    private void Start()
    {
        NTree root = GetRoot();
        string id_1 = GetPortrait(1);

        root = AddConversationAndWaitingInstruction(root, id_1, "Roarrrr!");
    }

}
