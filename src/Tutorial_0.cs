/*
 * Scripts the first training battle as a fixed list of tutorial steps, built once in Start. The
 * steps are timed pauses, lines of dialogue from the instructor Mico, and highlight masks
 * ("holes") over hand slots, board places or named UI children, each with a caption placed on one
 * side. The script walks the player through casting Fire Bolt twice, reading cost, mana, attack
 * and action, and then cycling a card for mana. It resumes at battle events such as a life change,
 * the end of a card's processing or the start of a turn. Hand slot numbers and the numbers quoted
 * in captions assume a fixed starting hand and fixed mana and action values, so a change to the
 * deal means changing these indexes and texts together.
 */
using UnityEngine;
using System;

public class Tutorial_0 : Tutorial_Base
{
	void Start ()
	{
		Selection cycleSelection1 = new Selection() { m_place = BattlePlace.BP_Hand, m_cardIndex = 2};
		Selection emptySelection = new Selection() { m_place = BattlePlace.BP_UNKNOWN, m_cardIndex = -1};
		Selection battleSelection1 = new Selection() { m_place = BattlePlace.BP_Hand, m_cardIndex = 1};

		// The opening two-second pause lets the battle scene settle before the first dialogue line
		// appears.
		AddWaitForSecondsInstruction(2f);

		AddConversationInstruction("Mico", "Hello rookie, have you just arrived in the Alliance?I’m Mico, the entry level training camp instructor, let’s have a little battle, and see what you’re made of.");
		// In this file a waiting step follows each conversation line, so the dialogue holds until
		// the player moves on.
		AddWaitingInstruction();

		AddConversationInstruction("Mico", "Still don’t understand how to battle?No problem!I’ll teach you to attack one step at a time");
		AddWaitingInstruction();

		// BP_Hand with slot -1 frames the whole hand rather than one card, as the caption about
		// all five cards needs. In these files the Waiting variant of the hole carries captions
		// that ask for no card click, and the plain AddHoleInstruction carries those that do.
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, -1, null, 2, "This is your [ffef00]hand[ffffff], in your hand are five[ffef00] spell cards[ffffff] that you can[ffef00] use[ffffff]. [ffef00]Spell cards[ffffff] can be used to [ffef00]cast[ffffff] different abilities!", MaskTool.TextPosition.Up);
		// Slot 1 is the first Fire Bolt. The first click selects it, and the second click, after
		// the transition wait, confirms the cast.
		AddHoleInstruction(0, 0, BattlePlace.BP_Hand, 1, null, 2, "Try [ffef00]using[ffffff] this card, [ffef00]Fire Bolt[ffffff]! First, select this card", MaskTool.TextPosition.Down);
		// Waits the card transition time plus 0.05 seconds, so the next hole lands on the zoomed
		// card and not on one still moving.
		AddWaitForSecondsInstruction(InputManager.TransitionTime + 0.05f);
		AddHoleInstruction(0, 0, BattlePlace.BP_Hand, 1, null, 2, "Then you enter the confirmation screen. Clicking again uses the card.", MaskTool.TextPosition.Right);

		// Resumes when a life value changes, which is when the Fire Bolt hits; the instructor's
		// complaint that follows depends on this order.
		AddWaitForEventInstruction(BattleEventType.BE_PostLifeChange, true);
		AddConversationInstruction("Mico", "Owww!You actually attacked me, owww. I hadn’t finished speaking yet!");
		AddWaitingInstruction();
		AddGiveBackInstruction(); 

		AddWaitForEventInstruction(BattleEventType.BE_EndProcess, true);
		AddGiveBackInstruction();
		// Slot 3 must be where the scripted hand holds the second Fire Bolt after the first one
		// has been played.
		AddHoleInstruction(0, 0, BattlePlace.BP_Hand, 3, null, 2, "You still have another [ffef00]Fire Bolt[ffffff] in your hand, click again to zoom in on the card!", MaskTool.TextPosition.Down);

		AddWaitForSecondsInstruction(InputManager.TransitionTime + 0.05f);
		// A path string together with a card slot narrows the hole to a child of that card, here
		// its cost label. In this file the sixth argument is 0 for these card-part holes and 2 for
		// whole cards or bars.
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 3, "Anchor/CardFront/CostText", 0, "The number at the top right corner of each card is the card’s [ffef00]mana cost[ffffff],\n you need enough mana before you [ffef00]cast[ffffff] this card.", MaskTool.TextPosition.Down);
		// With BP_UNKNOWN and slot -1 the hole targets no card, only the named UI object, here the
		// mana bar.
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_UNKNOWN, -1, "Mana/ProgressBar_Mana", 2, "This is your [ffef00]mana pool[ffffff], this picture [mana]represents mana!\nYou have just enough mana to use this fire bolt!", MaskTool.TextPosition.UpRight);
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 3, "Anchor/CardFront/AttackText", 0, "This is the attack power of this[ffef00] fire bolt[ffffff], after attacking, your opponent will lose this much health.", MaskTool.TextPosition.Right);
		AddHoleInstruction(0, 0, BattlePlace.BP_Hand, 3, null, 2, "Okay, while your mana is sufficient,[ffef00] cast[ffffff] this card and attack me!", MaskTool.TextPosition.Right);

		AddWaitForEventInstruction(BattleEventType.BE_PostLifeChange, true);
		// The first argument is 1 here, where the caption points at the instructor's own life bar.
		// The 120 quoted in the caption must match the attack value of the Fire Bolt at slot 3.
		AddHoleWaitingInstruction(1, 0, BattlePlace.BP_UNKNOWN, -1, "Life/ProgressBar_Life", 2, "Owww, look, I’ve lost 120 life!\nThis picture [life] is used to represent life, remember it!", MaskTool.TextPosition.DownLeft);
		AddGiveBackInstruction(); 

		AddWaitForEventInstruction(BattleEventType.BE_EndProcess, true);
		AddGiveBackInstruction();
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_UNKNOWN, -1, "Action/ProgressBar_Action", 2, "The yellow bar at the bottom of your mana pool is your action", MaskTool.TextPosition.UpRight);
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_UNKNOWN, -1, "Action/ProgressBar_Action", 2, "Action determines how many cards you may use in one turn, each time you use a spell card, you use a flat [ffef00]100 action[ffffff]. Action is represented with this picture [action].", MaskTool.TextPosition.UpRight);
		// Worked numbers: each spell costs 100 action, so two Fire Bolts spend 200 and leave 100,
		// exactly one more card before the turn passes. These figures assume a pool of 300 action
		// at the start.
		AddConversationInstruction("Mico", "You’ve already played two cards, so you used up 200 action, now you only have 100 left, meaning you can play one more card before it’s my turn!Mwahaha");
		AddWaitingInstruction();

		// Both casts have used up the mana, so the next card can only be cycled.
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_UNKNOWN, -1, "Mana/ProgressBar_Mana", 2, "Owww!You’ve used all your mana.\nDon’t worry, you can still use a card, but it will be discarded, and will return some mana to you.", MaskTool.TextPosition.UpRight);
		AddHoleInstruction(0, 0, BattlePlace.BP_Hand, 1, null, 2, "Select this fireball.", MaskTool.TextPosition.Down);
		AddWaitForSecondsInstruction(InputManager.TransitionTime + 0.05f);
		// Cycling still spends 100 action, taking the remaining 100 down to 0, which is why the
		// turn ends straight after this card.
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 1, null, 2, "Exchanging a card for mana still costs 100 action[action]. But returns [mana]100 to you.", MaskTool.TextPosition.Right);
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 1, "Anchor/CardFront/ValueText", 0, "The mana returned is also displayed here,\n some special cards may have different amounts,\n represented here by brighter colors.", MaskTool.TextPosition.Down); 
		AddHoleInstruction(0, 0, BattlePlace.BP_Hand, 1, null, 2, "Okay, enough blathering, click again to exchange it for mana!", MaskTool.TextPosition.Right);

		AddWaitForEventInstruction(BattleEventType.BE_EndProcess, true);
		// Waits for the cycle to finish processing before the caption states that action has run
		// out.
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_UNKNOWN, -1, "Action/ProgressBar_Action", 2, "Now you are out of action, your turn will end automatically!", MaskTool.TextPosition.UpRight);
		AddGiveBackInstruction(); 

		// The first turn-begin wait catches the instructor's turn, and the second one catches the
		// player's next turn.
		AddWaitForEventInstruction(BattleEventType.BE_PostBeginTurn, true);
		AddConversationInstruction("Mico", "Now it’s my turn!");
		AddWaitingInstruction();
		AddGiveBackInstruction(); 

		AddWaitForEventInstruction(BattleEventType.BE_PostBeginTurn, true);
		AddConversationInstruction("Mico", "And now it’s your turn.");
		AddWaitingInstruction();
		AddGiveBackInstruction(); 

		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_UNKNOWN, -1, "Action/ProgressBar_Action", 2, "You will regain some action at the beginning of your turn!\nAction recovery is related to your character’s abilities, remember to strengthen this ability later!", MaskTool.TextPosition.UpRight);
		AddConversationInstruction("Mico", "Let me tell you a little trick, look at your[ffef00] hand[ffffff].");
		AddWaitingInstruction();
		// The captions about yellow and blue glow all frame the whole hand with slot -1, because
		// they describe every card in it.
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, -1, null, 2, "Some cards are glowing[ffef00] yellow[ffffff], some are glowing[7fffff] blue[ffffff].", MaskTool.TextPosition.Up);
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, -1, null, 2, "Cards glowing [ffef00]yellow[ffffff] are cards you have enough mana to use.\nUsing these cards will expend your mana and attack. This is called [ffef00]casting[ffffff], represented by this symbol[cast].", MaskTool.TextPosition.Up);
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, -1, null, 2, "Cards glowing[7fffff] blue [ffffff]mean that you don’t have enough mana.\nUsing these cards will discard the card and exchange it for mana. This is called [ffef00]cycling[ffffff], represented by this symbol[cycle].", MaskTool.TextPosition.Up);
		AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, -1, null, 2, "So before you use a card, remember to check what color it is glowing!\nHahaha, I often use my attack spell card for mana by mistake.", MaskTool.TextPosition.Up);
		AddConversationInstruction("Mico", "This lesson is now over, next let’s finish this battle!");
		AddWaitingInstruction();

		// This overload also passes 1 and 0, as the life-bar hole above does, and false instead of
		// true. It holds the closing line until the pre-death event, which that line treats as the
		// instructor's defeat.
		AddWaitForEventInstruction(BattleEventType.BE_PreDead, 1, 0, BattlePlace.BP_UNKNOWN, -1, false);
		AddConversationInstruction("Mico", "Wow, I actually lost!You’re quite the fast learner. Now for your next lesson: Ol’ man Duken is going to teach you more battle techniques. Goodbye, rookie!");
		AddWaitingInstruction();
		AddGiveBackInstruction(); 
	}
}
