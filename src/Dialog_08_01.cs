using BraveVan;
using UnityEngine;

/// <summary>
/// Adds one line from GetPortrait slot 1 to the root, with nothing after it.
/// </summary>
public class Dialog_08_01 : Dialog_Base
{
    private void Start()
    {
        NTree root = GetRoot();

        root = AddConversationAndWaitingInstruction(root, GetPortrait(1), "Give out the Essence of Ynah!");
    }
}
