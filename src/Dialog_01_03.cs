/*
 * Builds a one-speaker fight script: a taunt, the battle, a wait node and the speaker's collapse
 * line, closed by a give-back node. The order of the calls is the order of the chain.
 */
using UnityEngine;

public class Dialog_01_03 : Dialog_Base
{
    // Use this for initialization
    void Start()
    {
        NTree p = GetRoot();
        p = AddConversationAndWaitingInstruction(p, "BlackMan01", "You worm are just perfect for me to test how powerful the Starta power I just drew is! Hehehe...");

        p = AddBeginBattleInstruction(p);
        p = AddWaitForEndInstruction(p, false);

        p = AddConversationAndWaitingInstruction(p, "BlackMan01", "You... No way... (Collapsed)");

        p = AddGiveBackInstruction(p);
    }
}
