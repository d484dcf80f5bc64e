/*
 * Chains two waiting conversation lines on Start, Verrater's warning followed by Renatus's order,
 * each step attached to the node returned by the previous call.
 */
using UnityEngine;

public class Dialog_14_02 : Dialog_Base {

	// Use this for initialization
	void Start () {
        /*
         * root
         *  - Conversation Verrater
         *  - Conversation Renatus
        */
        NTree root = GetRoot();

        root = AddConversationAndWaitingInstruction(root, "Verrater", "Oh no! The portal is about to explode. Watch out!", 1);
        root = AddConversationAndWaitingInstruction(root, "Renatus", "Beware, [ffef00]everyone starts casting defenee magic now.[ffffff] Make sure the minimum the harmness.", 0);
	}
}
