/*
 * Queues a lucky-wheel tutorial in which a soldier character explains the event. Highlights then
 * lead the player from the main option, through the event advert and its info window, to the wheel
 * entrance and its start button. Steps are added in playing order with base.Start() after the last
 * one, and completion passes this tutorial's own flag to DirectorRoot.
 */
using UnityEngine;

public class Director_Wheel : Director_Base
{
    protected override void Start()
    {
        AddWaitForSecondsInstruction(1.0f);
        AddConversationInstruction("SoldierF01", "The Alliance has an event: every 12 hours you can spin the Lucky Wheel in the event center to get all sorts of presents!");
        AddWaitingInstruction();

        AddConversationInstruction("SoldierF01", "What kinds of presents? you ask Lots!Naturally gold and power stones, but also, if you’re lucky, you might find rare spell cards or equipment! ");
        AddWaitingInstruction();

        AddConversationInstruction("SoldierF01", "You don’t know where it is?Let me bring you over, and you can try your luck!");
        AddWaitingInstruction();
        AddHoleInstruction("MainOptions/Option01", HoleCircleAnimation.Player.Slide, false, "Please click here.", MaskToolMain.TextPosition.Left);

        AddWaitForSecondsInstruction(0.6f);
        AddConversationInstruction("SoldierF01", "I should mention as well, the Alliance’s events are listed under announcements, remember to check them occasionally so you don’t miss out!");
        AddWaitingInstruction();

        // This path and later ones go through Modes(Clone), Hints(Clone) and LuckyWheel(Clone), so
        // they name objects instantiated at runtime from prefabs. Those objects must exist under
        // these exact names when the step runs.
        AddHoleInstruction("MainPanel/I_Level/Modes(Clone)/Advert", HoleCircleAnimation.Player.Slide, false, "Click to switch events", MaskToolMain.TextPosition.Left);
        AddWaitForSecondsInstruction(1.0f);

        AddHoleInstruction("MainPanel/I_Level/Modes(Clone)/Advert/Button", HoleCircleAnimation.Player.Slide, false, "Click to see more information about the event", MaskToolMain.TextPosition.Up);
        AddWaitForSecondsInstruction(0.6f);

        // Closing the info window comes before the wheel entrance step, so the window opened by
        // the previous highlight is dismissed first.
        AddHoleInstruction("Hints(Clone)/Description/Sprite", HoleCircleAnimation.Player.Slide, false, "Please click here to close the window.", MaskToolMain.TextPosition.Up);
        AddWaitForSecondsInstruction(0.6f);

        AddHoleInstruction("MainPanel/I_Level/Modes(Clone)/Wheel/Node/Button", HoleCircleAnimation.Player.Slide, false, "The entrance to the Luck Wheel is here, let’s click on it.", MaskToolMain.TextPosition.UpLeft);
        AddWaitForSecondsInstruction(1.0f);
        AddConversationInstruction("SoldierF01", "It works like this: push the start button to spin the Lucky Wheel!");
        AddWaitingInstruction();

        AddHoleInstruction("LuckyWheel(Clone)/Wheel/Start/Button", HoleCircleAnimation.Player.Slide, false, "Click spin the Lucky Wheel", MaskToolMain.TextPosition.Right);

        base.Start();
    }

    protected override void OnCompleted()
    {
        DirectorRoot.CompleteDirector(PlayerData.Flags.PF_Director_Wheel);
    }
}
