/*
 * Scripts a sparring match: two lines under portrait slot 1, a battle, a wait node, one closing
 * line from the same slot, and a give-back node. No clearing step sits between the battle and the
 * closing line.
 */
using UnityEngine;

public class Dialog_05_01 : Dialog_Base
{
    // Use this for initialization
    void Start()
    {
        NTree p = GetRoot();

        string boss01Port = GetPortrait(1);

        p = AddConversationAndWaitingInstruction(p, boss01Port, "You're from the Alliance, aren't you?");
        p = AddConversationAndWaitingInstruction(p, boss01Port, "Renatus is a friend of mine. Of course we can dispatch our army to help you, but would you mind to have an exercise with me?");

        p = AddBeginBattleInstruction(p);
        p = AddWaitForEndInstruction(p, false);

        p = AddConversationAndWaitingInstruction(p, boss01Port, "Did you say you just joined the Alliance force not long ago? Looks like the Alliance is quite formidable.");

        p = AddGiveBackInstruction(p);
    }
}
