/*
 * Chains two lines: a narration under portrait slot 0, then an enemy taunt under slot 1.
 */
using UnityEngine;

public class Dialog_02_02 : Dialog_Base
{
    // Use this for initialization
    void Start()
    {
        NTree p = GetRoot();
        p = AddConversationAndWaitingInstruction(p, GetPortrait(0), "(Arriving at the Arcane Library)", 1);
        p = AddConversationAndWaitingInstruction(p, GetPortrait(1), "Haha! You are trapped now! Watch my shadow bolt!");
    }
}
