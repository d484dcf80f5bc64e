using UnityEngine;

public class Dialog_13_03 : Dialog_Base {

	// Use this for initialization
	void Start () {

        /*
         * root
         *  - Conversation Soldier
         *  - Conversation My Character
        */
        NTree root = GetRoot();

        // A fixed speaker key is used here in place of a slot from GetPortrait.
        root = AddConversationAndWaitingInstruction(root, "SoldierN01", "The beasts are attacking! Everyone! Defense Matrix!", 1);
        // This scene has no BeginBattle and no GiveBack, so it ends once this line is done.
        root = AddConversationAndWaitingInstruction(root, GetPortrait(1), "Stop fighting.", 0);

	}
}
