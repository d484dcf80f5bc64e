/*
 * Builds a two-branch tree around a theft. Both branches play nearly the same lines up to a custom
 * step that runs a delayed camera shake, then fight, wait, and close differently. OnShake, Shake
 * and OnFinishShake work together through m_delegate. OnShake stores the callback the custom step
 * hands it and starts the coroutine. Shake waits and then asks MainGameRoot to shake the camera.
 * OnFinishShake runs the stored callback once when the shake reports it is finished. Speaker ids
 * come from GetPortrait slots 0, 1 and 2.
 */
using System.Collections;
using System.Collections.Generic;
using BraveVan;
using UnityEngine;

public class Dialog_08_02 : Dialog_Base
{
    /// <summary>
    /// Holds the onFinish callback received by OnShake until the camera shake completes. It is null
    /// when no shake is pending.
    /// </summary>
    private VoidDelegate m_delegate;

    // Use this for initialization
    void Start()
    {
        NTree root = GetRoot();
        NTree subRoot = null;

        string idSoldier = GetPortrait(0);
        string idThief = GetPortrait(1);
        string idGrandPriest = GetPortrait(2);

        root = AddConversationInstruction(root, "SoldierF02", "We're about to pass through Hamlin Port in Qiwu. Schattenin is just a little bit further. Let's resupply here.");
        // The prompt is spoken by the GetPortrait slot 0 id, not by Portrait as in other files.
        NTree optionNode = AddConversationWithOptionsInstruction(root, idSoldier, "Sure.", "Great! I got seasick already. I can finally get off the ship and take a break.");

            root = AddConversationAndWaitingInstruction(optionNode, idThief, "Essence of Ynah is now mine! Haha, you fools!");
        root = AddConversationAndWaitingInstruction(root, idSoldier, "(You check the belongings and realize the Essence of Ynah is stolen)\nHe stole the Sap! Get him!", 1);
        root = AddConversationInstruction(root, idThief, "(During the chasing, the thief turns around and sneers)\nYou are in my trap now! Hah! Watch it!");
        // OnShake is passed as a method group. The custom step supplies the VoidDelegate, which
        // OnShake keeps until the shake ends.
        root = AddCustomInstruction(root, OnShake);
        root = AddConversationAndWaitingInstruction(root, idSoldier, "Oh no! Everyone watch out!", 1);
        root = AddBeginBattleInstruction(root);
        root = AddWaitForEndInstruction(root);
            root = AddConversationInstruction(root, null, string.Empty, 1);
            root = AddConversationAndWaitingInstruction(root, idThief, "Here's your Essence of Ynah. Please have mercy. I still have a family to raise...");
            root = AddConversationAndWaitingInstruction(root, idSoldier, "Don't ever steal again. Go!", 1);
            root = AddGiveBackInstruction(root);

        // The second branch restarts from optionNode with the same theft line. Only the line after
        // the shake and the post-battle lines differ.
        subRoot = AddConversationAndWaitingInstruction(optionNode, idThief, "Essence of Ynah is now mine! Haha, you fools!");
        root = AddConversationAndWaitingInstruction(subRoot, idSoldier, "(You check the belongings and realize the Essence of Ynah is stolen)\nHe stole the Sap! Get him!", 1);
        root = AddConversationInstruction(root, idThief, "(During the chasing, the thief turns around and sneers)\nYou are in my trap now! Hah! Watch it!");
        // The second branch reuses the same OnShake handler, so it shares m_delegate with the
        // first branch.
        root = AddCustomInstruction(root, OnShake);
        root = AddConversationAndWaitingInstruction(root, idSoldier, "This thief must have been out of his mind. Who'd tell others what kind of trap he used?", 1);
        root = AddBeginBattleInstruction(root);
        root = AddWaitForEndInstruction(root);
            root = AddConversationInstruction(root, null, string.Empty, 1);

            root = AddConversationAndWaitingInstruction(root, idThief, "Here's your Essence of Ynah. Please have mercy. I still have a family to raise...");
            root = AddConversationAndWaitingInstruction(root, idSoldier, "(You killed him with Lightning Spark)", 1);
            root = AddConversationAndWaitingInstruction(root, idThief, "Ugh... (Falling down)");
            root = AddConversationAndWaitingInstruction(root, idGrandPriest, "Why did you kill him?", 1);
            root = AddConversationAndWaitingInstruction(root, idSoldier, "Are you that stupid? He must be one of the Blackrobes. Otherwise, he wouldn't know about Essence of Ynah.", 1);
            root = AddConversationAndWaitingInstruction(root, idGrandPriest, "Right.", 1);
            root = AddGiveBackInstruction(root);
    }

    /// <summary>
    /// Stores onFinish before starting the coroutine, so the callback is in place by the time the
    /// shake can finish. A second call before the shake ends replaces the stored callback.
    /// </summary>
    private void OnShake(VoidDelegate onFinish)
    {
        m_delegate = onFinish;
        // The arguments map to delay 0.8, freq 25.0, amp 120 and time 1.5.
        StartCoroutine(Shake(0.8f, 25.0f, 120, 1.5f));
    }

    /// <summary>
    /// The parameter order is delay, freq, amp, time, but ShakeCamera takes amp first. With the
    /// values above, the call becomes ShakeCamera(120, 25.0, 1.5, OnFinishShake).
    /// </summary>
    IEnumerator Shake(float delay, float freq, float amp, float time)
    {
        // The shake starts only after the 0.8-second wait, measured with WaitForSeconds, which
        // follows scaled game time.
        yield return new WaitForSeconds(delay);
        MainGameRoot.ShakeCamera(amp, freq, time, OnFinishShake);
    }

    /// <summary>
    /// Runs as the completion callback of ShakeCamera and forwards to whatever OnShake stored.
    /// </summary>
    private void OnFinishShake()
    {
        if (m_delegate != null)
        {
            m_delegate.Invoke();
            // Clearing the field after invoking means a repeated finish signal does nothing
            // instead of calling the same callback twice.
            m_delegate = null;
        }
    }
}
