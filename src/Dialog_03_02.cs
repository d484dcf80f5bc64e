/*
 * Scripts a short exchange that ends in a two-way choice for the player. The options node stored
 * in otree is the parent of both replies: each reply chain starts from otree rather than from p,
 * so there is one chain for each of the two option strings. The closing silent line follows only
 * the second reply.
 */
using UnityEngine;

public class Dialog_03_02 : Dialog_Base
{
    // Use this for initialization
    void Start()
    {
        NTree p = GetRoot();
        NTree otree = null;

        p = AddConversationAndWaitingInstruction(p, "Inka", "These blackrobes keep swarming here like rats raging on the street.\nYou owe me big time, Renatus! Get your ass here and help me!");
        p = AddConversationInstruction(p, "Renatus", "I'm dealing five on my own. Can't help you.\nHey, isn't that the new recruit? Sorry. I always have trouble memorizing your name. Go help Inka deal with the enemies!");
        otree = AddConversationWithOptionsInstruction(p, Dialog_Base.Portrait, "Sure.", "Will I get rewards afterwards, Commander?");
        p = AddConversationAndWaitingInstruction(otree, "Renatus", "Awesome! Be careful!");

        p = AddConversationAndWaitingInstruction(otree, "Renatus", "Really? I'll send you a Fireball later.");
        p = AddConversationAndWaitingInstruction(p, Dialog_Base.Portrait, "....", 1);
    }
}
