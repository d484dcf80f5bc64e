/*
 * Chains three lines from GetPortrait slots 3, 2 and 1 in sequence, with no choice or battle. The
 * second line carries a trailing 1 that the other two lines omit.
 */
using BraveVan;
using UnityEngine;

public class Dialog_05_07 : Dialog_Base
{
    private void Start()
    {
        NTree root = GetRoot();
        root = AddConversationAndWaitingInstruction(root, GetPortrait(3), "Nomad Valley is the home of we nomads. It's not a place you can come and go without our permissions.");
        root = AddConversationAndWaitingInstruction(root, GetPortrait(2), "These traitors have found their home. It's an outrage! Let's teach them a lesson nicely.", 1);
        root = AddConversationAndWaitingInstruction(root, GetPortrait(1), "Humph! Called us traitors... Why don't you just look at how Qiwu turned this land into! \nI'm not gonna bother explaining all these to you. Get them, brothers!");
    }
}
