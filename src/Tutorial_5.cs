/*
 * Scripts the final tutorial, a group battle that follows a graduation message. Start registers
 * the steps in order through the Tutorial_Base helpers, and two of them are custom steps that
 * shake the camera. OnShake1 and OnShake2 store the step's finish callback in m_delegate and start
 * the Shake coroutine. Shake waits, then calls MainGameRoot.ShakeCamera with OnFinishShake as the
 * completion, which calls the stored callback once and clears it. The rest introduces casters,
 * targets, allies and rivals, has the player cast a rune and heal Duken, and waits on death events
 * for both enemies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tutorial_5 : Tutorial_Base
{
    public Tutorial_5()
    { }

    /// <summary>
    /// Finish callback of the custom step whose shake is in progress. Only one can be pending, so
    /// starting a second shake before the first completes would replace it.
    /// </summary>
    private VoidDelegate m_delegate;

    void Start()
    {
        AddWaitForSecondsInstruction(2f);
        AddConversationInstruction("Duken",
            "Looks like you've already known the whole mechanics of the battle. You are guaduated. Congratulations!\nRemember to collect the rewards in your mailbox.");
        AddWaitingInstruction();

        // The step passes its finish callback to OnShake1, which keeps it in m_delegate until the
        // camera shake reports completion.
        AddCustomInstruction(OnShake1);
        AddConversationInstruction("Duken",
            "What happened?");
        AddWaitingInstruction();

        AddCustomInstruction(OnShake2);

        AddConversationInstruction("Soldier01",
            "Sir, unknown enemies are invading. It's in chaos! Commander Renatus sent me to notify all the recruits to join the defense.");
        AddWaitingInstruction();

        AddConversationInstruction("Duken",
            "Well well, bad luck for you, recruit. Things happen.\nTake this as your fate. I will fight along your side, and teach you how do group battles work.");
        AddWaitingInstruction();

        AddConversationInstruction("BlackMan05",
            "Hehehe. You filthy fat rich people. Die!");
        AddWaitingInstruction();
        AddConversationInstruction("Duken",
            "Enemies are here! Don't worry. I will take the damage for you in the front. You just do all you can with what you have learnt!");
        AddWaitingInstruction();

        AddConversationInstruction("Duken",
            "First, I'd like to remind you that each character in the battle is called the [ffef00]Caster[ffffff].");
        AddWaitingInstruction();

        AddConversationInstruction("Duken",
            "I think you also noticed that [ffef00]casters[ffffff] must pay extreme attention during their fight. Hence, each [ffef00]target[ffffff] that [ffef00]caster[ffffff] attacks cannot be changed until the target dies.");
        AddWaitingInstruction();

        // The first two arguments pick a caster. By the texts around them, 0,0 is the player, 0,1
        // Duken, 1,0 the target enemy and 1,1 the second enemy.
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_UNKNOWN, 2, null, 2,
            "As what we mentioned earlier,\nHere is your character information. You can click to view the details.", MaskTool.TextPosition.Right);

        AddHoleWaitingInstruction(1, 0, BattlePlace.BP_UNKNOWN, 2, null, 2,
            "Here is the information of your main enemy, which is also your [ffef00]target[ffffff].", MaskTool.TextPosition.Left);

        // This overload highlights a scene object by path only, here the left portrait column and
        // then the right one.
        AddHoleWaitingInstruction("Background/Left", 2, 
            "On the left of the screen are your teammates' portraits. You and your teammates are called the [ffef00]Allies[ffffff].", MaskTool.TextPosition.Right);

        AddHoleWaitingInstruction("Background/Right", 2, 
            "On the other hand, the portraits on the right is the rest of your enemies.\n" +
            "Plus the [ffef00]target[ffffff] you are attacking,\n" +
            "these people are called the [ffef00]Rivals[ffffff].", MaskTool.TextPosition.Left);



        AddConversationInstruction("Duken",
            "Some spells' effects can be used on your teammates. Do make good use of them during group fight.");
        AddWaitingInstruction();

        AddHoleInstruction(0, 0, BattlePlace.BP_Hand, 2, null, 2,
            "Wow, can't believe you know how to cast Rune of Inspiration!\nPlace it on the ground to make the spell work!", MaskTool.TextPosition.Up);
        AddWaitForSecondsInstruction(InputManager.TransitionTime + 0.05f);
        AddHoleInstruction(0, 0, BattlePlace.BP_Hand, 2, null, 2,
            "While you still have enough mana, \ncast it.", MaskTool.TextPosition.Right);
        AddWaitForEventInstruction(BattleEventType.BE_EndProcess, true);


        AddGiveBackInstruction();

        AddConversationInstruction("Duken",
            "Next, we should focus on our enemies. Both of the enemies are appointing me as their target. You are free to attack.");
        AddWaitingInstruction();
        // Waits for a life-change event on caster 0,1, Duken, so the request for healing only
        // appears after he has been hurt.
        AddWaitForEventInstruction(BattleEventType.BE_PostLifeChange, 0, 1, BattlePlace.BP_UNKNOWN, -1, false);
        AddHoleWaitingInstruction(0, 1, BattlePlace.BP_UNKNOWN, -1, null, 2,
            "Oh no, I just got hurt. You seem to know a little about healing spells. Give me a hand and heal me later.", MaskTool.TextPosition.Right);
        AddGiveBackInstruction();
        AddWaitForEventInstruction(BattleEventType.BE_PostCreatureAttack, 0, 0, BattlePlace.BP_UNKNOWN, -1, true);
        AddGiveBackInstruction();
        AddHoleInstruction(0, 0, BattlePlace.BP_Hand, 4, null, 2,
            "It's your turn now. Do me a favor and heal me.\nClick on this spell card.", MaskTool.TextPosition.Left);
        AddWaitForSecondsInstruction(InputManager.TransitionTime + 0.05f);
        // Slot 4 is expected to hold the healing spell; the texts rely on its cycle value being 0
        // and its ability triggering when it is cycled.
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 4, "Anchor/CardFront/ValueText", 2,
            "The [ffef00]cycle[ffffff] value of this spell card is 0.\n", MaskTool.TextPosition.Down);
        AddHoleWaitingInstruction(0, 0, BattlePlace.BP_Hand, 4, "Anchor/CardFront/Description", 2,
            "This image[cycle] means that its ability power will be triggered when it's cycled.", MaskTool.TextPosition.Up);
        AddHoleInstruction(0, 0, BattlePlace.BP_Hand, 4, null, 2,
            "Use it to heal me.", MaskTool.TextPosition.Right);
        AddWaitForEventInstruction(BattleEventType.BE_EndProcess, true);
        AddGiveBackInstruction();
        AddHoleWaitingInstruction(0, 1, BattlePlace.BP_UNKNOWN, -1, null, 2,
            "Thank you so much! My life points have recovered.", MaskTool.TextPosition.Right);
        AddConversationInstruction("Duken",
            "Your strength is much stronger than I imagined! Looks like this battle won't be too tough to us. Let's hurry up and eliminate the enemies.");
        AddWaitingInstruction();

        // Waits for a death event on 1,0, the target enemy. The later wait uses BE_PreDead for
        // 1,1, so the closing lines come on the second enemy's pre-death event.
        AddWaitForEventInstruction(BattleEventType.BE_PostDead, 1, 0, BattlePlace.BP_UNKNOWN, -1, false);
        AddHoleWaitingInstruction(1, 0, BattlePlace.BP_UNKNOWN, -1, null, 2,
            "Great! One enemy is defeated.", MaskTool.TextPosition.Left);
        AddHoleWaitingInstruction(1, 1, BattlePlace.BP_UNKNOWN, -1, null, 2,
            "Now, let's take down the man in black that has been hiding in the back.", MaskTool.TextPosition.Left);
        AddGiveBackInstruction();
        AddWaitForEventInstruction(BattleEventType.BE_PreDead, 1, 1, BattlePlace.BP_UNKNOWN, -1, false);
        AddConversationInstruction("Duken",
            "Excellent job! You are definitely the one and only recruit with greatest potential I ever met. This battle ends here. Congratulations on graduating from advanced training.");
        AddWaitingInstruction();
        AddConversationInstruction("Duken",
            "Well then, I am about to assist others in battle. See you later! " +
            "I bet you would be much more stronger next time I meet you.");
        AddWaitingInstruction();

        AddGiveBackInstruction();
    }

    /// <summary>
    /// Starts the short shake. With Shake's parameter order it waits 0.5 s, then shakes with
    /// frequency 7 and amplitude 60 for 0.5 s.
    /// </summary>
    void OnShake1(VoidDelegate onFinish)
    {
        m_delegate = onFinish;
        StartCoroutine(Shake(0.5f, 7f, 60f, 0.5f));
    }

    /// <summary>
    /// Starts the stronger shake: after 0.8 s, frequency 25 and amplitude 120 for 1.5 s, just
    /// before the invasion is announced.
    /// </summary>
    void OnShake2(VoidDelegate onFinish)
    {
        m_delegate = onFinish;
        StartCoroutine(Shake(0.8f, 25f, 120f, 1.5f));
    }

    /// <summary>
    /// Shake takes delay, freq, amp, time but passes amp, freq, time to ShakeCamera. For OnShake2
    /// that traces to a 0.8 s wait followed by ShakeCamera(120, 25, 1.5, OnFinishShake).
    /// </summary>
    IEnumerator Shake(float delay, float freq, float amp, float time)
    {
        yield return new WaitForSeconds(delay);
        MainGameRoot.ShakeCamera(amp, freq, time, OnFinishShake);
    }

    /// <summary>
    /// Resumes the waiting custom step once. Clearing m_delegate afterwards makes a repeated
    /// completion call do nothing, and the null check also covers a shake finishing when no step is
    /// waiting.
    /// </summary>
    void OnFinishShake()
    {
        if (m_delegate != null)
        {
            m_delegate();
            m_delegate = null;
        }
    }
}
