/*
 * Chains two lines from the literal speaker Inka in sequence. The second line wraps the spell name
 * in the same bracketed hex markers used in other tip lines.
 */
using BraveVan;
using UnityEngine;

public class Dialog_06_02 : Dialog_Base
{
    private void Start()
    {
        NTree root = GetRoot();
        root = AddConversationAndWaitingInstruction(root, "Inka", "Hey kid, you did well!\nYou learnt about the spell of Stonewell from that old man the Duken, yeah? Show me what you just learnt!");
        root = AddConversationAndWaitingInstruction(root, "Inka", "Watch me attack with creatures. Take this! Don't forget to cast [ffef00]Stonewall[ffffff] to counter me. ^_<");
    }
}
