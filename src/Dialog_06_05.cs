/*
 * Chains five lines in a fixed order between Verrater and Renatus, with no choice or battle. The
 * middle two Renatus lines pass a trailing 1, while the Verrater lines pass none. One line wraps a
 * spell name in the bracketed hex markers.
 */
using BraveVan;
using UnityEngine;

public class Dialog_06_05 : Dialog_Base
{
    private void Start()
    {
        NTree root = GetRoot();
        root = AddConversationAndWaitingInstruction(root, "Verrater", "Renatus! I've figured out a way to shut down the portal!");
        root = AddConversationAndWaitingInstruction(root, "Verrater", "Hey, looks like you are having fun with this recruit. Let me try him out as well!");
        // Both Renatus lines here pass 1 as the last argument; the Renatus lines in other files
        // omit it.
        root = AddConversationAndWaitingInstruction(root, "Renatus", "Don't be nervous, recruit. Verrater is good at setting up rituals. Rituals take longer time to finish. If you can strike quickly or cast the spells that can dismantle the rituals, you will have the upper hand.", 1);
        root = AddConversationAndWaitingInstruction(root, "Renatus", "That [ffef00]Void Flame[ffffff] I just showed you is a sorcery designed to deal with rituals. Try and use it.", 1);
        root = AddConversationAndWaitingInstruction(root, "Verrater", "Hey, Renatus! The battle hasn't started yet and you gave my hand away already.");
    }
}
