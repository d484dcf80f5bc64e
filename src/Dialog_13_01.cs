/*
 * Builds a dialog that splits on a two-choice prompt after four opening lines. Each Add call takes
 * the node returned by the previous one, so root always points at the end of the chain being
 * built. The node returned by the options step is kept in NBranch, and two separate chains are
 * hung from it: a longer talk that leads to a battle, and a shorter one that leads to a battle
 * with a different closing exchange. Both chains end in a give-back step.
 */
using UnityEngine;

public class Dialog_13_01 : Dialog_Base {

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
         *
         *  option1   
         *  - Conversation L05
         *  - Conversation C06
         *  - Conversation L07
         *  - Conversation C08
         *  - BeginBattle
         *  - WaitForEnd
         *  - GiveBack, selecting returns to normal status
         *
         *  option2  
         *  - Conversation L11
         *  - Conversation C12
         *  - Conversation L13
         *  - BeginBattle
         *  - WaitForEnd
         *  - Conversation L15
         *  - GiveBack, selecting returns to normal status
        */

        NTree root = GetRoot();
        // Keeps the options node so the second branch can be attached after root has moved down
        // the first branch.
        NTree NBranch = null;

        string r_chaosgeneral = GetPortrait(0);
        string r_oracle = GetPortrait(1);
        string r_sca = GetPortrait(2);
        string r_heavendragon = GetPortrait(3);

        root = AddConversationAndWaitingInstruction(root, r_heavendragon, "Hehe. The lil kiddo is here again. How about roasting him, huh?", 0);
        root = AddConversationAndWaitingInstruction(root, r_oracle, "No no. I'd rather keep him frozen, so that I can have a ice sculpture at home to appreciate.", 0);
        root = AddConversationAndWaitingInstruction(root, r_heavendragon, "But I'm hungry.", 0);
        // The last line before the prompt uses the non-waiting conversation call, unlike the lines
        // around it.
        root = AddConversationInstruction(root, r_oracle, "I don't care.", 0);

        // Returns the node that both branch chains hang from; the branches are attached below in
        // the same order as the two option strings.
        NBranch = AddConversationWithOptionsInstruction(root, r_sca, "Who are you?", "Are you done yet?", null);

        root = AddConversationAndWaitingInstruction(NBranch, r_heavendragon, "We are the legendary SUPERIOR FROZEN FLAME. Haven't you heard? What is the matter with you?", 0);
        root = AddConversationAndWaitingInstruction(root, r_oracle, "When did you come up with this cool name? Makes me love you even more!", 0);
        root = AddConversationAndWaitingInstruction(root, r_heavendragon, "Alright. Quit the nonsense. Let's take care of them first.", 0);
        root = AddConversationAndWaitingInstruction(root, r_oracle, "Yeah!", 0);
        root = AddBeginBattleInstruction(root);
        root = AddWaitForEndInstruction(root, false);
        // After the battle wait, a conversation step with a null portrait and empty text is
        // chained before the closing lines; the second branch repeats this pattern.
        root = AddConversationInstruction(root, null, string.Empty, 0);
        root = AddConversationAndWaitingInstruction(root, r_chaosgeneral, "What a SUCKER FROZEN LAME. After all the crap you babbled, you're still a piece of cake.", 1);
        root = AddConversationAndWaitingInstruction(root, r_heavendragon, "Even so, you can never be able to defeat our Oracle. Muahahaha...", 0);
        root = AddGiveBackInstruction(root);

        // Starting from NBranch rather than root begins the second branch; the root left by the
        // first branch is discarded here.
        root = AddConversationAndWaitingInstruction(NBranch, r_oracle, "Boohoo... He abused me.", 0);
        root = AddConversationAndWaitingInstruction(root, r_heavendragon, "You ask for this! We'll take you both down right now!", 0);
        root = AddConversationAndWaitingInstruction(root, r_chaosgeneral, "I didn't say anything. I was just standing here.", 1);
        root = AddConversationAndWaitingInstruction(root, r_heavendragon, "You did not speak up for us, that makes you our enemy as well. Let's take them altogether.", 0);
        root = AddBeginBattleInstruction(root);
        root = AddWaitForEndInstruction(root, false);
        root = AddConversationInstruction(root, null, string.Empty, 0);
        root = AddConversationAndWaitingInstruction(root, r_sca, "Whew. That was close...", 1);
        root = AddConversationAndWaitingInstruction(root, r_chaosgeneral, "Would you consider keeping your mouth shut next time?", 1);
        root = AddGiveBackInstruction(root);

	}

}
