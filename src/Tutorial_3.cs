/*
 * Scripts the tutorial for the third training battle as an ordered list of steps. Start registers
 * them through the inherited Tutorial_Base Add…Instruction helpers, so the order of the calls is
 * the order the player meets them. The script introduces the five elements by pointing at each
 * hand card and lets the player act until a creature attack event. It then walks through using a
 * card without enough mana, the card's banishment to the Nether and banishing abilities, and ends
 * with a recap. Bracketed hex codes such as [ffef00] colour the text after them and [ffffff] sets
 * it back to white, while tokens like [fire] stand for the element symbols the text names.
 */
using UnityEngine;

public class Tutorial_3 : Tutorial_Base
{
    public Tutorial_3()
    { }

    /// <summary>
    /// Runs once when the component starts and only registers steps; it shows nothing itself. Every
    /// AddConversationInstruction here is followed by an AddWaitingInstruction, and this pairing is
    /// kept throughout.
    /// </summary>
    void Start()
    {
        AddWaitForSecondsInstruction(1f);
        AddConversationInstruction("Duken",
            "Welcome to the fourth stage of training sessions. From now on, the sessions are on advance levels. Since you have gotten this far, I trust that you have basic knowledge about battles.");
        AddWaitingInstruction();

        AddConversationInstruction("Duken",
            "During this course, we will provide a simple introduction about the situation of this world, so that you can get acquainted with battle further.");
        AddWaitingInstruction();

        AddConversationInstruction("Duken",
            "[ffef00]Viphon[ffffff] is the name of our world.\n" +
            "It consists five elements:\n" +
            "Nature, with representative symbol [nature].\n" +
            "Fire, with representative symbol [fire].\n" +
            "Earth, with representative symbol [earth].\n" +
            "Water, with representative symbol [water].\n" +
            "Darkness, with representative symbol [dark].");
        AddWaitingInstruction();

        AddConversationInstruction("Duken",
            "Thus, every spell in Viphon, is powered by the five elements.\n" +
            "Now, let's take a look at the five spell cards in your hand.");
        AddWaitingInstruction();

        // Hand slot -1 highlights the hand as a whole. Slots 0 to 4 then pick single cards, one
        // per element, in the order Nature, Fire, Earth, Water, Dark that the texts name, so these
        // indices rely on the battle dealing the hand in that order.
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, -1, null, 2,
            "What a coincidence! The five spell cards happen to be every each type of the elements.", MaskTool.TextPosition.Up);
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 0, null, 2,
            "This is a spell of Nature[nature].", MaskTool.TextPosition.Up);
        // The string is a child object path under the card, narrowing the highlight from the whole
        // card to its element frame.
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 0, "Anchor/CardFront/ElementLayer", 2,
            "On top of it, the top frame shows it's belong to Nature.", MaskTool.TextPosition.Up);
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 1, null, 2,
            "This is a spell of Fire[fire].\nThe top frame shows it's belong to Fire.", MaskTool.TextPosition.Up);
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 2, null, 2,
            "This is a spell of Earth[earth].\nThe top frame shows it's belong to Earth.", MaskTool.TextPosition.Up);
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 3, null, 2,
            "This is a spell of Water[water].\nThe top frame shows it's belong to Water.", MaskTool.TextPosition.Up);
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 4, null, 2,
            "This is a spell of Dark[dark].\nThe top frame shows it's belong to Dark.", MaskTool.TextPosition.Up);
        AddConversationInstruction("Duken",
            "Go on and try out the functions of these spells. We shall carry on later...");
        AddWaitingInstruction();
        // Play returns to the player until a creature attack event for caster 0,0 occurs. The
        // texts that follow assume hand slot 4 then holds the card just drawn.
        AddWaitForEventInstruction(BattleEventType.BE_PostCreatureAttack, 0, 0, BattlePlace.BP_UNKNOWN, -1, false);

        AddGiveBackInstruction();
        AddConversationInstruction("Duken",
            "Great. Let's get back to the instruction.");
        AddWaitingInstruction();

        AddHoleInstruction(0, 0, BattlePlace.BP_Hand, 4, null, 2, "Take a look at the card you just drew. Click to zoom in.", MaskTool.TextPosition.Left);
        // The pause is InputManager.TransitionTime plus 0.05 seconds, so the zoom the player just
        // triggered finishes before the next highlight is placed over the enlarged card.
        AddWaitForSecondsInstruction(InputManager.TransitionTime + 0.05f);
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 4, "Anchor/CardFront/ValueText", 2,
            "Look. This card doesn't have any mark of its [ffef00]cycle[ffffff] value.\nAny spell like this cannot be cycled.", MaskTool.TextPosition.Down);
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 4, "Anchor/CardFront/ValueText", 2,
            "You probably feel like asking that if you cast \nsuch spells without enough mana, what will happen?\nSince your mana is not enough now, let's just try it out.", MaskTool.TextPosition.Down);
        AddHoleInstruction(0, 0, BattlePlace.BP_Hand, 4, null, 2, "Click on the card to use it!", MaskTool.TextPosition.Right);
        // The script stays here until an end-of-process event, that is, until the player has
        // actually used the card.
        AddWaitForEventInstruction(BattleEventType.BE_EndProcess, true);

        AddGiveBackInstruction();
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_UNKNOWN, -1, "Mana/ProgressBar_Mana", 2, "Ah! The card is used,\nbut you still don't obtain any mana.", MaskTool.TextPosition.UpRight);
        // This overload takes only an object path. The fixed 2 second wait after it allows for the
        // switch to the Nether area before the next highlight targets BP_Nether.
        AddHoleInstruction("CasterInfo/Icon_Player/Icon_Nether", 2, "Click here and switch to [ffef00]Nether[ffffff] Area.", MaskTool.TextPosition.UpRight);
        AddWaitForSecondsInstruction(2f);
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Nether, -1, null, 2, "There are many unknown spaces in the universe.\nOnce you use a spell without [ffef00]casting[ffffff] or [ffef00]cycling[ffffff],\nthe spell will be [ffef00]banished[ffffff] into the [ffef00]Nether[ffffff],\nwhich is one of the unknown spaces.", MaskTool.TextPosition.Up);
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Nether, -1, null, 2, "We won't be able to control the powers from the unknown world.\nOnce the spells enter the [ffef00]Nether[ffffff],\nthey will never have the chance to get out of it.", MaskTool.TextPosition.Up);
        AddHoleInstruction(0, 0, BattlePlace.BP_Hand, 4, null, 2,
            "Now, click on the card to zoom in and let me explain.", MaskTool.TextPosition.Left);
        AddWaitForSecondsInstruction(InputManager.TransitionTime + 0.05f);
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 4, "Anchor/CardFront/Description", 2,
            "Look at the [ffef00]ability[ffffff] of this spell.\nA few powerful spells can [ffef00]Banish[ffffff] other cards. Make good use of it.", MaskTool.TextPosition.Up);
        // A hole over a fixed screen rectangle, the blank space the text asks the player to click
        // so the zoomed card returns to the hand; the pause after it again allows for that
        // transition.
        AddHoleInstruction(new Vector3(418, 0, 0), 300, 480, "Click on any blank space to place this spell back into your [ffef00]hand[ffffff].", MaskTool.TextPosition.Left);
        AddWaitForSecondsInstruction(InputManager.TransitionTime + 0.05f);

        AddConversationInstruction("Duken",
            "The session is about to end. As usual, let's review the key points of this course:");
        AddWaitingInstruction();
        AddConversationInstruction("Duken",
            "1. Spells are consisted of five elements, including Nature[nature], Fire[fire], Earth[earth], Water[water], and Dark[dark].\n" +
            "2. Using spells without casting or cycling, the spells will be [ffef00]banished[ffffff] into [ffef00]Nether[ffffff].\n" +
            "3. A few spells have the ability to [ffef00]Banish[ffffff] others.");
        AddWaitingInstruction();
        AddConversationInstruction("Duken",
            "Now, try to defeat me as usual!");
        AddWaitingInstruction();
    }
}
