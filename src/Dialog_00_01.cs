/*
 * Builds the opening scene's script as a chain of dialog nodes when the component starts: a run of
 * taunts, a battle, then more lines after it. Each Dialog_Base helper takes the current node and
 * returns the node it added, and p is reassigned every time so each step hangs off the one before.
 * Skipping a reassignment would attach the next step to an earlier node instead of the latest one.
 */
using UnityEngine;

public class Dialog_00_01 : Dialog_Base
{

    // Use this for initialization
    void Start()
    {
        NTree p = GetRoot();
        // Portrait slots 0 and 1 are read once and reused by most lines below; a few speakers are
        // named directly as strings instead.
        string playerPort = GetPortrait(0);
        string blackMan01Port = GetPortrait(1);

        p = AddConversationAndWaitingInstruction(p, "PsionicVortex", "(After the portal opens up, a large group of people rush out and suddenly attack the Alliance.)");
        p = AddConversationAndWaitingInstruction(p, blackMan01Port, "Hahaha! Let's see how you are going to deal with such army, Renatus.");
        p = AddConversationAndWaitingInstruction(p, playerPort, "Spit it out! What's your purpose? Say it, or pain awaits!", 1);
        p = AddConversationAndWaitingInstruction(p, blackMan01Port, "Haha... Still so fierce despite your old age huh, Renatus? However, I bet you don't even know who we are. Haha!");
        p = AddConversationAndWaitingInstruction(p, blackMan01Port, "We are here to restore the world to the way it should be. We fear no death. How are you going to fight me? Those rookies here? Haha!");
        p = AddConversationAndWaitingInstruction(p, Dialog_Base.Portrait, "....", 1);
        p = AddConversationAndWaitingInstruction(p, blackMan01Port, "Surrender before it is too late. My master might still spare your pathetic life.");
        p = AddConversationAndWaitingInstruction(p, playerPort, "Is death what you want! Looks like you wouldn't realize my power if I don't show my paces. Take this!", 1);

        // The battle starts only after the last taunt above, and the wait node added next stands
        // between it and the closing lines.
        p = AddBeginBattleInstruction(p);
        p = AddWaitForEndInstruction(p, false);

        p = AddConversationInstruction(p, null, string.Empty, 1);  // Remove all
        p = AddConversationAndWaitingInstruction(p, blackMan01Port, "You've still got some tricks in your sleeves. However, I have no time to play with you. I gotta go prepare some surprise for you!");
        p = AddConversationAndWaitingInstruction(p, playerPort, "Damn it! Can't believe he got away!", 1);

        // Enemies talking
        p = AddConversationAndWaitingInstruction(p, "BlackMan01", "Die!");
        p = AddConversationAndWaitingInstruction(p, "BlackWoman03", "Die!");
        p = AddConversationAndWaitingInstruction(p, "BlackMan05", "Go hell!");
        p = AddConversationAndWaitingInstruction(p, playerPort, "Recruits! To arms!", 1);

        // The give-back node ends the chain; nothing is added after it.
        p = AddGiveBackInstruction(p);
    }
}
