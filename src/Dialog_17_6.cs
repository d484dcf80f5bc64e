/*
 * Builds a single-path dialog on Start: Kahtal's challenge, a battle and its end wait, two
 * farewell lines, a step with a null portrait and empty text, two narration lines in Portrait's
 * voice, and a give-back step. Each Add call is given the node the previous one returned, so the
 * steps run in call order.
 */
using UnityEngine;

public class Dialog_17_6 : Dialog_Base {

	// Use this for initialization
	void Start () {

        /*
         * root
         *  - Conversation Kahtal
         *  - BeginBattle
         *  - WaitForEnd
         *  - Conversation Kahtal
         *  - Conversation Kahtal
         *  - Conversation Me
         *  - Conversation Me
         *  - GiveBack, selecting returns to normal status
        */

        NTree root = GetRoot();

        string r_kahtal = GetPortrait(1);

        root = AddConversationAndWaitingInstruction(root, r_kahtal, "Finally, here you are. Keep what you have learnt before in mind. Come, my child. Face the last test bravely!", 0);
        root = AddBeginBattleInstruction(root);
        // Unlike most battle scenes in this set, the farewell lines follow the wait directly, and
        // the step with the null portrait comes only after them.
        root = AddWaitForEndInstruction(root, false);
        root = AddConversationAndWaitingInstruction(root, r_kahtal, "Good. You've made improvement indeed. Your life is about to enter into an unknown chapter. Remember. Don't be afraid to face any adventure. Only by then can you bring hope to this devastated world.", 0);
        root = AddConversationAndWaitingInstruction(root, r_kahtal, "Farewell. My child. (Kahtal' image gently fades away)", 0);
        root = AddConversationInstruction(root, null, string.Empty, 0);
        root = AddConversationAndWaitingInstruction(root, Portrait, "(You open your eyes and find that you're still sitting under Ynah with people from Ynah Council. What happened before is like a dream.)", 1);
        root = AddConversationAndWaitingInstruction(root, Portrait, "(You stand up and say goodbye to the Council, preparing to return to the Alliance.)", 1);

        root = AddGiveBackInstruction(root);

	}

}
