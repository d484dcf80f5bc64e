/*
 * Queues a scripted skill-point tutorial made of speech lines from Duken, pauses and highlighted
 * UI targets. It leads the player from the main menu into the character's skills page, has them
 * spend one point in detail mode and confirm it, points out the reset button, and ends on the
 * battle option. Steps are appended in the order they should play, and base.Start() comes after
 * the whole list is built. On completion, OnCompleted hands this tutorial's own player flag to
 * DirectorRoot.
 */
using UnityEngine;

public class Director_Talent : Director_Base
{
    protected override void Start()
    {
        AddWaitForSecondsInstruction(1.0f);
        AddConversationInstruction("Duken", "I hope you haven't forgotten me already, rookie! \n You leveled up during the previous battle! After you level up, you need to choose your [ffef00]skill[ffffff] points before you can become stronger. \n While I'm at it, I'll teach you how to choose your skill points.");
        // Every conversation line in this sequence is followed by a waiting instruction before the
        // next highlight is queued.
        AddWaitingInstruction();
        AddHoleInstruction("MainOptions/Option02", HoleCircleAnimation.Player.Slide, false, "Character profiles are here. \n Click here to read them.", MaskToolMain.TextPosition.Left);

        AddWaitForSecondsInstruction(1.0f);
        AddHoleInstruction("MainPanel/II_Character/A_Character/FixPart/Options/Button_Talent", HoleCircleAnimation.Player.Slide, false, "Click here to switch to the Skills Interface.", MaskToolMain.TextPosition.UpRight);

        AddWaitForSecondsInstruction(1.0f);
        // This overload also takes an empty string and a "/Number" suffix with the path. Its true
        // flag matches the other steps whose text asks for no click, while every step that asks
        // for a click passes false.
        AddHoleInstruction("MainPanel/II_Character/A_Character/FloatPart/b_Talent/RemainPoint", string.Empty, "/Number", HoleCircleAnimation.Player.Slide, true, "Since you've just leveled up, you have 1 skill point that can be used.", MaskToolMain.TextPosition.Up);
        AddHoleInstruction("MainPanel/II_Character/A_Character/FloatPart/b_Talent/TalentFrame/Detail", HoleCircleAnimation.Player.Slide, false, "Click here to expand the Skills Interface\n into detail mode.", MaskToolMain.TextPosition.Right);

        AddWaitForSecondsInstruction(1.0f);
        AddHoleInstruction("MainPanel/II_Character/A_Character/FloatPart/b_Talent/Panel", 2, HoleCircleAnimation.Player.Slide, false, "Click here to increase your action recovery ability. \n This will let you use more [ffef00]spell[ffffff] cards per round in battle.", MaskToolMain.TextPosition.Down);
        // The short 0.2 s waits around the spend-and-confirm steps stand in place of the 1 s
        // pauses used before the other screen changes.
        AddWaitForSecondsInstruction(0.2f);
        AddHoleInstruction("MainPanel/II_Character/A_Character/FloatPart/b_Talent/Contain/LeftLabel", HoleCircleAnimation.Player.Slide, true, "Look! Your action recovery ability has increased.", MaskToolMain.TextPosition.Right);

        AddHoleInstruction("MainPanel/II_Character/A_Character/FloatPart/b_Talent/Confirm/OK", HoleCircleAnimation.Player.Slide, false, "Click to confirm this change.", MaskToolMain.TextPosition.Up);

        AddWaitForSecondsInstruction(0.2f);
        // Detail is highlighted a second time, after confirming, to toggle the page back out of
        // detail mode before the reset button is shown.
        AddHoleInstruction("MainPanel/II_Character/A_Character/FloatPart/b_Talent/TalentFrame/Detail", HoleCircleAnimation.Player.Slide, false, "Switch the talent page back to normal mode.", MaskToolMain.TextPosition.Right);

        AddWaitForSecondsInstruction(1.0f);
        AddHoleInstruction("MainPanel/II_Character/A_Character/FixPart/Options/Button_Reset", HoleCircleAnimation.Player.Slide, true, "If you want to redistribute your skill points in the future, \n click this button and the training center will reset all\n skill points for you.\n However, if your level is above 40, \n the training center will charge you a processing fee. \n Don't worry, it won't break your bank.", MaskToolMain.TextPosition.UpRight);

        AddConversationInstruction("Duken", "Now go out to the battlefield again to see how you do.");
        AddWaitingInstruction();
        AddHoleInstruction("MainOptions/Option01", HoleCircleAnimation.Player.Slide, false, "Please click here.", MaskToolMain.TextPosition.Left);

        AddWaitForSecondsInstruction(1.0f);
        AddConversationInstruction("Duken", "If you have any other questions, you can ask me later. \n Right now I'm urgently needed on the front-line!");
        AddWaitingInstruction();

        // Kept after every Add call so that the full sequence is already queued when the base
        // start logic runs.
        base.Start();
    }

    protected override void OnCompleted()
    {
        // The flag is specific to this tutorial; Director_Wheel passes its own flag the same way.
        DirectorRoot.CompleteDirector(PlayerData.Flags.PF_Director_Talent);
    }
}
