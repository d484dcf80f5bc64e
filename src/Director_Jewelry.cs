/*
 * Builds a ring tutorial whose steps depend on the character's state when Start runs. If the ring
 * attribute is zero and talent points remain, it walks through filling prerequisite talents and
 * unlocking the ring talent; otherwise it only opens the character page when that page is not
 * active. Both paths then lead to the jewelry tab, the first ring slot and equipping the first
 * grid entry.
 */
using UnityEngine;

public class Director_Jewelry : Director_Base
{
	protected override void Start()
	{
		AddWaitForSecondsInstruction(1f);

		AddConversationInstruction("Soldier01", "Hey, rookie. Great meeting you again.\nI saw the Commander gave you a magic ring! It seems that he values you much. But do you know how to wear this ring?");
		AddWaitingInstruction();

		AddConversationInstruction("Soldier01", "You don't know, huh?\nThat's fine. Big bro will show you. Do remember good buddies should take care of each others!");
		AddWaitingInstruction();

		CharacterAttribute attr = MainGameRoot.s_playerData.CurrentCharacter.ConvertTalentToAttribute(null);
		// Checked once while steps are queued; later changes to the character do not alter them.
		if(attr.m_ring == 0 && MainGameRoot.s_playerData.CurrentCharacter.RemainPoints > 0)
		{
			TalentData talent = MainGameRoot.s_playerData.CurrentCharacter.Talent;
			AddHoleInstruction("MainOptions/Option02", 2, false, "First, you must enter the talent page to unlock the talent related to the ring.", MaskToolMain.TextPosition.Left);
			AddWaitForSecondsInstruction(0.6f);

			AddHoleInstruction("MainPanel/II_Character/A_Character/FixPart/Options/Button_Talent", 2, false, "Please click here.", MaskToolMain.TextPosition.Up);
			AddWaitForSecondsInstruction(0.6f);

			// Points missing up to 20 are queued as single clicks: first on entry 2 until the
			// first talent reaches level 10, the rest on entry 3.
			int totalPoints = talent.GetTotalPoints();
			if(totalPoints < 20)
			{
				short power0 = talent.GetLevel(1);
				short power1 = talent.GetLevel(2);
				// Example: 12 points spent and the first talent at 7 gives min(8, 3) = 3 clicks
				// there and 20 - 12 - 3 = 5 on the second, reaching 20 in total.
				int upgradePower0 = Utils.Min(20 - totalPoints, 10 - power0);
				int upgradePower1 = 20 - totalPoints - upgradePower0;

				for(int i = 0; i < upgradePower0; i++)
				{
					AddHoleInstruction("MainPanel/II_Character/A_Character/FloatPart/b_Talent/Panel", 2, 2, false, "Let's finish the prerequisite first.", MaskToolMain.TextPosition.Left);
				}

				for(int i = 0; i < upgradePower1; i++)
				{
					AddHoleInstruction("MainPanel/II_Character/A_Character/FloatPart/b_Talent/Panel", 3, 2, false, "Let's finish the prerequisite first.", MaskToolMain.TextPosition.Left);
				}
			}

			// Entry 8 is queued whether or not any prerequisite clicks were added.
			AddHoleInstruction("MainPanel/II_Character/A_Character/FloatPart/b_Talent/Panel", 8, 2, false, "This is the talent to unlock the slot of the ring.\nClick here.", MaskToolMain.TextPosition.Up);
			AddHoleInstruction("MainPanel/II_Character/A_Character/FloatPart/b_Talent/Confirm/OK", 2, false, "Click to confirm.", MaskToolMain.TextPosition.Up);
		}
		else if(!m_uiRoot.Find("MainPanel/II_Character").gameObject.activeInHierarchy)
		{
			// Reached when the talent path is skipped; opens the character page only if it is not
			// already showing.
			AddHoleInstruction("MainOptions/Option02", 2, false, "Please click here.", MaskToolMain.TextPosition.Left);
			AddWaitForSecondsInstruction(0.6f);
		}

		AddHoleInstruction("MainPanel/II_Character/Options/Jewelry", 2, false, "This function was locked, right? Now it's unlocked.\nClick to enter and check the details.", MaskToolMain.TextPosition.Right);
		AddWaitForSecondsInstruction(0.6f);

		AddHoleInstruction("MainPanel/II_Character/B_Jewelry/Equip/Slots/Slot0", 2, false, "One of the ring's slots is now unlocked.\nClick here to filter your items.", MaskToolMain.TextPosition.DownRight);
		AddWaitForSecondsInstruction(0.6f);

		AddHoleInstruction("MainPanel/II_Character/B_Jewelry/Browser/Scroll/Grid", 0, 2, false, "Click to equip.", MaskToolMain.TextPosition.Right);
		AddWaitForSecondsInstruction(0.6f);

		AddHoleInstruction("MainPanel/II_Character/B_Jewelry/FixPart", 2, true, "If you would like to know more about\n the effect of equipped jewelry, \nclick the text here to check the details.", MaskToolMain.TextPosition.Left);
		AddWaitForSecondsInstruction(0.6f);

		AddConversationInstruction("Soldier01", "Alright then. That's all.\nUrgh, I'm kind of having a bellyache. Gotta run! Bye!");
		AddWaitingInstruction();

		base.Start();
	}

	protected override void OnCompleted()
	{
		DirectorRoot.CompleteDirector(PlayerData.Flags.PF_Director_Jewelry, true);
	}
}
