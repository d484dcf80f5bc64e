/*
 * Runs a scripted jewelry tutorial: Start queues dialogue, highlight and wait steps, and three
 * custom steps drive a staged draw, a combine and an upgrade. SelectCardBag picks item id lists
 * from the character's strongest element, saves the player's real jewelry collection and swaps in
 * only the drawn pieces, so the grid entries clicked later hold those items. SendUpgradeItems adds
 * the upgrade materials, while CombineJewelry and UpgradeJewelry hook the panel's combine callback
 * and keep the step continuation in m_nextStep. AfterUpgrade puts the saved collection back, adds
 * the single reward item m_gain, sends the matching gift request to the server and then advances.
 */
using System.Collections.Generic;
using UnityEngine;

public class Director_DrawJewelry : Director_Base
{
	/// <summary>
	/// Five item ids shown as the free parcel; SelectCardBag sets them and passes them to both the
	/// collection and the drawer.
	/// </summary>
	private List<int> m_drawn;
	/// <summary>
	/// Upgrade material ids, one of them listed twice in every case; filled in SelectCardBag, so
	/// that step must run before SendUpgradeItems reads them.
	/// </summary>
	private List<int> m_upgrading;
	/// <summary>
	/// The one item id the player keeps after the tutorial; AfterUpgrade adds it locally and sends
	/// it to the server.
	/// </summary>
	private int m_gain;
	/// <summary>
	/// Continuation of the current custom step, kept here because the combine callbacks take no
	/// arguments; CombineJewelry and UpgradeJewelry each overwrite it before their callback can
	/// fire.
	/// </summary>
	private VoidDelegate m_nextStep;
	/// <summary>
	/// Copy of the player's real collection, taken before the tutorial items replace it and
	/// restored in AfterUpgrade.
	/// </summary>
	private JewelryData m_original = new JewelryData();

	protected override void Start()
	{
		AddWaitForSecondsInstruction(1f);

		AddConversationInstruction("Wizard", "Do you know how to strengthen your equipment quickly?");
		AddWaitingInstruction();

		AddHoleInstruction("MainOptions/Option04", 2, false, "Please click here.", MaskToolMain.TextPosition.Left);
		AddWaitForSecondsInstruction(1f);

		AddHoleInstruction("MainPanel/IV_DrawCard/CardDrawer(Clone)/Tab/Jewelry", 2, false, "Please click here.", MaskToolMain.TextPosition.Down);
		AddWaitForSecondsInstruction(0.6f);

		AddConversationInstruction("Wizard", "When I was travelling, I found many pieces of jewelry, but I don’t really know what they’re worth, so I’ll sell them to you cheap. In each parcel there are five pieces of jewelry. I don’t know which are good and which are bad.");
		AddWaitingInstruction();

		AddConversationInstruction("Wizard", "However, as a token of our friendship, I’ll give you a parcel for free!");
		AddWaitingInstruction();

		// The free parcel step decides every id list that later steps use.
		AddCustomInstruction(SelectCardBag);

		AddConversationInstruction("Wizard", "Wow, not bad!I’ve been taught how to use the magical energy in precious stones to make your ring stronger, let me teach you.");
		AddWaitingInstruction();

		AddHoleInstruction("MainOptions/Option02", 2, false, "Please click here.", MaskToolMain.TextPosition.Left);
		AddWaitForSecondsInstruction(0.8f);

		AddHoleInstruction("MainPanel/II_Character/Options/Jewelry", 2, false, "Please click here.", MaskToolMain.TextPosition.Right);
		AddWaitForSecondsInstruction(0.8f);

		AddHoleInstruction("MainPanel/II_Character/B_Jewelry/FixPart/Options/Combine", 2, false, "To combine equipment, click on the combine page.", MaskToolMain.TextPosition.UpLeft);
		AddWaitForSecondsInstruction(1f);
		// These five highlights step through grid entries 0 to 4, which at this point are the five
		// drawn pieces, since the collection holds nothing else.
		AddHoleInstruction("MainPanel/II_Character/B_Jewelry/Browser/Scroll/Grid", 0, 2, false, "This is the ring you just drew, please click on it to start the strengthening combination process.", MaskToolMain.TextPosition.UpRight);
		AddWaitForSecondsInstruction(0.6f);
		AddHoleInstruction("MainPanel/II_Character/B_Jewelry/Browser/Scroll/Grid", 1, 2, false, "Click precious stones to be used as materials. Other decorations can be used as materials too, but precious stones are still the best way to strengthen your equipment!", MaskToolMain.TextPosition.UpRight);
		AddWaitForSecondsInstruction(0.6f);
		AddHoleInstruction("MainPanel/II_Character/B_Jewelry/Browser/Scroll/Grid", 2, 2, false, "Please click here.", MaskToolMain.TextPosition.UpRight);
		AddWaitForSecondsInstruction(0.6f);
		AddHoleInstruction("MainPanel/II_Character/B_Jewelry/Browser/Scroll/Grid", 3, 2, false, "Please click here.", MaskToolMain.TextPosition.UpRight);
		AddWaitForSecondsInstruction(0.6f);
		AddHoleInstruction("MainPanel/II_Character/B_Jewelry/Browser/Scroll/Grid", 4, 2, false, "Please click here.", MaskToolMain.TextPosition.UpRight);
		AddWaitForSecondsInstruction(0.6f);
		AddHoleInstruction("MainPanel/II_Character/B_Jewelry/Combine/Prob", string.Empty, "/Number", 2, true, "A notice will pop up here about approximately what level you will increase to. But the actual level increase depends on your luck.", MaskToolMain.TextPosition.UpRight);
		AddWaitForSecondsInstruction(0.6f);
		
		// Combining finishes through AfterCombine, which resumes the sequence.
		AddCustomInstruction(CombineJewelry);
		AddConversationInstruction("Wizard", "A great success!Your luck is pretty good, leveling it up to maximum level!.");
		AddWaitingInstruction();

		AddConversationInstruction("Wizard", "Since it is at max level, why don’t we check upgrades. I’m such a nice person, I’ll give you a set of upgrading tools for free!");
		AddWaitingInstruction();

		// Adds the four upgrade materials before the highlights below point at grid entries 1 to
		// 4.
		AddCustomInstruction(SendUpgradeItems);
		AddWaitForSecondsInstruction(0.6f);
		AddHoleInstruction("MainPanel/II_Character/B_Jewelry/Browser/Scroll/Grid", 1, 2, false, "Click on upgrade materials.", MaskToolMain.TextPosition.UpRight);
		AddWaitForSecondsInstruction(0.6f);
		AddHoleInstruction("MainPanel/II_Character/B_Jewelry/Browser/Scroll/Grid", 2, 2, false, "Click on upgrade materials.", MaskToolMain.TextPosition.UpRight);
		AddWaitForSecondsInstruction(0.6f);
		AddHoleInstruction("MainPanel/II_Character/B_Jewelry/Browser/Scroll/Grid", 3, 2, false, "Click on upgrade materials.", MaskToolMain.TextPosition.UpRight);
		AddWaitForSecondsInstruction(0.6f);
		AddHoleInstruction("MainPanel/II_Character/B_Jewelry/Browser/Scroll/Grid", 4, 2, false, "Click on upgrade materials.", MaskToolMain.TextPosition.UpRight);
		AddWaitForSecondsInstruction(0.6f);
		
		// Its callback AfterUpgrade restores the real collection, so the tutorial pieces and
		// materials are gone from here on.
		AddCustomInstruction(UpgradeJewelry);
		AddConversationInstruction("Wizard", "Congratulations, you’ve received a two star ring!");
		AddWaitingInstruction();

		AddHoleInstruction("MainOptions/Option04", 2, false, "Please click here.", MaskToolMain.TextPosition.Left);
		AddWaitForSecondsInstruction(0.8f);

		AddConversationInstruction("Wizard", "In addition to learning more spells, wearing stronger equipment  is an important factor in battle.");
		AddWaitingInstruction();

		AddConversationInstruction("Wizard", "Many special event dungeons will drop precious stones. Of course, it’s faster to just buy them from me. If you need any more precious stones, remember to find me.");
		AddWaitingInstruction();

		// Called only after every step has been queued.
		base.Start();
	}

	protected override void OnCompleted()
	{
		DirectorRoot.CompleteDirector(PlayerData.Flags.PF_Director_DrawJewelry, true);
	}

	/// <summary>
	/// Looks for the card bag of type BT_P5 under the drawer and, if found, prepares the free
	/// parcel and highlights its button; nextStep is handed to the drawer's EnableFreeJewelry
	/// rather than called here.
	/// </summary>
	private void SelectCardBag(VoidDelegate nextStep)
	{
		Transform drawer = m_uiRoot.Find("MainPanel/IV_DrawCard/CardDrawer(Clone)");
		Transform draw = drawer.Find("Draw");
		if(draw != null)
		{
			GameObject bagObject = null;
			foreach(Transform child in draw)
			{
				Sprite_CardBag bag = child.GetComponent<Sprite_CardBag>();
				if(bag != null && bag.m_jewelryBagField != null && bag.m_jewelryBagField.m_bagType == BagType.BT_P5)
				{
					bagObject = bag.transform.Find("Button").gameObject;
					break;
				}
			}

			if(bagObject != null)
			{
				PlayerData playerData = MainGameRoot.s_playerData;
				CharacterAttribute attr = playerData.CurrentCharacter.ConvertTalentToAttribute(null);
				short maxPower = attr.m_naturePower;
				CardElement maxElement = CardElement.CE_Nature;
				// Strict comparisons mean a tie keeps the earlier element in the order Nature,
				// Fire, Earth, Water, Dark; for example nature 3, fire 5, earth 5 selects Fire,
				// because earth 5 is not greater than 5.
				if(attr.m_firePower > maxPower)
				{
					maxPower = attr.m_firePower;
					maxElement = CardElement.CE_Fire;
				}
				if(attr.m_earthPower > maxPower)
				{
					maxPower = attr.m_earthPower;
					maxElement = CardElement.CE_Earth;
				}
				if(attr.m_waterPower > maxPower)
				{
					maxPower = attr.m_waterPower;
					maxElement = CardElement.CE_Water;
				}
				if(attr.m_darkPower > maxPower)
				{
					maxPower = attr.m_darkPower;
					maxElement = CardElement.CE_Dark;
				}

				// Each element has its own drawn list, upgrade list and reward id; the numbers are
				// item ids passed to the collection as they are.
				switch(maxElement)
				{
				case CardElement.CE_Nature:
					m_drawn = new List<int> {65537, 1703937, 1048577, 1114113, 1179649};
					m_upgrading = new List<int> {1048577, 1048577, 1114113, 2031617};
					m_gain = 131073;
					break;
				case CardElement.CE_Fire:
					m_drawn = new List<int> {262145, 1310721, 1245185, 1376257, 1900545};
					m_upgrading = new List<int> {1245185, 1245185, 1310721, 2031617};
					m_gain = 327681;
					break;
				case CardElement.CE_Earth:
					m_drawn = new List<int> {458753, 1572865, 1114113, 1441793, 1507329};
					m_upgrading = new List<int> {1441793, 1441793, 1507329, 2031617};
					m_gain = 524289;
					break;
				case CardElement.CE_Water:
					m_drawn = new List<int> {655361, 1638401, 1703937, 1769473, 1310721};
					m_upgrading = new List<int> {1638401, 1638401, 1703937, 2031617};
					m_gain = 720897;
					break;
				case CardElement.CE_Dark:
					m_drawn = new List<int> {851969, 1900545, 1966081, 1835009, 1507329};
					m_upgrading = new List<int> {1835009, 1835009, 1900545, 2031617};
					m_gain = 917505;
					break;
				}

				// Order matters: the real collection is copied out before it is overwritten with a
				// fresh JewelryData holding only the drawn ids.
				m_original.CloneFrom(playerData.JewelryCollection);
				JewelryData newData = new JewelryData();
				newData.AddJewelryList(m_drawn);
				playerData.JewelryCollection.CloneFrom(newData);

				drawer.GetComponent<Sprite_Drawer>().EnableFreeJewelry(m_drawn, nextStep);
				// The mask's own callback only clears the mask; the sequence advances through the
				// callback given to EnableFreeJewelry.
				ProcessMaskToolByGameObjects(bagObject, false, 2, 2, "Click here to open the free jewelry parcel.", MaskToolMain.TextPosition.Up, ClearMaskTool);
			}
		}
	}

	/// <summary>
	/// Arms the panel's combine with AfterCombine as its callback and highlights the combine
	/// button; if the panel or its Combine/Combine child is missing, nothing is armed.
	/// </summary>
	private void CombineJewelry(VoidDelegate nextStep)
	{
		Transform bag = m_uiRoot.Find("MainPanel/II_Character/B_Jewelry");
		Transform combine = bag != null ? bag.Find("Combine/Combine") : null;
		if(bag != null && combine != null)
		{
			Sprite_JewelryOpt opt = bag.GetComponent<Sprite_JewelryOpt>();
			opt.EnableCheatCombine(AfterCombine);
			// Stored because AfterCombine, which calls it, takes no parameters.
			m_nextStep = nextStep;
			ProcessMaskToolByGameObjects(combine.gameObject, false, 2, 2, "Click combine!", MaskToolMain.TextPosition.Up, ClearMaskTool);
		}
	}

	private void AfterCombine()
	{
		m_nextStep.Invoke();
	}

	/// <summary>
	/// Unlike the combine steps, this one advances right away by calling nextStep itself once the
	/// materials are added.
	/// </summary>
	private void SendUpgradeItems(VoidDelegate nextStep)
	{
		Transform bag = m_uiRoot.Find("MainPanel/II_Character/B_Jewelry");
		Transform combine = bag != null ? bag.Find("Combine/Combine") : null;
		if(bag != null && combine != null)
		{
			MainGameRoot.s_playerData.JewelryCollection.AddJewelryList(m_upgrading);
			Sprite_JewelryOpt opt = bag.GetComponent<Sprite_JewelryOpt>();
			// Called after the collection changes and before the next step's highlights.
			opt.InvalidateItems();
			nextStep();
		}
	}

	/// <summary>
	/// Same arming as CombineJewelry, with AfterUpgrade as the callback.
	/// </summary>
	private void UpgradeJewelry(VoidDelegate nextStep)
	{
		Transform bag = m_uiRoot.Find("MainPanel/II_Character/B_Jewelry");
		Transform combine = bag != null ? bag.Find("Combine/Combine") : null;
		if(bag != null && combine != null)
		{
			Sprite_JewelryOpt opt = bag.GetComponent<Sprite_JewelryOpt>();
			opt.EnableCheatCombine(AfterUpgrade);
			m_nextStep = nextStep;
			ProcessMaskToolByGameObjects(combine.gameObject, false, 2, 2, "and click on the upgrade button!", MaskToolMain.TextPosition.Up, ClearMaskTool);
		}
	}

	private void AfterUpgrade()
	{
		PlayerData playerData = MainGameRoot.s_playerData;
		// Restoring first discards every tutorial piece; adding m_gain afterwards leaves the real
		// collection plus exactly one new item.
		playerData.JewelryCollection.CloneFrom(m_original);
		playerData.JewelryCollection.AddJewelry(m_gain);
		// The server request carries only m_gain.
		ServerFactory.GetServer().RequestGiftJewelry(playerData.PlayerGuid, m_gain);
		// Advances last, after the collection and the request are done.
		m_nextStep.Invoke();
	}
}
