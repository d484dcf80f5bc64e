/*
 * Scripts a spell exchange in which two custom steps shake the camera between lines. Each custom
 * step hands its completion callback to OnShake1 or OnShake2, which store it in m_delegate and
 * start the Shake coroutine. When MainGameRoot reports that the shake is done, OnFinishShake calls
 * the stored callback once and clears it. Only one callback is held at a time.
 */
using UnityEngine;
using System.Collections;

public class Dialog_03_03 : Dialog_Base
{
    VoidDelegate m_delegate;
    // Use this for initialization
    void Start()
    {
        NTree p = GetRoot();
        NTree otree = null;

        p = AddConversationAndWaitingInstruction(p, "Renatus", "P-y-r-o--- Wah!");
        p = AddCustomInstruction(p, new Dialog_Base.CustomAction(this.OnShake1));
        p = AddConversationAndWaitingInstruction(p, "BlackWoman02", "No matter how powerful you are, you surely cannot attack so many people at the same time, huh? Renatus? Muahaha!");
        p = AddConversationAndWaitingInstruction(p, "Renatus", "Fire--storm--- Hah!");
        p = AddCustomInstruction(p, new Dialog_Base.CustomAction(this.OnShake2));
        p = AddConversationAndWaitingInstruction(p, "BlackMan03", "Argh... (Passed away)");
        p = AddConversationAndWaitingInstruction(p, "BlackWoman01", "Did not see this...coming... (Falling down)");
        p = AddConversationAndWaitingInstruction(p, "BlackWoman02", "That's pointless! With one man down, thousands will replace it!\nBrothers! He's can't hold any longer! Let's take him down!");
        p = AddConversationAndWaitingInstruction(p, "Renatus", "Hey, young man. Don't just stand there. Help us! The rightmost one seems quite weak. He's yours!");
        p = AddConversationAndWaitingInstruction(p, Dialog_Base.Portrait, "No problem.", 1);
    }


    void OnShake1(VoidDelegate onFinish)
    {
        m_delegate = onFinish;
        // Shake takes frequency before amplitude: here it waits 0.5 s, then shakes with amplitude
        // 60 and frequency 7 for 0.5 s.
        StartCoroutine(Shake(0.5f, 7, 60, 0.5f));
    }

    void OnShake2(VoidDelegate onFinish)
    {
        m_delegate = onFinish;
        // Stronger and longer than the first shake: it waits 0.8 s, then uses amplitude 120 and
        // frequency 25 for 1.5 s.
        StartCoroutine(Shake(0.8f, 25, 120, 1.5f));
    }


    IEnumerator Shake(float delay, float freq, float amp, float time)
    {
        yield return new WaitForSeconds(delay);
        // ShakeCamera takes amplitude first, so the arguments are passed in a different order from
        // Shake's own parameters.
        MainGameRoot.ShakeCamera(amp, freq, time, OnFinishShake);
    }

    void OnFinishShake()
    {
        if (m_delegate != null)
        {
            m_delegate();
            // Clearing after the call means a repeated finish report does not run the same
            // callback twice.
            m_delegate = null;
        }
    }
}
