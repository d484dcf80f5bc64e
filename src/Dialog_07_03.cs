/*
 * Chains three lines that alternate between Portrait and GetPortrait slot 1. Both Portrait lines
 * pass a trailing 1.
 */
using BraveVan;
using UnityEngine;

public class Dialog_07_03 : Dialog_Base
{
    private void Start()
    {
        NTree root = GetRoot();

        root = AddConversationAndWaitingInstruction(root, Portrait, "(Collecting tree sap)", 1);
        root = AddConversationAndWaitingInstruction(root, GetPortrait(1), "(Squeaking angrily)");
        root = AddConversationAndWaitingInstruction(root, Portrait, "Oh no. They thought I am harming the tree. How terrible...", 1);
    }
}
