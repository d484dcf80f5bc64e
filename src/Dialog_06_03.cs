/*
 * Chains several of Inka's lines into a battle, then waits for the battle to end. After the battle
 * it places a non-waiting line by Arndris and a two-choice prompt. The first node attached to the
 * prompt is a give-back step. The second is a two-line exchange that ends with its own give-back.
 * The pre-battle statements sit at a shallower indent than the rest, but chain the same way
 * through root.
 */
using BraveVan;
using UnityEngine;

public class Dialog_06_03 : Dialog_Base
{
    private void Start()
    {
    NTree root = GetRoot();
    root = AddConversationAndWaitingInstruction(root, "Inka", "Hah! You did great. Judging from how fast you learn, maybe I won't be able to defeat you in two or three years.");
    root = AddConversationAndWaitingInstruction(root, "Arndris", "You're being too kind, Inka. It's my turn to have a game with him.");
    root = AddConversationAndWaitingInstruction(root, "Inka", "He's new here, Arndris. Don't be too harsh!");
    root = AddConversationAndWaitingInstruction(root, "Inka", "Let's keep this between us. Arndris is good at using all kinds of counter-traps from Water Type. Therefore, you have to avoid risking it with sorceries.");
    root = AddConversationAndWaitingInstruction(root, "Inka", "Hehe. However, I did teach you how to summon the [ffef00]Forest hound[ffffff] by casting the spell. This spell happen to be able to counter her trapping spells. Don't tell her I told you this.\nGo on! There's no need to fear her. Haha!");
        root = AddBeginBattleInstruction(root);
            root = AddWaitForEndInstruction(root);
            // This is a non-waiting line placed directly before the options prompt, the same
            // arrangement used before other prompts.
            root = AddConversationInstruction(root, "Arndris", "You know how to disarm traps! I'm surprised. I conceed.");


            NTree optionNode = AddConversationWithOptionsInstruction(root, Portrait, "You're too kind.", "Inka secretly tought me about it.");
            // The give-back step is the first node attached to optionNode. Its returned node is
            // overwritten by the next line.
            root = AddGiveBackInstruction(optionNode);
                // The second attachment to optionNode starts an Arndris and Inka exchange instead
                // of continuing from the give-back step.
                root = AddConversationAndWaitingInstruction(optionNode, "Arndris", "Inka!");
                root = AddConversationAndWaitingInstruction(root, "Inka", "Darn you kiddo! Sold me out like this!", 1);
                root = AddGiveBackInstruction(root);
    }
}
