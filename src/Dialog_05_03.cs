/*
 * Plays four lines in a fixed order, with no choice and no battle, each chained onto the node
 * returned by the previous call. Speakers are given as literal portrait ids here rather than
 * looked up with GetPortrait.
 */
using BraveVan;
using UnityEngine;

public class Dialog_05_03 : Dialog_Base
{

    private void Start()
    {
        NTree root = GetRoot();

        root = AddConversationAndWaitingInstruction(root, "SoldierW02", "Welcome to Midr, the capital of the Kingdom of Water. King Afl instructed us to make sure you are invited to the Bikja Contest we are holding now.");
        root = AddConversationAndWaitingInstruction(root, Portrait, "Would it be okay if I don't have any Bikja?", 1);
        root = AddConversationAndWaitingInstruction(root, "SoldierW02", "It's fine. You are our honored guest. We are hereby sending out the Kingdom of Water's Warriors to compete with you.");
        root = AddConversationAndWaitingInstruction(root, "SoldierW01", "Ughhh!", 1);
    }

}
