/*
 * Chains three lines that alternate between portrait slots 1 and 2. The first and third are chant
 * lines, shown as given, with a newline between the stage note and the chant.
 */
using UnityEngine;

public class Dialog_02_04 : Dialog_Base
{
    // Use this for initialization
    void Start()
    {
        NTree p = GetRoot();
        p = AddConversationAndWaitingInstruction(p, GetPortrait(1), "(Chanting spells)\nNire mundua etorri, Lagnoras. Mundu hori purifikatu behar da!");
        p = AddConversationAndWaitingInstruction(p, GetPortrait(2), "Oops! Caught by that kiddo! Kill him!");
        p = AddConversationAndWaitingInstruction(p, GetPortrait(1), "(Chanting spells)\nMesedez me boterea pertsona zikin hau kentzeko.");
    }
}
