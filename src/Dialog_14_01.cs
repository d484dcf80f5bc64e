/*
 * Chains two waiting conversation lines on Start, a soldier's report and Renatus's order, each one
 * added to the node the previous call returned.
 */
using UnityEngine;

public class Dialog_14_01 : Dialog_Base {

	// Use this for initialization
	void Start () {
        /*
         * root
         *  - Conversation Soldier
         *  - Conversation Renatus
        */
        NTree root = GetRoot();

        root = AddConversationAndWaitingInstruction(root, "SoldierE01", "Sir! The process of shutting the portal becomes unstable. Some demonic monsters emerge!", 1);
        root = AddConversationAndWaitingInstruction(root, "Renatus", "Get prepared. Get rid of these monsters!", 0);
	}
}
