/*
 * Adds a single Portrait line with a trailing 1 to the root, with nothing chained after it.
 */
using BraveVan;
using UnityEngine;

public class Dialog_07_01 : Dialog_Base
{

    private void Start()
    {
        NTree root = GetRoot();
        root = AddConversationAndWaitingInstruction(root, Portrait, "This place is filled with a tang of death.\nTo collect Breath of Dead, the materials of invisibility potion, there's no way we can avoid meeting these undead creatures.", 1);
    }

}
