/*
 * Walks the player through unlocking a character and switching back. Start registers timed waits,
 * dialogue lines and highlighted UI steps, then calls base.Start(). The custom steps ScrollTo,
 * MoveScroll and ConfirmDialog each receive a nextStep callback and either invoke it or pass it on
 * to ProcessMaskToolByGameObjects so the sequence can continue. MoveScroll and CallToClick share
 * m_transAgjold and m_nextStep, and CallToClick depends on MoveScroll having set both first.
 * OnCompleted records PF_Director_Character through DirectorRoot.
 */
using UnityEngine;

public class Director_Character : Director_Base
{
    protected override void Start()
    {
        AddWaitForSecondsInstruction(1.0f, true);
        AddConversationInstruction("PuppetA01", "Do you know that the character you choose to play can be switched?");
        AddWaitingInstruction();
        AddHoleInstruction("MainOptions/Option02", 2, false, "Please click here.", MaskToolMain.TextPosition.Left);
        AddWaitForSecondsInstruction(0.6f, true);
        AddHoleInstruction("MainPanel/II_Character/A_Character/FixPart/Options/Button_Change", 2, false, "Please click here.", MaskToolMain.TextPosition.Up);
        AddWaitForSecondsInstruction(0.8f, true);
        AddConversationInstruction("PuppetA01", "Here is the character list you can choose from.\nAlso, [ffef00]there are five slots for each character.[ffffff]\nNote that [ffef00]levels of different characters is separated.[ffffff]");
        AddWaitingInstruction();
        AddConversationInstruction("PuppetA01", "You wanna ask why a character needs so many slots?\nWell, if you want to form more than one deck for the same character, these slots can be very useful.");
        AddWaitingInstruction();
        // The current ID is read once, while Start builds the steps, so it still names the
        // character the player had before the unlock step runs. The grid index used to return to
        // that character is the ID minus one, so ID 3 gives index 2.
        short currentId = MainGameRoot.s_playerData.CurrentCharacter.ID;
        int previousIndex = currentId - 1;
        // GetSuitableCharIndex returns the current ID modulo 3, so ID 1 gives 1 and ID 3 gives 0.
        int charIndex = GetSuitableCharIndex();
        // The same charIndex goes to ScrollTo and to both highlight steps below, so change all
        // three together. ScrollTo receives it as an object and casts it back to int.
        AddCustomInstruction(ScrollTo, charIndex);
        AddHoleInstruction("CharacterSelector/Scroll/Grid", charIndex, 2, false, "Choose the character first.", MaskToolMain.TextPosition.Up);
        AddWaitForSecondsInstruction(0.2f, true);
        AddHoleInstruction("CharacterSelector/Scroll/Grid", charIndex, "Select/C1", 2, false, "Click here to check the\n detailed information of this character.", MaskToolMain.TextPosition.Up);
        AddWaitForSecondsInstruction(0.6f, true);
        AddHoleInstruction("CharacterDetail(Clone)/General/BGL", 2, true, "Here is the basic attributes after unlocking.\nThe attributes every character has might differ.", MaskToolMain.TextPosition.Right);
        AddHoleInstruction("CharacterDetail(Clone)/General/DeckButton", 2, false, "Please click here.", MaskToolMain.TextPosition.Right);
        AddWaitForSecondsInstruction(0.2f, true);
        AddHoleInstruction("CharacterDetail(Clone)/General/BGL", 2, true, "Here is the default deck after unlocking a character.\n[ffef00]When you unlock a new character,\n the cards of the corresponded deck will be given to you for free.[ffffff]\nThe capacity of your card backpack will also be increased accordingly.", MaskToolMain.TextPosition.Right);
        AddHoleInstruction("CharacterDetail(Clone)/Unlock/Confirm", 2, false, "Click here to unlock the character.", MaskToolMain.TextPosition.Left);
        AddWaitForSecondsInstruction(1.0f, true);
        // ConfirmDialog runs 1.0 s after the unlock click and highlights a dialog's confirm button
        // only if that dialog is open.
        AddCustomInstruction(ConfirmDialog);
        AddWaitForSecondsInstruction(0.6f, true);
        AddHoleInstruction("MainPanel/II_Character/A_Character/FixPart/Name/Level", 2, true, "The character you just unlocked is [ffef00]Level 1[ffffff].\nIf you would like to continue to battle,\n remember to switch back to the earlier characters of higher levels.", MaskToolMain.TextPosition.DownRight);
        AddHoleInstruction("MainPanel/II_Character/A_Character/FixPart/Name/Nickname", 2, true, "When you just unlocked a character,\n system will keep its default name.", MaskToolMain.TextPosition.Down);
        AddHoleInstruction("MainPanel/II_Character/A_Character/FixPart/Name/Nickname", 2, true, "Feel free to click here\n and rename it with a nickname you like.", MaskToolMain.TextPosition.Down);
        AddConversationInstruction("PuppetA01", "During multi-player dungeons, you can use your characters of higher levels and lead the newly unlocked ones. This way, every character can obtain experience points, and you can nurture more different characters for future battles.");
        AddWaitingInstruction();
        AddConversationInstruction("PuppetA01", "There are a lot of cruel enemies in the future, and you need to understand their weakness, attacking it with what you have. Then, you will realize why I am reminding you to unlock new characters now.");
        AddWaitingInstruction();
        // ContainsKey is checked while Start builds the steps, so the segment about character 11
        // is included only if the player lacked that character when the walkthrough began.
        if (!MainGameRoot.s_playerData.CharacterIDData.ContainsKey(11))
        {
            AddHoleInstruction("MainPanel/II_Character/A_Character/FixPart/Options/Button_Change", 2, false, "Oh, right, if you need to, you can think about unlocking a special character.", MaskToolMain.TextPosition.Up);
            AddWaitForSecondsInstruction(0.8f, true);
            // MoveScroll finds character 11 by its element ID rather than by a grid index, then
            // chains two highlights before continuing.
            AddCustomInstruction(MoveScroll);
            AddWaitForSecondsInstruction(0.6f, true);
            AddHoleInstruction("CharacterDetail(Clone)/General/Ability/LeftLabel", 2, true, "These characters are more expensive, but they have better starting abilities! So you won’t have to worry about losing at first.", MaskToolMain.TextPosition.Right);
            AddHoleInstruction("CharacterDetail(Clone)/General/DeckButton", 2, false, "Please click here.", MaskToolMain.TextPosition.Right);
            AddWaitForSecondsInstruction(0.2f, true);
            AddHoleInstruction("CharacterDetail(Clone)/General/Deck", 2, true, "These characters generally also come with their own basic deck, so you don’t have to worry about organizing your own.", MaskToolMain.TextPosition.Right);
            AddHoleInstruction("CharacterDetail(Clone)/Unlock/Cancel", 2, false, "If you want, you can unlock it at a later time! First leave this page.", MaskToolMain.TextPosition.Left);
            AddWaitForSecondsInstruction(0.6f, true);
            AddHoleInstruction("CharacterSelector/Panel/Cancel", 2, false, "Please click here to leave the page.", MaskToolMain.TextPosition.Left);
            AddWaitForSecondsInstruction(0.6f, true);
        }
        AddHoleInstruction("MainPanel/II_Character/A_Character/FixPart/Options/Button_Change", 2, false, "Well then, let's switch back to your original character.\nDon't forget the character you just unlocked!", MaskToolMain.TextPosition.Up);
        AddWaitForSecondsInstruction(0.8f, true);
        // Returning to the original character reuses the scroll-and-highlight pattern, with
        // previousIndex worked out at the start.
        AddCustomInstruction(ScrollTo, previousIndex);
        AddWaitForSecondsInstruction(0.2f, true);
        AddHoleInstruction("CharacterSelector/Scroll/Grid", previousIndex, 2, false, "Please click here.", MaskToolMain.TextPosition.Up);
        AddWaitForSecondsInstruction(0.2f, true);
        AddHoleInstruction("CharacterSelector/Scroll/Grid", previousIndex, "Select/C1", 2, false, "Please click here.", MaskToolMain.TextPosition.Up);
        AddWaitForSecondsInstruction(0.6f, true);
        AddHoleInstruction("CharacterDetail(Clone)/Unlock/Confirm", 2, false, "Click here to confirm switching to the original character.", MaskToolMain.TextPosition.Left);
        AddWaitForSecondsInstruction(1.0f, true);
        AddConversationInstruction("PuppetA01", "Go on. Enjoy your journey!");
        AddWaitingInstruction();
        // Every step is registered before base.Start() is called.
        base.Start();
    }
    protected override void OnCompleted()
    {
        DirectorRoot.CompleteDirector(PlayerData.Flags.PF_Director_Character, true);
    }
    private int GetSuitableCharIndex()
    {
        short currentId = MainGameRoot.s_playerData.CurrentCharacter.ID;
        // A short modulo an int gives an int, here 0 to 2 for a non-negative ID, so only the first
        // three grid entries can be chosen.
        return currentId % 3;
    }
    /// <summary>
    /// Scrolls the selector to the first entry whose field m_id is 11, then highlights that entry.
    /// </summary>
    private void MoveScroll(VoidDelegate nextStep)
    {
        Transform transScroll = m_uiRoot.Find("CharacterSelector/Scroll");
        if (transScroll != null)
        {
            Transform transGrid = transScroll.Find("Grid");
            GameObject goAgjold = null;
            foreach (Transform trans in transGrid)
            {
                Sprite_SelectorElement element = trans.GetComponent<Sprite_SelectorElement>();
                if (element != null && element.GetField().m_id == 11)
                {
                    // 1332/3 is 444, the same spacing that ScrollTo uses, so an entry at x = 1332
                    // gives offset 888, which matches ScrollTo with index 3.
                    float offset = trans.localPosition.x - 1332.0f/3;
                    transScroll.localPosition = new Vector3(-offset, 0, 0);
                    UIPanel panel = transScroll.GetComponent<UIPanel>();
                    // Moving the panel by -offset while its clipOffset moves by +offset, as
                    // ScrollTo also does, shifts the content but keeps the clip area fixed on
                    // screen.
                    panel.clipOffset = new Vector2(offset, 0);
                    goAgjold = trans.gameObject;
                    // The entry is kept so that CallToClick can find its Select/C1 button.
                    m_transAgjold = trans;
                    break;
                }
            }
            if (goAgjold != null)
            {
                // nextStep is stored because the first highlight completes into CallToClick. Only
                // the second highlight hands control back to the sequence.
                m_nextStep = nextStep;
                ProcessMaskToolByGameObjects(goAgjold, false, 2, 2, "Choose the character first.", MaskToolMain.TextPosition.Up, CallToClick);
            }
        }
    }
    /// <summary>
    /// Set by MoveScroll and read by CallToClick.
    /// </summary>
    private Transform m_transAgjold;
    private VoidDelegate m_nextStep;
    private void CallToClick()
    {
        // Select/C1 is the same child path the main sequence highlights for the chosen character.
        GameObject goBtn = m_transAgjold.Find("Select/C1").gameObject;
        ProcessMaskToolByGameObjects(goBtn, false, 2, 2, "Click here to check the\n detailed information of this character.",
            MaskToolMain.TextPosition.Up, m_nextStep);
    }

    private void ConfirmDialog(VoidDelegate nextStep)
    {
        Transform transOk = m_uiRoot.Find("Dialog(Clone)/Sprite/Confirm");
        if (transOk != null)
        {
            GameObject go = transOk.gameObject;
            ProcessMaskToolByGameObjects(go, false, 2, 2, "Confirm the charge.\nNo worries! We will return the cost to you later.",
                MaskToolMain.TextPosition.Down, nextStep);
        }
        else
        {
            // With no dialog present, the step ends at once and the sequence moves on.
            nextStep.Invoke();
        }
    }

    private void ScrollTo(VoidDelegate nextStep, object param)
    {
        Transform transScroll = m_uiRoot.Find("CharacterSelector/Scroll");
        // The cast unboxes param, which must be an int, as Start passes it.
        int index = (int) param;
        if (transScroll != null)
        {
            UIPanel panel = transScroll.GetComponent<UIPanel>();
            // The offset is (index − 1) × 444, so index 0 gives -444 and index 2 gives 444.
            float offset = (index - 1f)*444f;
            transScroll.localPosition = new Vector3(-offset, 0, 0);
            panel.clipOffset = new Vector2(offset, 0);
            nextStep.Invoke();
        }
    }
}
