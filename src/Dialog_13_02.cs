/*
 * Builds a dialog with four opening lines and a two-choice prompt whose returned node, NBranch,
 * gets two chains. The first chain is a single reply, and the node it returns is overwritten at
 * once when the second chain starts from NBranch again, so nothing more follows it here. The
 * second chain goes on through a bluff, a battle, a post-battle exchange and a give-back step.
 */
using UnityEngine;

public class Dialog_13_02 : Dialog_Base {

	// Use this for initialization
	void Start () {

        /*
         * root
         *  - Conversation L01
         *  - Conversation C02
         *  - Conversation L03
         *  - Conversation C04
         *  + Conversation Option 1
         *  + Conversation Option 2
         *  - BeginBattle
         *  - WaitForEnd
         *
         *  option1   
         *  - Conversation C02
         *  - Conversation L03
         *  - Conversation L04
         *  - Conversation C04
         *  - GiveBack, selecting returns to normal status
         *
        */

        NTree root = GetRoot();
        NTree NBranch = null;

        string r_chaosgeneral = GetPortrait(0);
        string r_oracle = GetPortrait(1);
        string r_sca = GetPortrait(2);
        string r_heavendragon = GetPortrait(3);

        root = AddConversationAndWaitingInstruction(root, r_heavendragon, "Watch my dark magic to corrupt the whole world!", 0);
        root = AddConversationAndWaitingInstruction(root, r_oracle, "Watch my Earch Magic to heal this corrupted world...", 0);
        root = AddConversationAndWaitingInstruction(root, r_heavendragon, "Are you siding against me on purpose?", 0);
        // The non-waiting variant is used for the last line before the options step, as in the
        // other branching dialogs.
        root = AddConversationInstruction(root, r_oracle, "I wouldn't dare...", 0);

        NBranch = AddConversationWithOptionsInstruction(root, r_chaosgeneral, "(Attack them while they are arguing)", "Watch my chaos magic destroying you all!", null);


        root = AddConversationAndWaitingInstruction(NBranch, r_oracle, "How dare you sneak upon us! Die!", 0);
        // Starts again from NBranch, so this line and every step after it form the second branch,
        // separate from the line above.
        root = AddConversationAndWaitingInstruction(NBranch, r_oracle, "What? You know how to cast chaos magic? That's impossible!", 0);
        root = AddConversationAndWaitingInstruction(root, r_chaosgeneral, "I was bluffing. Didn't your mommy tell you not to trust strangers?", 1);
        root = AddConversationAndWaitingInstruction(root, r_oracle, "Go to hell!", 0);
        root = AddBeginBattleInstruction(root);
        root = AddWaitForEndInstruction(root, false);
        // A step with a null portrait and empty text is chained right after the battle wait,
        // before the closing lines.
        root = AddConversationInstruction(root, null, string.Empty, 0);
        root = AddConversationAndWaitingInstruction(root, r_heavendragon, "You...are definitely someone.", 0);
        root = AddConversationAndWaitingInstruction(root, r_chaosgeneral, "Glad you figured that out!", 1);

        root = AddGiveBackInstruction(root);

	}


}
