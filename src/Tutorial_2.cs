/*
 * Scripts the third training battle, which covers card abilities, saving mana by cycling, the
 * Stoneskin buff, enchantment cards and the library count. Start builds the full sequence once,
 * mixing dialogue, captions over hand slots or named UI objects, and waits on events such as end
 * of processing, end of turn, a life change and a creature attack. A last wait on the pre-death
 * event holds the farewell lines until the battle ends. Hand slots 2, 3 and 4 stand for specific
 * cards in the scripted deal, and the captions quote fixed mana and damage values.
 */
using UnityEngine;
using System.Linq;

public class Tutorial_2 : Tutorial_Base
{
	void Start ()
	{
		AddWaitForSecondsInstruction(2f);
		AddConversationInstruction("Duken", "Congratulations on passing the test of your second session. Now, we are going to teach you more spells with special abilities.");
		AddWaitingInstruction();
		// The Description child of hand slot 2 is framed before the zoom, and framed again after
		// it so the text can be read.
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 2, "Anchor/CardFront/Description", 2, "Most spell cards have description text below.\nIt shows you the special powers of the spell, which is also called [ffef00]Ability[ffffff].", MaskTool.TextPosition.Down);

		AddHoleInstruction(0, 0, BattlePlace.BP_Hand, 2, null, 2, "Click on the card to zoom in.", MaskTool.TextPosition.Down);
		AddWaitForSecondsInstruction(InputManager.TransitionTime + 0.05f);

		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 2, "Anchor/CardFront/Description", 2, "Nomally, [ffef00]ability[ffffff] will presents the function directly.\nYou can see how is the power working.", MaskTool.TextPosition.Up);
		// Worked numbers: the caption assumes the player holds 200 mana against a target of 300,
		// and cycling slot 2 is the step that closes the gap.
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 2, "Anchor/CardFront/CostText", 2, "Uh-oh, you only have 200 points of mana.\nTry to preserve your mana to 300 points. ", MaskTool.TextPosition.Down);

		// Slot 4 is the second Stoneskin, kept for casting later; the caption has to match what
		// that slot holds.
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 4, null, 2, "To preserve your mana,\nyou must prepare some other spell cards with roughly same mana cost.\nGreat. You happen to have another Stoneskin card.\nLet's cast it later.", MaskTool.TextPosition.Left);
		AddHoleInstruction(0, 0, BattlePlace.BP_Hand, 2, null, 2, "Click on the card.\n[ffef00]Cycle[ffffff] it to gain mana.", MaskTool.TextPosition.Right);
		AddWaitForEventInstruction(BattleEventType.BE_EndProcess, true);
		AddGiveBackInstruction();

		// Once slot 2 has been cycled, slot 3 is the card to cast. The two holes are the select
		// click and the confirm click, placed around a transition wait.
		AddHoleInstruction(0, 0, BattlePlace.BP_Hand, 3, null, 2, "Now,\nyou have enough mana.", MaskTool.TextPosition.Right);
		AddWaitForSecondsInstruction(InputManager.TransitionTime + 0.05f);
		AddHoleInstruction(0, 0, BattlePlace.BP_Hand, 3, null, 2, "Try to use the card \nwe just mentioned.", MaskTool.TextPosition.Right);
		// Waits for the end of the player's turn, because casting uses up the remaining action.
		AddWaitForEventInstruction(BattleEventType.BE_PostEndTurn, true);
		AddConversationInstruction("Duken", "Your action points are used up. It's my turn. Let's see how Stoneskin works for you.");
		AddWaitingInstruction();
		AddGiveBackInstruction();

		AddWaitForEventInstruction(BattleEventType.BE_PostLifeChange, true);
		// Worked numbers: Strata Blast's 120 damage, halved by Stoneskin, lands as 60 on the life
		// bar this hole frames.
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_UNKNOWN, -1, "Life/ProgressBar_Life", 2, "See? My Strata Blast should have dealt 120 points damage to you,\nbut the damage is reduced to half due to the effects of Stoneskin.", MaskTool.TextPosition.UpRight);
		AddGiveBackInstruction();

		AddWaitForEventInstruction(BattleEventType.BE_PostCreatureAttack, true);
		AddGiveBackInstruction();

		AddConversationInstruction("Duken", "It's your turn again.");
		AddWaitingInstruction();

		// With BP_UNKNOWN, slot -1 and no path, the hole names no element; the caption itself
		// directs the click to the portrait.
		AddHoleInstruction(0, 0, BattlePlace.BP_UNKNOWN, -1, null, 2, "If you would like to check how long Stoneskin lasts,\njust click on your portrait to check the information of the buffs.", MaskTool.TextPosition.Right);

		AddWaitForSecondsInstruction(0.5f);
		// A hole at the origin sized 3000 by 3000 spans the view, so a click anywhere dismisses
		// the buff information.
		AddHoleInstruction(UnityEngine.Vector3.zero, 3000, 3000, "Click on the space to return to the battle.", MaskTool.TextPosition.Up);
		AddWaitForSecondsInstruction(2f);
		// Slot 4 now holds the freshly drawn enchantment card.
		AddHoleInstruction(0, 0, BattlePlace.BP_Hand, 4, null, 2, "Have you noticed yet?\nYou just drew a different kind of spell card\nfrom the [ffef00]library[ffffff]!\nClick to zoom in.", MaskTool.TextPosition.Left);
		AddWaitForSecondsInstruction(InputManager.TransitionTime + 0.05f);
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 4, null, 2, "This is an [ffef00]enchantment[ffffff] card.\nIt has a different frame as well.", MaskTool.TextPosition.Right);
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 4, "Anchor/CardFront/Gem", 2, "There is also a distinctive mark\nfor [ffef00]enchantment[ffffff] in the center.", MaskTool.TextPosition.Right);
		AddConversationInstruction("Duken", "[ffef00]Enchantment[ffffff] cards are similar to [ffef00]creature[ffffff] cards, but they do not attack.\nEach enchantment has a specific power. As long as you keep practicing, you will learn more enchantment spells!");
		AddWaitingInstruction();

		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 4, "Anchor/CardFront/Description", 2, "The function of this card is [b]Block[/b].\nIt's okay if you don't understand how it works. There is detailed description on the card.", MaskTool.TextPosition.Up);
		// The path points at a button under the input manager's mask, which opens the card
		// explanation. The 2.5 second wait after it gives that frame time to appear before it is
		// framed.
		AddHoleInstruction("Input Manager/Mask/Button", 2, "Click here to check the description.", MaskTool.TextPosition.UpLeft);

		AddWaitForSecondsInstruction(2.5f);
		AddHoleWaitingInstruction("Input Manager/Frame/Explanation", 2, "Indeed.\nIf you cast this [ffef00]enchantment[ffffff] card on the ground,\nthen my [ffef00]creature[ffffff] card won't be able to hit you,\nit hits the stonewall instead.", MaskTool.TextPosition.Left);
		AddHoleInstruction(0, 0, BattlePlace.BP_Hand, 4, null, 2, "However, \nthis is not what you need for now.\n[ffef00]Cycle[ffffff] this card.", MaskTool.TextPosition.Right);
		// Resumes once the cycle of the enchantment card has been processed.
		AddWaitForEventInstruction(BattleEventType.BE_EndProcess, true);
		AddGiveBackInstruction();

		AddConversationInstruction("Duken", "By the way, I just mentioned [ffef00]Library[ffffff].\n[ffef00]Library[ffffff] is where you place all your spell cards. Every spell card in the battle is drawn from the [ffef00]Library[ffffff].");
		AddWaitingInstruction();

		// Count is the library counter object; the next step frames it a second time for the
		// warning about running out.
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_UNKNOWN, -1, "Count", 2, "This number here indicates how many\nspell cards are left in you [ffef00]Library[ffffff].", MaskTool.TextPosition.UpRight);
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_UNKNOWN, -1, "Count", 2, "Yet there is one thing to keep in mind.\n[ff1010]Once your[ffef00] library [ff1010]is out of cards[ffffff], you lose.", MaskTool.TextPosition.UpRight);

		AddConversationInstruction("Duken", "Alright. The session is about to end. Let's review the key points of this course:");
		AddWaitingInstruction();
		AddConversationInstruction("Duken", "1. [ffef00]Enchantment[ffffff] cards are similar to [ffef00]creature[ffffff] cards, but they don't attack. Also, they have different [ffef00]ability[ffffff] powers.\n2. Once the [ffef00]Library[ffffff] is out of spell cards, you lose.");
		AddWaitingInstruction();
		AddConversationInstruction("Duken", "Now, try to defeat me as usual!");
		AddWaitingInstruction();

		//終了
		AddWaitForEventInstruction(BattleEventType.BE_PreDead, 1, 0, BattlePlace.BP_UNKNOWN, -1, false);
		// The farewell lines play only after the pre-death wait above, which passes 1 and 0 as the
		// first tutorial's closing wait does.
		AddConversationInstruction("Duken", "For all recruits I trained my whole life, your potential is limitless. Keep going! I believe you will make some achievements!");
		AddWaitingInstruction();
		AddConversationInstruction("Duken", "Well then, our basic trainings for recruits end here. You can join our advanced training in the future. Don't forget to collect your reward in your mailbox. See you later, recruit!");
		AddWaitingInstruction();
		AddGiveBackInstruction(); 
	}
}
