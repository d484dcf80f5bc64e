/*
 * Scripts a short fight: one taunt, a battle, a wait node, the enemy's collapse line, then a
 * give-back node, each chained off the node the previous call returned.
 */
using UnityEngine;

public class Dialog_01_01 : Dialog_Base
{
    // Use this for initialization
    void Start()
    {
        NTree p = GetRoot();
        p = AddConversationAndWaitingInstruction(p, "BlackMan03", "Those who dare to stand up against us shall die!");

        p = AddBeginBattleInstruction(p);
        p = AddWaitForEndInstruction(p, false);

        p = AddConversationAndWaitingInstruction(p, "BlackMan03", "It's too late! Muahahaha!\n(Collapsed)");

        p = AddGiveBackInstruction(p);
    }
}
