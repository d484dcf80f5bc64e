/*
 * Chains two lines, first from Inka and then from Renatus, with no choice or battle. The second
 * line marks its tip phrase with the bracketed hex markers.
 */
using BraveVan;
using UnityEngine;

public class Dialog_06_04 : Dialog_Base
{

    private void Start()
    {
        NTree root = GetRoot();
        root = AddConversationAndWaitingInstruction(root, "Inka", "This kiddo is pretty genious, Renatus. Come have a game with him!");
        root = AddConversationAndWaitingInstruction(root, "Renatus", "Well, Arndris taught you how to counter sorceries with traps. And I am good at attacking with direct sorceries. Regarding the enemies like me, the best way for you is to [ffef00]counter sorceries with traps[ffffff].\nLet's try it out!");
    }
}
