/*
 * Introduces the card and deck pages. Soldier01's dialogue opens and closes the sequence, with
 * highlighted character-page tabs and panels between. Steps that ask for a click are each followed
 * by a 1.0 s wait before the next highlight, while explanatory highlights go straight on.
 * base.Start() runs once every step is added.
 */
using UnityEngine;

public class Director_Deck : Director_Base
{
    protected override void Start()
    {
        AddWaitForSecondsInstruction(1.0f, true);
        AddConversationInstruction("Soldier01", "Hey, rookie! You obtained a new [ffef00]spell[ffffff] card from your last enemy, right?\nBefore entering the ground, remember to place the new [ffef00]spell[ffffff] cards into your [ffef00]library[ffffff] in order to use it!");
        AddWaitingInstruction();
        AddConversationInstruction("Soldier01", "Haven't used it before? That's alright. I just learned it several days ago. I'll just show you how. Do remember to help each other when you meet me on the field in the future.");
        AddWaitingInstruction();
        AddHoleInstruction("MainOptions/Option02", 2, false, "Information related to the character is stated here.\nClick here to view the content.", MaskToolMain.TextPosition.Left);
        AddWaitForSecondsInstruction(1.0f, true);
        // In this sequence every step passing false is a click prompt followed by a 1.0 s wait,
        // while steps passing true only explain and continue directly.
        AddHoleInstruction("MainPanel/II_Character/Options", 2, true, "Here are four classifications here.\nJewels cannot be accessed until you practice more about them,\nso they are locked for now.", MaskToolMain.TextPosition.Right);
        AddHoleInstruction("MainPanel/II_Character/Options/Card", 2, false, "The spell cards you owned are listed here. Click to enter.", MaskToolMain.TextPosition.Right);
        AddWaitForSecondsInstruction(1.0f, true);
        // The sell-mode button is clicked before the deck tab is shown, so the deck explanation
        // follows on the card page.
        AddHoleInstruction("MainPanel/II_Character/C_Card/Options/Sell", 2, false, "If you would like to sell the cards you don't want,\nclick here to enter selling mode.", MaskToolMain.TextPosition.UpLeft);
        AddWaitForSecondsInstruction(1.0f, true);
        AddHoleInstruction("MainPanel/II_Character/Options/Deck", 2, true, "This page allows you to adjust your decks.\nThis deck would be your [ffef00]library[ffffff] during the battle.\nPlease take some time to decide which cards you are carrying to the field.", MaskToolMain.TextPosition.Right);
        AddHoleInstruction("MainPanel/II_Character/Options/Deck", 2, false, "Click here to enter the deck page.", MaskToolMain.TextPosition.Right);
        AddWaitForSecondsInstruction(1.0f, true);
        // The two explanatory highlights describe removing cards from the deck and adding them,
        // shown one after the other with no wait in between.
        AddHoleInstruction("MainPanel/II_Character/D_Deck/Background", 2, true, "On the right is your current deck.\nClick on the card to remove it from the deck.", MaskToolMain.TextPosition.Left);
        AddHoleInstruction("MainPanel/II_Character/List", 2, true, "On the left is the same as the card page.\nClick on the card to add it into the deck.", MaskToolMain.TextPosition.Right);
        AddConversationInstruction("Soldier01", "That's all. Isn't it easy?\nHowever, do remember that [ff1010] you must have ten cards in the deck before entering the field![ffffff] \nTry it out by yourself then. I'm going to help the frontlines.\nWhenever you are ready, come and help us fight.");
        AddWaitingInstruction();
        base.Start();
	}
    protected override void OnCompleted()
    {
        // Records PF_Director_Deck through DirectorRoot.
        DirectorRoot.CompleteDirector(PlayerData.Flags.PF_Director_Deck, true);
    }
}
