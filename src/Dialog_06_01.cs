/*
 * Chains six steps in a fixed order with no choice or battle, using literal speaker ids. A
 * null-speaker entry with blank text sits between the Renatus and Verrater exchange and the Duken
 * and Inka lines. The last line embeds bracketed hex markers around a gameplay tip.
 */
using BraveVan;
using UnityEngine;

public class Dialog_06_01 : Dialog_Base
{
    private void Start()
    {
        NTree root = GetRoot();

        root = AddConversationAndWaitingInstruction(root, "Renatus", "It seems that we must figure out how to close the portal, else the Blackrobes will keep pushing. Even though they are not as powerful, they might still outrun us.");
        root = AddConversationAndWaitingInstruction(root, "Verrater", "Lord Renatus! My guess is that the portal is related to some dark matters. I happened to research such issues before. Let me deal with it!", 1);
        root = AddConversationAndWaitingInstruction(root, "Renatus", "Much appreciated, Verrater.");
        // This null-speaker, blank-text step is the only one here without a named speaker. It
        // separates the two groups of lines.
        root = AddConversationInstruction(root, null, string.Empty, 1);
        root = AddConversationAndWaitingInstruction(root, "Duken", "Thank God the Blackrobes are not swarming into this place for now.\nHey, aren't you that new recruit? Now that you are here, let's have some minor test! Don't worry. I won't go all-out on you.");
        // The [ffef00] and [ffffff] markers are part of the string itself and wrap the tip
        // sentence.
        root = AddConversationAndWaitingInstruction(root, "Inka", "If the crafty Duken casts a Stonwall to block your creatures, you just strike him with Direct Sorceries. [ffef00]Creature spells are rather weak while facing the Stonewall that can block attacks.[ffffff]", 1);
    }
}
