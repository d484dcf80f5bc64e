/*
 * Scripts the second training battle, in which the instructor Duken teaches summoning creatures,
 * the Ground area, creature life loss on attack and the graveyard. Start builds the whole sequence
 * once. Dialogue and caption steps interleave with waits on battle events (end of processing,
 * creature attack, turn start, a card changing place), so each caption appears at the matching
 * moment of play. Hand, Ground and graveyard indexes refer to fixed slots of the scripted deal, so
 * texts and indexes must be changed together.
 */
using UnityEngine;
using System.Linq;

public class Tutorial_1 : Tutorial_Base
{
	void Start ()
	{
		// Hand slot 2 holds the creature card the player is told to cast. It is used with the
		// empty selection in the Selection-based hole further down.
		Selection battleCreatureSelection1 = new Selection() { m_place = BattlePlace.BP_Hand, m_cardIndex = 2};
		Selection emptySelection = new Selection() { m_place = BattlePlace.BP_UNKNOWN, m_cardIndex = -1};

		AddWaitForSecondsInstruction(2f);
		AddConversationInstruction("Duken", "I am glad that you passed the first session. Now we are moving to the second session. During this one, I will teach you how to summon [ffef00]creatures[ffffff] to join the battle.");
		AddWaitingInstruction();

		// The zoom click comes before the transition wait, so the captions that follow find the
		// card already zoomed.
		AddHoleInstruction(0, 0, BattlePlace.BP_Hand, 2, null, 2, "Please click on this spell cards again to zoom in.", MaskTool.TextPosition.Up);
		AddWaitForSecondsInstruction(InputManager.TransitionTime + 0.05f);

		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 2, null, 2, "Here's a [ffef00]creature[ffffff] card.\nAs you can see, \nits frame is different from\nthe [ffef00]sorcery[ffffff] card\nyou used in the last session.", MaskTool.TextPosition.Right);
		// Gem names the centre mark on the card front, the part that sets creature cards apart.
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 2, "Anchor/CardFront/Gem", 2, "Also, [ffef00]creature[ffffff] cards\nhave this kind of mark in the center\nso that you can identify the differences.", MaskTool.TextPosition.Right);
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 2, "Anchor/CardFront/AttackText", 2, "[ffef00]Creature[ffffff] and [ffef00]sorcery[ffffff] cards both have attack points.\nThe difference between them is that after you cast the \n[ffef00]creature[ffffff] cards, they enter the [ffef00]Ground[ffffff].", MaskTool.TextPosition.Right);

		// This overload takes Selection objects instead of a place and an index. The creature in
		// hand slot 2 and the mana bar path are framed together, and the empty selection fills the
		// slot that is not used.
		AddHoleInstruction(battleCreatureSelection1, null, emptySelection, "Mana/ProgressBar_Mana", 2, false, "Your happen to have enough mana.\nClick on this card\nand cast it!", MaskTool.TextPosition.Right);
		// The cast has finished processing at this point, which is when the creature is on the
		// Ground.
		AddWaitForEventInstruction(BattleEventType.BE_EndProcess, true);
		AddGiveBackInstruction();

		// Ground slot 0 is the first creature on the board, the one just cast; slot -1 in the next
		// step frames the whole Ground.
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Ground, 0, null, 2, "Look!\nThe [ffef00]creature[ffffff] you just cast is here!", MaskTool.TextPosition.Up);
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Ground, -1, null, 2, "We refer to this area as the [ffef00]Ground[ffffff].\nAside from [ffef00]sorcery[ffffff] cards, all cards be activated only after they enter [ffef00]the ground[ffffff].", MaskTool.TextPosition.Up);
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_UNKNOWN, -1, "Mana/ProgressBar_Mana", 2, "You just used up your mana.\nTry to use what I have taught you in previous session\nto [ffef00]cycle[ffffff] other spell cards and acquire mana.", MaskTool.TextPosition.UpRight);

		// Unlike the other event waits in this file, this one passes false. It resumes once the
		// cycle the player was asked to make has been processed.
		AddWaitForEventInstruction(BattleEventType.BE_EndProcess, false);
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_UNKNOWN, -1, null, 2, "You have obtained mana successfully.\nHowever, your action points are used up as well.\nNow, it's my turn!", MaskTool.TextPosition.UpRight);
		AddGiveBackInstruction();

		// The extended overload waits for a creature attack to begin, passing 0 in the first two
		// positions as the player-side holes do.
		AddWaitForEventInstruction(BattleEventType.BE_PreCreatureAttack, 0, 0, BattlePlace.BP_UNKNOWN, -1, true);
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Ground, -1, null, 2, "It's your turn again.\nThis time, there's the creature you just summoned on the ground.\nEvery your turn, the creature will attack you enemy.\nWatch it attack!", MaskTool.TextPosition.Up);
		AddGiveBackInstruction();

		AddWaitForEventInstruction(BattleEventType.BE_PostCreatureAttack, true);
		// After the first attack the creature's life number has dropped, so the click target is
		// Ground slot 0 again.
		AddHoleInstruction(0, 0, BattlePlace.BP_Ground, 0, null, 2, "Hmm. After the attack, a number has changed!\nLet's click on it to zoom in.", MaskTool.TextPosition.Up);

		AddWaitForSecondsInstruction(InputManager.TransitionTime + 0.05f);
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Ground, 0, "Anchor/CardFront/LifeText", 2, "This is the [ffef00]life[ffffff] of the creature.\nWhen it reaches zero, the creature will be dead.", MaskTool.TextPosition.Down);
		// Worked number: each attack costs the creature 50 life, so a creature with, say, 150 life
		// dies after its third attack.
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Ground, 0, "Anchor/CardFront/LifeText", 2, "The creatures defend their master with their own life.\nEvery time they attack, they lose 50 points of life.\nPlease take good care of them.", MaskTool.TextPosition.Down);
		AddHoleInstruction(0, 0, BattlePlace.BP_Ground, 0, null, 2, "Click again to zoom out.", MaskTool.TextPosition.Right);

		AddConversationInstruction("Duken", "From the next turn, try to summon more creatures and attack your enemy.");
		AddWaitingInstruction();
		AddGiveBackInstruction();

		// Waits for the next turn to start before handing back and then watching for the
		// creature's death.
		AddWaitForEventInstruction(BattleEventType.BE_OnBeginTurn, 0, 0, BattlePlace.BP_UNKNOWN, -1, false);
		AddGiveBackInstruction();

		// The place change here is the dead creature leaving the Ground for the graveyard. The
		// hole still points at Ground slot 0, where the creature stood.
		AddWaitForEventInstruction(BattleEventType.BE_PreChangePlace, true);
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Ground, 0, null, 2, "The creature you summoned has died protecting you.\nCreatures that passed away will enter [ffef00]the graveyard[ffffff].", MaskTool.TextPosition.UpRight);
		AddGiveBackInstruction();

		AddWaitForEventInstruction(BattleEventType.BE_PostCreatureAttack, true);
		AddGiveBackInstruction();

		// The path-only overload frames a UI icon with no card attached; the two-second wait after
		// it lets the graveyard view open.
		AddHoleInstruction("CasterInfo/Icon_Player/Icon_Pile", 2, "Your creature just died.\nClick on the icon of [ffef00]the graveyard[ffffff] and check the spell cards in [ffef00]the graveyard[ffffff].", MaskTool.TextPosition.UpRight);
		AddWaitForSecondsInstruction(2f);
		// Graveyard slot 5 must be where the dead creature lands in the scripted pile; the later
		// steps use slot -1 to frame the whole pile.
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Pile, 5, null, 2, "Look. It's lying here silently.\nDon't be too sad. Life on earth has its own cycle.", MaskTool.TextPosition.Up);

		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Pile, 5, null, 2, "Under many circumstances, dead creatures might revive.\nAs for how, you shall discover those way by yourself.", MaskTool.TextPosition.Up);

		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Pile, -1, null, 2, "I think you already noticed that\nthe creatures you have [ffef00]cycled[ffffff]\nended up in [ffef00]the graveyard[ffffff] as well.", MaskTool.TextPosition.Up);
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Pile, -1, null, 2, "That's right! [ffef00]Cycled[ffffff] card go into [ffef00]the graveyard[ffffff], too.\nRemember to make good use of this mechanism in your future battles.", MaskTool.TextPosition.Up);

		AddConversationInstruction("Duken", "The session is about to end. Let's review the key points of this course:");
		AddWaitingInstruction();
		AddConversationInstruction("Duken", "1. The spells excluding [ffef00]sorceries[ffffff] will enter [ffef00] the ground[ffffff] after casting.\n2. [ffef00]Creatures[ffffff] lose 50 points of life regularly when they attack. They fight until their life reaches zero and die.\n3. [ffef00]Creatures[ffffff] that pass away will leave the ground and enter [ffef00]the graveyard[ffffff].\n4. The spells you [ffef00]cycled[ffffff] will enter [ffef00]the graveyard[ffffff] as well.");
		AddWaitingInstruction();
		AddConversationInstruction("Duken", "Now, try to defeat me with creatures!");
		AddWaitingInstruction();
	}
}
