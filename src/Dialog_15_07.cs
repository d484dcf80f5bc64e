/*
 * Builds a dialog in which an exchange leads to a battle, a post-battle line and a two-choice
 * prompt. Each Add call takes the node the previous one returned; the prompt's node is kept in
 * NBranch and two chains are attached to it. Each chain is one distinct reply followed by the same
 * closing line and a give-back step.
 */
using UnityEngine;

public class Dialog_15_07 : Dialog_Base {

	// Use this for initialization
	void Start () {
        /*
         * root
         *  - Conversation Renatus
         *  - Conversation Guru Lahhima
         *  - BeginBattle
         *  - WaitForEnd
         *  - Conversation Renatus
         *  + Conversation Option 1
         *  + Conversation Option 2
         *
         *  option1   
         *  - Guru Lahhima
         *  - Guru Lahhima
         *  - GiveBack
         *
         *   option2
         *  - Guru Lahhima
         *  - Guru Lahhima
         *  - GiveBack
        */

        NTree root = GetRoot();
        NTree NBranch = null;

        string r_chaosgeneral = GetPortrait(0);
        string r_guru = GetPortrait(1);

        root = AddConversationAndWaitingInstruction(root, r_chaosgeneral, "Guru Lahhima, finally we met. Renatus asked me to come...", 1);
        root = AddConversationAndWaitingInstruction(root, r_guru, "Argh! Less talking, take this!", 0);
        root = AddBeginBattleInstruction(root);
        root = AddWaitForEndInstruction(root, false);
        // A step with a null portrait and empty text is chained right after the battle wait,
        // before the Guru's praise.
        root = AddConversationInstruction(root, null, string.Empty, 1);
        root = AddConversationAndWaitingInstruction(root, r_guru, "You are truly outstanding. Renatus is right about you...", 0);

        NBranch = AddConversationWithOptionsInstruction(root, r_chaosgeneral, "Thank you.", "No wonder you are called Guru. Seeing you battle first hand...", null);

        // First chain from NBranch; the second, two steps below, starts from NBranch again, so the
        // root from this chain is dropped after its give-back.
        root = AddConversationAndWaitingInstruction(NBranch, r_guru, "Whether you believe in destiny or not, the load on your shoulder is nothing compare to the destiny awaits you. However, you are not well prepared to face it.", 0);
        root = AddConversationAndWaitingInstruction(root, r_guru, "Head to the Kingdom of Nature. Find Ynah and have your soul cleansed. Face your true destiny.", 0);
        root = AddGiveBackInstruction(root);

        root = AddConversationAndWaitingInstruction(NBranch, r_guru, "Although it's your destiny, your jumpy personality makes me wonder if the prophecy was misinterpreted.", 0);
        // The same closing line as in the first chain, so edits must be made in both.
        root = AddConversationAndWaitingInstruction(root, r_guru, "Head to the Kingdom of Nature. Find Ynah and have your soul cleansed. Face your true destiny.", 0);
        root = AddGiveBackInstruction(root);

    }

}
