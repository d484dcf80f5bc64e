/*
 * Builds a dialog where two opening lines lead to a two-choice prompt, and both choices run into a
 * battle followed by the same long post-battle exchange. Each Add call is given the node returned
 * by the previous one, and the options step's node is held in NBranch so that two chains can be
 * hung from it. The chains differ only in their first line and then repeat identical lines, so a
 * text change in the shared part has to be made in both places. Each chain ends with a give-back
 * step.
 */
using UnityEngine;

public class Dialog_13_05 : Dialog_Base {

	// Use this for initialization
	void Start () {

        /*
         * root
         *  - Conversation L02
         *  - Conversation C03
         *  + Conversation Option 1
         *  + Conversation Option 2
         *
         *  option1   
         *  - Conversation L04
         *  - BeginBattle
         *  - WaitForEnd
         *  - Conversation L06
         *  - Conversation C07
         *  - Conversation L08
         *  - Conversation C09
         *  - Conversation L10
         *  - Conversation L11
         *  - Conversation L12
         *  - Conversation L13
         *  - Conversation L15
         *  - GiveBack, selecting returns to normal status
         *
         *  option2   
         *  - Conversation L16
         *  - BeginBattle
         *  - WaitForEnd
         *  - Conversation C07
         *  - Conversation L08
         *  - Conversation C09
         *  - Conversation L10
         *  - Conversation L11
         *  - Conversation L12
         *  - Conversation L13
         *  - Conversation L15
         *  - GiveBack, selecting returns to normal status
         *
        */

        NTree root = GetRoot();
        // Holds the options node while root is walked down the first branch, so the second branch
        // can start from the same point.
        NTree NBranch = null;

        // Portraits 0 to 3 are read by index in the same order as in Dialog_13_01 and
        // Dialog_13_02.
        string r_chaosgeneral = GetPortrait(0);
        string r_oracle = GetPortrait(1);
        string r_sca = GetPortrait(2);
        string r_heavendragon = GetPortrait(3);

        // Renatus and, later, Inka are named by literal string keys rather than by a GetPortrait
        // index.
        root = AddConversationAndWaitingInstruction(root, "Renatus", "We will pull our power to stop the ritual. You go repel Aphro while it hasn't fully stepped into this world.", 0);
        // The line just before the options step uses the non-waiting conversation call, unlike the
        // one before it.
        root = AddConversationInstruction(root, r_oracle, "It will be too late if we let any Limbo Sovereigns come into this world.", 0);

        // Returns the node that both branch chains attach to; null is passed as the last argument,
        // as in the other branching dialogs.
        NBranch = AddConversationWithOptionsInstruction(root, r_chaosgeneral, "Yes, Commander!", "Despite the fact that it hasn't shown itself completely, how is possible for us to defeat it?", null);

        // First chain: starts at NBranch and runs through the battle to the give-back step at the
        // end of this block.
        root = AddConversationAndWaitingInstruction(NBranch, "Renatus", "This whole world is counting on you guys. Go on!", 0);
        root = AddBeginBattleInstruction(root);
        root = AddWaitForEndInstruction(root, false);
        // A step with a null portrait and empty text is chained straight after the battle wait in
        // both branches.
        root = AddConversationInstruction(root, null, string.Empty, 1);
        root = AddConversationAndWaitingInstruction(root, r_oracle, "Toxic Blood Blade. Looks like you are not prepared.", 0);
        root = AddConversationAndWaitingInstruction(root, r_chaosgeneral, "The Ritual is stopped! Portal shall be shut in a moment.", 1);
        root = AddConversationAndWaitingInstruction(root, r_oracle, "Huhahaha. We will be back... (Disappering)", 0);
        root = AddConversationAndWaitingInstruction(root, "Renatus", "Soldiers! Fantastic jobs!", 1);
        root = AddConversationAndWaitingInstruction(root, r_sca, "Have you seen this legendary demon before, Commander? I always thought it's something from the bed stories if I haven't seen this today by myself.", 1);
        // The three history lines that begin here are all spoken by Renatus and are repeated word
        // for word in the second chain.
        root = AddConversationAndWaitingInstruction(root, "Renatus", "Yup. When I was young, and the Alliance was not founded yet. A dense jungle named Newgulf Jungle was located here. An order named Shadowfire Ring set a trap here, summoning Zabuli, one of the Limbo Sovereigns, to engineer their vengeance upon the Kingdom of Fire.", 0);
        root = AddConversationAndWaitingInstruction(root, "Renatus", "To fight against him, my father Consilium took six Grand Priests with him, cast Flame of Annulment and banished Zabuli back into the limbo. I was one of the priests. That ritual consumed his power, and he passed away due to illness three years later.", 0);
        root = AddConversationAndWaitingInstruction(root, "Renatus", "Kingdome of Fire was strife-torn back then. Fidus, the leader of Shadowfire Ring, was a loyal general, but vengeance blinded him.", 0);
        // Inka's single line sits between Renatus's lines in both chains.
        root = AddConversationAndWaitingInstruction(root, "Inka", "Did the demon mention about Toxic Blood Blade?", 1);
        root = AddConversationAndWaitingInstruction(root, "Renatus", "Yes... It seems that the rumors about Toxic Blood Blade might be true.", 0);
        root = AddConversationAndWaitingInstruction(root, "Renatus", "Toxic Blood Blade is an ancient order with a long history. They not only planned for the Grand Fallen War, but also made Wrath of the Godeater happen. This time, another cataclysm might happen with they emerge from the shadow again.", 0);
        root = AddConversationAndWaitingInstruction(root, "Renatus", "We don’t have time to tell everything now. Let's clean up the mess. Then we can start to worry about the Toxic Blood Blade.", 0);
        // Closes the first chain; root is then replaced by the second chain's start, so nothing
        // more is attached here.
        root = AddGiveBackInstruction(root);

        // Second chain: restarts from NBranch and differs from the first only in this opening
        // line.
        root = AddConversationAndWaitingInstruction(NBranch, "Renatus", "Never lose your faith until the last moment! It's all yours...", 0);
        root = AddBeginBattleInstruction(root);
        // From here to the end, this chain mirrors the first one step for step, including the
        // final give-back.
        root = AddWaitForEndInstruction(root, false);
        root = AddConversationInstruction(root, null, string.Empty, 1);
        root = AddConversationAndWaitingInstruction(root, r_oracle, "Toxic Blood Blade. Looks like you are not prepared.", 0);
        root = AddConversationAndWaitingInstruction(root, r_chaosgeneral, "The Ritual is stopped! Portal shall be shut in a moment.", 1);
        root = AddConversationAndWaitingInstruction(root, r_oracle, "Huhahaha. We will be back... (Disappering)", 0);
        root = AddConversationAndWaitingInstruction(root, "Renatus", "Soldiers! Fantastic jobs!", 1);
        root = AddConversationAndWaitingInstruction(root, r_sca, "Have you seen this legendary demon before, Commander? I always thought it's something from the bed stories if I haven't seen this today by myself.", 1);
        root = AddConversationAndWaitingInstruction(root, "Renatus", "Yup. When I was young, and the Alliance was not founded yet. A dense jungle named Newgulf Jungle was located here. An order named Shadowfire Ring set a trap here, summoning Zabuli, one of the Limbo Sovereigns, to engineer their vengeance upon the Kingdom of Fire.", 0);
        root = AddConversationAndWaitingInstruction(root, "Renatus", "To fight against him, my father Consilium took six Grand Priests with him, cast Flame of Annulment and banished Zabuli back into the limbo. I was one of the priests. That ritual consumed his power, and he passed away due to illness three years later.", 0);
        root = AddConversationAndWaitingInstruction(root, "Renatus", "Kingdome of Fire was strife-torn back then. Fidus, the leader of Shadowfire Ring, was a loyal general, but vengeance blinded him.", 0);
        root = AddConversationAndWaitingInstruction(root, "Inka", "Did the demon mention about Toxic Blood Blade?", 1);
        root = AddConversationAndWaitingInstruction(root, "Renatus", "Yes... It seems that the rumors about Toxic Blood Blade might be true.", 0);
        root = AddConversationAndWaitingInstruction(root, "Renatus", "Toxic Blood Blade is an ancient order with a long history. They not only planned for the Grand Fallen War, but also made Wrath of the Godeater happen. This time, another cataclysm might happen with they emerge from the shadow again.", 0);
        root = AddConversationAndWaitingInstruction(root, "Renatus", "We don’t have time to tell everything now. Let's clean up the mess. Then we can start to worry about the Toxic Blood Blade.", 0);
        // Ends the second chain, so both branches finish with a give-back step.
        root = AddGiveBackInstruction(root);
	}
}
