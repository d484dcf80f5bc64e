/*
 * Scripts a boss roar followed by a two-option player reply. Each option gets its own chain from
 * the options node in otree, and both chains hold the same roar line.
 */
using UnityEngine;

public class Dialog_03_04 : Dialog_Base
{
    // Use this for initialization
    void Start()
    {
        NTree p = GetRoot();
        NTree otree = null;

        string bossPort = GetPortrait(1);
        p = AddConversationInstruction(p, bossPort, "Raarrrrrr", 0);
        otree = AddConversationWithOptionsInstruction(p, Dialog_Base.Portrait, "God damn boar! Get out of my way!", "Hehehe! There will be a boar feast for dinner tonight!");
        p = AddConversationAndWaitingInstruction(otree, bossPort, "Raarrrrrr");
        p = AddConversationAndWaitingInstruction(otree, bossPort, "Raarrrrrr");
    }

}
