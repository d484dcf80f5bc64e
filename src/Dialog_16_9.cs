/*
 * Chains two waiting lines on Start, both spoken with portrait index 1, with no battle or
 * give-back step; each line is attached to the node the previous call returned.
 */
using UnityEngine;

public class Dialog_16_9 : Dialog_Base {

	// Use this for initialization
	void Start () {
        /*
         * root
         *  - Conversation Lahhima
         *  - Conversation Lahhima
         *
        */

        NTree root = GetRoot();

        string r_lahhima = GetPortrait(1);

        root = AddConversationAndWaitingInstruction(root, r_lahhima, "So, it is you?", 0);
        root = AddConversationAndWaitingInstruction(root, r_lahhima, "I underestimated your strength before. This time, you will never get to march forward!", 0);

	}

}
