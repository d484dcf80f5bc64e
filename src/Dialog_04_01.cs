/*
 * Scripts a rescue with a two-option reply; both options lead to a battle but to different
 * endings. Both chains start from otree: the first ends with thanks, the second with crying and a
 * scolding, and each closes with its own give-back node. In each chain the step marked Remove all
 * comes between the battle and the ending lines.
 */
using UnityEngine;

public class Dialog_04_01 : Dialog_Base
{
    // Use this for initialization
    void Start()
    {
        NTree p = GetRoot();
        NTree otree = null;

        p = AddConversationInstruction(p, "Soldier01", "Help!!!!");
        otree = AddConversationWithOptionsInstruction(p, Dialog_Base.Portrait, "Don't be afraid. I'm here to protect you!", "It was just a few Nightshades. Look how frightened you are.");

        p = AddBeginBattleInstruction(otree);
        p = AddWaitForEndInstruction(p, false);
        p = AddConversationInstruction(p, null, string.Empty, 1);  // Remove all
        p = AddConversationAndWaitingInstruction(p, "Soldier01", "Thanks. You are my hero.");
        p = AddGiveBackInstruction(p);

        p = AddBeginBattleInstruction(otree);
        p = AddWaitForEndInstruction(p, false);
        p = AddConversationInstruction(p, null, string.Empty, 1);  // Remove all
        p = AddConversationAndWaitingInstruction(p, "Soldier01", "Boohooooooo");
        p = AddConversationAndWaitingInstruction(p, Dialog_Base.Portrait, "Alright alright. I already drove them away. Stop crying.", 1);
        p = AddGiveBackInstruction(p);

    }
}
