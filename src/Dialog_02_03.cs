/*
 * Chains two enemy lines, the first under portrait slot 2 and the second under slot 1, in that
 * order.
 */
using UnityEngine;

public class Dialog_02_03 : Dialog_Base
{
    // Use this for initialization
    void Start()
    {
        NTree p = GetRoot();
        p = AddConversationAndWaitingInstruction(p, GetPortrait(2), "Did you just kill our brothers? Huh?");
        p = AddConversationAndWaitingInstruction(p, GetPortrait(1), "Boss, don't bother talking to this rat. Take him down!");
    }
}
