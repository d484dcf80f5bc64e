/*
 * Builds a single-path dialog on Start: the mage's challenge, a battle and its end wait, a
 * post-battle exchange, a camera shake, then more lines and a give-back step. Each Add call is
 * handed the node the previous call returned, so the steps run in call order. The shake step
 * passes its finish callback to OnShake, which keeps it in m_delegate until the camera reports
 * that the shake is done.
 */
using UnityEngine;
using System.Collections;

public class Dialog_11_05 : Dialog_Base {

    /// <summary>
    /// Set by OnShake and cleared after one call in OnFinishShake; a second shake started before
    /// the first ends overwrites it.
    /// </summary>
    private VoidDelegate m_delegate;

	// Use this for initialization
	void Start () {

        /*
         * root
         *  - Conversation Heavenly Mage
         *  - BeginBattle
         *  - WaitForEnd
         *  - Conversation Heavenly Mage => Verrater 
         *  - Custom shake
         *  - Conversation HighPriest
         *  - Conversation Heavenly Mage
         *  - GiveBack
        */

        NTree root = GetRoot();
        string r_heavenly_mage = GetPortrait(1);

        root = AddConversationAndWaitingInstruction(root, r_heavenly_mage, "Looks like the experience during these days have made you grow stronger! Come. Show me how capable you are now. Bring it all on!", 0);
        root = AddBeginBattleInstruction(root);
        root = AddWaitForEndInstruction(root, false);
        root = AddConversationAndWaitingInstruction(root, r_heavenly_mage, "Your improvement is surprsingly fast.\nCome on. Let's cut to the chase. We should perform the ritual to shut the portal. Verrater, are you ready?", 0);
        root = AddConversationAndWaitingInstruction(root, "Verrater", "Yeah. Let's begin!", 1);
        root = AddCustomInstruction(root, OnShake);
        root = AddConversationAndWaitingInstruction(root, "HighPriest", "Closing the portal? Don't you dare!", 0);
        root = AddConversationAndWaitingInstruction(root, r_heavenly_mage, "Oh no, the Blackrobes are attacking again. It looks like this time they are sending their elites. Be prepared!", 1);
        root = AddGiveBackInstruction(root);
	}

    void OnShake(VoidDelegate onFinish)
    {
        m_delegate = onFinish;

        StartCoroutine(Shake(0.8f, 30, 150, 1.5f));
    }

    IEnumerator Shake(float delay, float freq, float amp, float time)
    {
        yield return new WaitForSeconds(delay);
        // The arguments are reordered here, so the shake runs with amp 150, freq 30 and time 1.5
        // after the 0.8 s wait.
        MainGameRoot.ShakeCamera(amp, freq, time, OnFinishShake);
    }

    void OnFinishShake()
    {
        if (m_delegate != null)
        {
            m_delegate();
            m_delegate = null;
        }
    }	
}
