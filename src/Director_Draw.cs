/*
 * Introduces the card drawing page. A reward window is closed first if one is present, then the
 * Bachelor's dialogue introduces the draw option. The card tab and the three package buttons are
 * highlighted in turn, and base.Start() is called after all steps are added.
 */
using UnityEngine;

public class Director_Draw : Director_Base
{
    protected override void Start()
    {
        AddWaitForSecondsInstruction(2.0f, true);
        // This Find runs while Start is building the steps, not after the 2.0 s wait, so it sees
        // the UI as it is at that moment. The close-window step is added only if the reward window
        // already exists then.
        if (m_uiRoot.Find("RewardTeller(Clone)") != null)
        {
            AddHoleInstruction("RewardTeller(Clone)/Scalable/Frame", 2, false, "Please click here to close the window.", MaskToolMain.TextPosition.Up);
            AddWaitForSecondsInstruction(1.0f, true);
        }
        AddConversationInstruction("Bachelor", "Hi! I'm the Grand Master from the Kingdom of Earth. I noticed that you have some [ffef00]power stones[ffffff] with magical power. I have some spell scrolls here. If you need these, I can exchange with you.\nAlso, it's fine with me if you would like to exchange the scrolls with gold.");
        AddWaitingInstruction();

        AddHoleInstruction("MainOptions/Option04", 2, false, "Please click here.", MaskToolMain.TextPosition.Left);
        AddWaitForSecondsInstruction(1.0f, true);
        // Opening the card tab comes before the three package highlights because their paths lie
        // under the CardDrawer clone.
        AddHoleInstruction("MainPanel/IV_DrawCard/CardDrawer(Clone)/Tab/Card", 2, false, "Please click here.", MaskToolMain.TextPosition.Down);
        AddHoleInstruction("MainPanel/IV_DrawCard/CardDrawer(Clone)/Draw/Golden", 2, true, "If you need the scrolls that are rather rarer,\nyou may consider this scroll package.", MaskToolMain.TextPosition.Left);
        AddHoleInstruction("MainPanel/IV_DrawCard/CardDrawer(Clone)/Draw/Silver", 2, true, "If you want to exchange with gold,\nyou may consider this scroll package.\nHowever, the quality of the scrolls in it\nmight not be just as good.", MaskToolMain.TextPosition.Right);
        AddHoleInstruction("MainPanel/IV_DrawCard/CardDrawer(Clone)/Draw/Copper", 2, true, "If you only feel like learning some basic spells,\nI have many extra scrolls for them.\nI can sell you this scroll package with a nice price if you want.", MaskToolMain.TextPosition.Right);
        AddConversationInstruction("Bachelor", "Feel free to come by whenever you need. I am going to ask others if they need any scroll. See ya!");
        AddWaitingInstruction();
        base.Start();
	}
    protected override void OnCompleted()
    {
        // Records PF_Director_Draw through DirectorRoot.
        DirectorRoot.CompleteDirector(PlayerData.Flags.PF_Director_Draw, true);
    }
}
