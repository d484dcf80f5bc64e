/*
 * Scripts the tutorial for the battle that introduces trap and ritual cards, registering its steps
 * in order from Start through the inherited Tutorial_Base helpers. It zooms the trap in hand slot
 * 3 and highlights its frame, gem, condition and description, then has the player put it back and
 * cycle another card. The player then casts the trap and sees it on the ground. The script follows
 * the opponent's turn through attack and cast events while the trap is shown countering a sorcery,
 * and repeats the zoomed tour on the ritual in slot 4 before a recap. The flow depends on the
 * battle dealing these cards into those slots.
 */
using UnityEngine;
using System;

public class Tutorial_4 : Tutorial_Base
{
    public Tutorial_4()
    { }

    /// <summary>
    /// Runs once on start and only registers steps. Each conversation is paired with an
    /// AddWaitingInstruction, while each AddHoleInstruction is followed by a timed or event wait
    /// instead.
    /// </summary>
    void Start()
    {
        AddWaitForSecondsInstruction(2f);
        AddConversationInstruction("Duken",
            "Congratulations on passing the test of this session. Looks like you really are somebody. Let's get going with the next course then.");
        AddWaitingInstruction();

        AddConversationInstruction("Duken",
            "This time, I am going to teach you about two different kinds of spells, which are [ffef00]Traps[ffffff] and [ffef00]Rituals[ffffff].\n" +
            "These two kinds of spells are quite special, but rather more complicated to use.");
        AddWaitingInstruction();

        // Slot -1 highlights the whole hand before the later steps narrow to the trap at slot 3.
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, -1, null, 2,
            "You happen to have a [ffef00]trap[ffffff] card in your Hand.", MaskTool.TextPosition.Up);
        AddHoleInstruction(0, 0, BattlePlace.BP_Hand, 3, null, 2,
            "Click to zoom in and see what's so special about it.", MaskTool.TextPosition.Left);
        AddWaitForSecondsInstruction(InputManager.TransitionTime + 0.05f);
        // No object path is given here, so the highlight covers the whole zoomed card to show its
        // frame. The later steps pass child paths such as Anchor/CardFront/Gem to single out parts
        // of the card.
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 3, null, 2,
            "This is the special frame\n exclusively belongs to\n [ffef00]trap[ffffff] cards.", MaskTool.TextPosition.Right);
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 3, "Anchor/CardFront/Gem", 2,
            "In certer, this is the symbol of [ffef00]traps[ffffff].\nAlso, since this card is of the type of Water[water],\nthe background of the symbol shall be in blue.", MaskTool.TextPosition.Down);
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 3, "Anchor/CardFront/Condition", 2,
            "The most special part is that\nthere is an extra field below\nin the description part.", MaskTool.TextPosition.Up);
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 3, "Anchor/CardFront/Condition", 2,
            "This area lists the [ffef00]triggering conditions[ffffff] of the [ffef00]traps[ffffff].", MaskTool.TextPosition.Up);
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 3, "Anchor/CardFront/Description", 2,
            "The description behind this image[trigger] indicates\nthe effects that will be triggered once the conditions are fulfilled.", MaskTool.TextPosition.Up);
        AddConversationInstruction("Duken",
            "Specifically note that [ff1010]your enemy can only see the elemental type of your trap without knowing exactly what trap card it is![ffffff] " +
            "On the contrary, you wouldn't know what [ffef00]trap[ffffff] your enemy is using either.");
        AddWaitingInstruction();
        AddConversationInstruction("Duken",
            "[ffef00]Traps[ffffff] are often used by [ffef00]casters[ffffff] to pin down their enemies. " +
            "While the enemies are facing unknown danger, they wouldn't dare to act aggresively.");
        AddWaitingInstruction();

        // A fixed rectangle over the blank space to the right of the zoomed card; clicking it
        // returns the card to the hand. The wait after it lets that transition end before the hand
        // is highlighted again.
        AddHoleInstruction(new Vector3(418, 0, 0), 300, 480, "Click on the blank space on the right.\nPut this [ffef00]trap[ffffff] card back into your Hand.\nLet's preserve your mana until you have 200 points first.", MaskTool.TextPosition.Left);
        AddWaitForSecondsInstruction(InputManager.TransitionTime + 0.05f);
        // Slot -1 leaves the choice of card open. The event wait after it holds the script until
        // the cycle has been processed, and the steps that follow point at slot 3 again, relying
        // on the trap still being there.
        AddHoleInstruction(0, 0, BattlePlace.BP_Hand, -1, null, 2,
            "Choose one to [ffef00]cycle[ffffff] it.", MaskTool.TextPosition.Up);
        AddWaitForEventInstruction(BattleEventType.BE_EndProcess, false);

        AddGiveBackInstruction();
        AddHoleInstruction(0, 0, BattlePlace.BP_Hand, 3, null, 2,
            "Well then, let's try and use the [ffef00]trap[ffffff] we just discussed.", MaskTool.TextPosition.Left);
        AddWaitForSecondsInstruction(InputManager.TransitionTime + 0.05f);
            // A second click on the zoomed card casts it. The event wait stops the next steps,
            // which point at the ground, from running before the cast is done.
            AddHoleInstruction(0, 0, BattlePlace.BP_Hand, 3, null, 2,
            "Click again to cast it.", MaskTool.TextPosition.Right);
        AddWaitForEventInstruction(BattleEventType.BE_EndProcess, true);
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Ground, -1, null, 2,
            "Just like [ffef00]creature[ffffff] and [ffef00]enchantment[ffffff] cards,\n[ffef00]trap[ffffff] cards will enter the ground after you cast it.", MaskTool.TextPosition.Up);
        // Ground slot 0 is taken to be the newly cast trap, and LifeText is the part of that card
        // holding its life points.
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Ground, 0, "Anchor/CardFront/LifeText", 2,
            "They have life points as well.\nIf they undertake too much damage,\n[ffef00]the trap[ffffff] will be destroyed and enter the [ffef00]graveyard[ffffff].", MaskTool.TextPosition.Up);

        AddGiveBackInstruction();
        // From here the script follows the opponent's turn. It waits for an attack event, talks,
        // and hands control back. It then waits for a cast event whose sorcery the trap counters,
        // and for another attack event before teaching rituals.
        AddWaitForEventInstruction(BattleEventType.BE_PostCreatureAttack, true);
        AddConversationInstruction("Duken",
            "It's my turn now. I know what [ffef00]trap[ffffff] you have on the [ffef00]ground[ffffff], but since we are at training only, I will show you how this trap works!");
        AddWaitingInstruction();

        AddGiveBackInstruction();
        AddWaitForEventInstruction(BattleEventType.BE_PostCast, true);
        AddConversationInstruction("Duken",
            "As expected, the sorcery I just cast is countered.");
        AddWaitingInstruction();

        AddGiveBackInstruction();
        AddWaitForEventInstruction(BattleEventType.BE_PostCreatureAttack, true);
        AddGiveBackInstruction();
        AddConversationInstruction("Duken",
            "Now, let's move on to [ffef00]Rituals[ffffff].");
        AddWaitingInstruction();
        // Slot 4 is assumed to hold the ritual drawn during the previous turn; if the deal
        // differs, every highlight up to the recap lands on the wrong card.
        AddHoleInstruction(0, 0, BattlePlace.BP_Hand, 4, null, 2,
            "You happened to draw a [ffef00]ritual[ffffff] card just now.\nClick to zoom in.", MaskTool.TextPosition.Left);
        AddWaitForSecondsInstruction(InputManager.TransitionTime + 0.05f);
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 4, null, 2,
            "This is the special frame\n exclusively belongs to\n [ffef00]ritual[ffffff] cards.", MaskTool.TextPosition.Right);
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 4, "Anchor/CardFront/Gem", 2,
            "Here is the distinctive symbol of the [ffef00]rituals[ffffff].\nAlso, since this card is of the type of Dark[dark],\nthe background of the symbol shall be in deep purple.", MaskTool.TextPosition.Down);
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 4, null, 2,
            "Being similar to the [ffef00]traps[ffffff],\n [ffef00]ritual[ffffff] cards' description area\n is divided into two areas as well.", MaskTool.TextPosition.Right);
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 4, "Anchor/CardFront/Description", 2,
            "Behind the image[trigger] in the above, there is description of the effects when the [ffef00]ritual[ffffff] is completed.", MaskTool.TextPosition.Up);
        // The AttackText part is reused here because on a ritual it shows current and required
        // ritual progress instead of attack.
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 4, "Anchor/CardFront/AttackText", 2,
            "[ffef00]Rituals[ffffff] do not attack. \nInstead, they have the so-called [ffef00]Ritual Progress[ffffff].", MaskTool.TextPosition.Right);
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 4, "Anchor/CardFront/AttackText", 2,
            "The number above indicates your [ffef00]current progress[ffffff].\nThe number below indicates [ffef00]required progress[ffffff].", MaskTool.TextPosition.Right);
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 4, "Anchor/CardFront/Condition", 2,
            "You must fulfill certain conditions to advance the [ffef00]ritual progress[ffffff].", MaskTool.TextPosition.Up);
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 4, "Anchor/CardFront/Condition", 2,
            "Once the [ffef00]progress[ffffff] reaches the requirement,\n[ffef00]rituals'[ffffff] ability will be triggered.", MaskTool.TextPosition.Up);
        AddHoleInstruction(new Vector3(418, 0, 0), 300, 480, "Now, put this card back into your Hand first.", MaskTool.TextPosition.Left);
        AddWaitForSecondsInstruction(InputManager.TransitionTime + 0.05f);

        AddConversationInstruction("Duken",
            "[ffef00]Traps[ffffff] and [ffef00]rituals[ffffff] require more advanced techniques to cast. "+
            "You will have to figure out the details in the future.\n" +
            "The session is about to end. As usual, let's review the key points of this one:");
        AddWaitingInstruction();
        AddConversationInstruction("Duken",
            "1. To trigger the functions of the [ffef00]traps[ffffff], certain conditions are required.\n" +
            "2. The enemy cannot see what kinds of the [ffef00]traps[ffffff] you [ffef00]cast[ffffff] . \n" +
            "3. [ffef00]Rituals[ffffff] require fulfilling certain [ffef00]progress[ffffff] to trigger the functions");
        AddWaitingInstruction();
        AddConversationInstruction("Duken",
            "Now, please make good use of these [ffef00]traps[ffffff] and [ffef00]rituals[ffffff] to fight with me.");
        AddWaitingInstruction();
    }
}
