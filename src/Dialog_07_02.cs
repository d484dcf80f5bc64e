/*
 * Chains a Portrait line with a trailing 1, then a reply from GetPortrait slot 1, with no choice
 * or battle.
 */
using BraveVan;
using UnityEngine;

public class Dialog_07_02 : Dialog_Base
{
    private void Start()
    {
        NTree root = GetRoot();

        root = AddConversationAndWaitingInstruction(root, Portrait, "Looks like the Volcanic Rock that Inka mentioned will be here!", 1);
        root = AddConversationAndWaitingInstruction(root, GetPortrait(1), "Hehe. You must be that kid who's been messing with us. Let's see how you are going to get away this time. Muahaha!");
    }
}
