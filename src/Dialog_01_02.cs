/*
 * Same taunt, battle, wait and defeat-line sequence as the other single-fight scripts, each helper
 * chained off the node the previous call returned.
 */
using UnityEngine;

public class Dialog_01_02 : Dialog_Base
{
    // Use this for initialization
    void Start()
    {
        NTree p = GetRoot();
        p = AddConversationAndWaitingInstruction(p, "BlackWoman05", "Die, you wretches!");

        p = AddBeginBattleInstruction(p);
        p = AddWaitForEndInstruction(p, false);

        p = AddConversationAndWaitingInstruction(p, "BlackWoman05", "Nooooo... (Collapsed)");

        p = AddGiveBackInstruction(p);
    }
}
