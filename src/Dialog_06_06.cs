/*
 * Builds a linear path: one line, a battle, a wait for its end, a closing line, and a give-back
 * step. There is no option node and no blank null-speaker entry after the battle.
 */
using BraveVan;
using UnityEngine;

public class Dialog_06_06 : Dialog_Base
{
    private void Start()
    {
        NTree root = GetRoot();
        root = AddConversationAndWaitingInstruction(root, "Duken", "Looks like you have made some improvement, recruit! I will rally my strength and have another game with you.");
        // The battle chains straight from the opening line, since no choice comes before it.
        root = AddBeginBattleInstruction(root);
        root = AddWaitForEndInstruction(root);
            root = AddConversationAndWaitingInstruction(root, "Duken", "Oh my, I am already too old to fight a little recruit.\nI feel that destiny keeps bringing us together. Take this magic ring! This ring reserves power of healing, being able to regenerate your life constantly on the field. Make best of it.");
            root = AddGiveBackInstruction(root);
    }
}
