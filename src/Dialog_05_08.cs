/*
 * Builds a single linear path: an exchange of lines, a battle, a wait for it to end, and closing
 * lines followed by a give-back step. There is no choice prompt, so every step chains onto the
 * node returned by the previous call through root alone.
 */
using BraveVan;
using UnityEngine;

public class Dialog_05_08 : Dialog_Base
{
    private void Start()
    {
        NTree root = GetRoot();

        string id_1 = GetPortrait(1);

        root = AddConversationAndWaitingInstruction(root, id_1, "Back off! You all!");
        // This is the only line before the battle added with AddConversationInstruction rather
        // than the waiting variant.
        root = AddConversationInstruction(root, "Nomads01", "Boss, they ran into our territory. I...", 1);
        root = AddConversationAndWaitingInstruction(root, id_1, "Shut up!");
        root = AddConversationAndWaitingInstruction(root, id_1, "Pardon us. We nomads are wonderers. Manners are not our best.\nYou must be the leader. I saw you've got some skills. Would you like to have a fight with me? If you can defeat me, this valley will be yours to pass whenever you want.");
        root = AddConversationAndWaitingInstruction(root, Portrait, "Looks like I don't have any other choice.", 1);
        // The battle is chained straight onto the end of the dialogue; no option node comes before
        // it.
        root = AddBeginBattleInstruction(root);
        root = AddWaitForEndInstruction(root);
        root = AddConversationInstruction(root, null, string.Empty, 1);
            root = AddConversationAndWaitingInstruction(root, id_1, "Sure enough.");
            root = AddConversationAndWaitingInstruction(root, id_1, "What an exhilarating battle! Hahaha! Keep going. You will definitely become somebody.\nPlease pass as you wish. I will instruct my men not to disturb you.");
            root = AddGiveBackInstruction(root);
    }
}
