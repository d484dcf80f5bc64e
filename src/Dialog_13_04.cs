/*
 * Builds a long single-path scene on Start: the Oracle's lines and narration in Portrait's voice,
 * broken up by camera shakes, then a battle, the chanting of five Blackrobes and a summoning,
 * ending with a give-back step. Each Add call receives the node the previous one returned, so the
 * steps run exactly in call order. All four custom shake steps go through OnShake, which stores
 * the step's finish callback in m_delegate, waits, shakes the camera and hands the callback back
 * through OnFinishShake.
 */
using UnityEngine;
using System.Collections;

public class Dialog_13_04 : Dialog_Base {

    /// <summary>
    /// Single slot for the current shake's finish callback; OnShake fills it and OnFinishShake
    /// empties it after calling it once.
    /// </summary>
    private VoidDelegate m_delegate;

    void Start () {

        /*
         * root
         *  - Conversation Oracle
         *  - Custom shake
         *  - My conversation
         *  - Oracle
         *  - My Conversation
         *  - Black people chanting...
         *  - Custom shake
         *  - My conversation
         *  - My conversation
         *  - Custom shake
         *  - My conversation
         *  - Conversation Renatus
         *  - GiveBack
        */

        NTree root = GetRoot();

        // Cached because the Oracle's lines reuse it many times; indices 0, 2 and 3 are fetched
        // inline for the one-off lines further down.
        string r_oracle = GetPortrait(1);

        root = AddConversationAndWaitingInstruction(root, r_oracle, "Chaos...befalls...", 0);
        // The first of four shake steps; each one reuses OnShake, so every shake has the same
        // delay, strength and length.
        root = AddCustomInstruction(root, OnShake);        
        root = AddConversationAndWaitingInstruction(root, Portrait, "(A fierce tinge of Limbo has pressed you so much. A man slowly appears from the dark mist in the front. You're convinced that the terrifying tinge comes from this guy.)", 1);
        root = AddConversationAndWaitingInstruction(root, r_oracle, "Mortals cannot escape from their impending doom.", 0);
        root = AddCustomInstruction(root, OnShake);
        root = AddConversationAndWaitingInstruction(root, Portrait, "(Facing such powerful being, most of the soldiers around you become uneasy. If it keeps getting worse, the Alliance will succumb.)", 1);
        root = AddConversationAndWaitingInstruction(root, r_oracle, "No one can stop us! Muahahaha...", 0);
        root = AddConversationAndWaitingInstruction(root, Portrait, "(Even knowing that the enemy is hard to deal with, you still have to face it because you have no choice. After gathering some strong companions, you all rush up together.)", 1);
        root = AddConversationAndWaitingInstruction(root, GetPortrait(2), "Arghh!", 1);
        root = AddConversationAndWaitingInstruction(root, GetPortrait(3), "Go go!", 1);
        root = AddConversationAndWaitingInstruction(root, GetPortrait(0), "Bah!", 1);
        root = AddConversationAndWaitingInstruction(root, r_oracle, "Hahaha. You puny rats. You overestimated yourselves!", 0);
        root = AddBeginBattleInstruction(root);
        // Steps chained after this wait form the post-battle part of the scene, beginning with a
        // conversation step that has a null portrait and empty text.
        root = AddWaitForEndInstruction(root, false);
        root = AddConversationInstruction(root, null, string.Empty, 1);
        root = AddConversationAndWaitingInstruction(root, r_oracle, "Urgh... I didn't see this coming....", 0);
        root = AddConversationAndWaitingInstruction(root, Portrait, "(You cannot believe you successfully defeat him, but something worse happens when you are still shocking.)", 1);
        root = AddConversationAndWaitingInstruction(root, r_oracle, "Chaosbringer! Please grant me your supreme power!", 0);         
        root = AddConversationAndWaitingInstruction(root, r_oracle, "(Chanting spells) Unicenje zivljenja kot nicvredna je vrhovni moc preporoda daj mi", 0);
        // The five chanters are named by string keys rather than GetPortrait indices, as Renatus
        // is below.
        root = AddConversationAndWaitingInstruction(root, "BlackMan01", "(Chanting spells) Jaz sem pripravljen zrtvovati svoje zivljenje za vas koncni moci", 0);
        root = AddConversationAndWaitingInstruction(root, "BlackWoman02", "(Chanting spells) Jaz sem pripravljen zrtvovati svoje zivljenje za vas koncni moci", 0);
        root = AddConversationAndWaitingInstruction(root, "BlackWoman03", "(Chanting spells) Jaz sem pripravljen zrtvovati svoje zivljenje za vas koncni moci", 0);
        root = AddConversationAndWaitingInstruction(root, "BlackMan04", "(Chanting spells) Jaz sem pripravljen zrtvovati svoje zivljenje za vas koncni moci", 0);
        root = AddConversationAndWaitingInstruction(root, "BlackWoman05", "(Chanting spells) Jaz sem pripravljen zrtvovati svoje zivljenje za vas koncni moci", 0);
        // The third shake, placed between the chanting and the narration of what it causes.
        root = AddCustomInstruction(root, OnShake);      
        root = AddConversationAndWaitingInstruction(root, Portrait, "(All the Blackrobes put down their weapons and raise their hands in the air. After a while, a bloody thunder strikes them all. All in a sudden, all the Blackrobes are turned into dust!)", 1);
        root = AddConversationAndWaitingInstruction(root, Portrait, "(Witnessing it, all soldiers are so frightened that they start fleeing. Then, you see a summoning ritual happening right where the Oracle stands.)", 1);
        root = AddConversationAndWaitingInstruction(root, Portrait, "Hurry! Stop the ritual!", 1);
        root = AddConversationAndWaitingInstruction(root, "Renatus", "The pressence coming with the ritual seems familiar. Not good...", 0);
        root = AddCustomInstruction(root, OnShake);
        root = AddConversationAndWaitingInstruction(root, Portrait, "(Just then, a portal appears from the Ritual. A giant demon emerges from the portal.)", 1);
        root = AddConversationAndWaitingInstruction(root, "Renatus", "Oh no! It's Aphro, one of the Limbo Sovereigns. The Grand Priests will try to push the portal. Repel it before it's fully summoned, soldiers!", 0);
        root = AddGiveBackInstruction(root);

	}

    void OnShake(VoidDelegate onFinish)
    {
        m_delegate = onFinish;

        // Waits 0.8 s before shaking; Shake takes (delay, freq, amp, time) but passes them on to
        // ShakeCamera as (amp, freq, time), so values must be moved together if either order
        // changes.
        StartCoroutine(Shake(0.8f, 30, 150, 1.5f));
    }

    IEnumerator Shake(float delay, float freq, float amp, float time)
    {
        yield return new WaitForSeconds(delay);
        MainGameRoot.ShakeCamera(amp, freq, time, OnFinishShake);
    }

    void OnFinishShake()
    {
        // The null check and reset make extra completion calls harmless, because the stored
        // callback runs at most once per OnShake.
        if (m_delegate != null)
        {
            m_delegate();
            m_delegate = null;
        }
    }
}
