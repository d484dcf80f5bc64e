/*
 * Chains three lines at the port: a narration under portrait slot 0, an ally named directly, then
 * a taunt under slot 1.
 */
using UnityEngine;

public class Dialog_02_01 : Dialog_Base
{
    // Use this for initialization
    void Start()
    {
        NTree p = GetRoot();
        p = AddConversationAndWaitingInstruction(p, GetPortrait(0), "(Arriving at the port)");
        p = AddConversationAndWaitingInstruction(p, "Duken", "Hey, recruit! The one riding Bikja over there doesn't seem so tough. It's all yours!", 1);
        p = AddConversationAndWaitingInstruction(p, GetPortrait(1), "Watch my Bikja bite you all to death! Haha!");
    }
}
