/*
 * Hosts one caster slot of a stage. SetData records the parent stage, the index and the side,
 * instantiates a portrait from the shared template and fills it by the data's runtime type, then
 * turns the slot effect on. The effect plays only on team-2 slots of boss or chief stages.
 * SetTarget sizes and rotates the slot's arrow toward another slot.
 */
using UnityEngine;

public class Sprite_Slot : MonoBehaviour {
	Sprite_Portrait m_portraitScript;

	public Sprite_Stage m_parent { get; private set; }
	public Sprite_Portrait PortraitScript {
		get { return m_portraitScript; }
		set { m_portraitScript = value; }
	}
	public int m_slot { get; private set; }
	public CasterSlotType m_slotType { get; private set; }

	UIParticle m_playingFX;
	bool m_fxEnable = false;
	/// <summary>
	/// Acts only when the value changes. Enabling plays VsBoss or VsLeader for team-2 slots in Boss
	/// or Chief stages; in other cases it plays nothing but still records true. Disabling destroys
	/// any playing effect. m_parent must be set first, which SetData does.
	/// </summary>
	public bool FXEnable {
		get { return m_fxEnable; }
		set {
			if(m_fxEnable != value) {
				if(value) {
					if(m_playingFX == null) {
						if(m_parent.m_dataNode.m_stageData.m_enemyType == StageData.EnemyType.Boss && (m_slotType & CasterSlotType.CST_TEAM2) != 0)
							m_playingFX = UIParticle.Play("Prefabs/Effect/UI/VsBoss", transform.Find("Portrait"), null);
						else if(m_parent.m_dataNode.m_stageData.m_enemyType == StageData.EnemyType.Chief && (m_slotType & CasterSlotType.CST_TEAM2) != 0)
							m_playingFX = UIParticle.Play("Prefabs/Effect/UI/VsLeader", transform.Find("Portrait"), null);
					}
				} else if(m_playingFX != null) {
					Destroy(m_playingFX.gameObject);
					m_playingFX = null;
				}
				m_fxEnable = value;
			}
		}
	}

	void Initialize() {
	}

	/// <summary>
	/// The type of data picks the portrait setter: CharacterData, FixData or CharacterPackData.
	/// Null gives an empty portrait, and any other type leaves the portrait unfilled.
	/// </summary>
	public void SetData(Sprite_Stage parent, int slot, CasterSlotType slotType, object data, bool assist) {
		Initialize();

		m_parent = parent;
		m_slot = slot;
		m_slotType = slotType;

		gameObject.SetActive(true);

		Sprite_Portrait l_portraitSprite = null;
		GameObject l_portrait = Instantiate(DataNodeBase.s_template_Portrait);
		l_portrait.transform.SetParent(transform, false);
		l_portrait.transform.localPosition = Vector3.zero;
		l_portrait.transform.localScale = Vector3.one;
		l_portraitSprite = l_portrait.GetComponent<Sprite_Portrait>();

		if(data != null) {
			if(data is CharacterData) {
				l_portraitSprite.SetCharacterData((CharacterData)data, MainGameRoot.s_playerData.PlayerID, slot, slotType, this, assist);
			} else if(data is FixData) {
				l_portraitSprite.SetFixData((FixData)data, slot, slotType, this, assist);
			} else if(data is CharacterPackData) {
				l_portraitSprite.SetPvPData((CharacterPackData)data, slot, slotType, this, assist);
			}
		} else {
			l_portraitSprite.SetEmptyData(slot, slotType, this);
		}
		PortraitScript = l_portraitSprite;

		gameObject.SetActive(true);
		// The setter ignores an unchanged value, so calling SetData again while enabled keeps the
		// existing effect.
		FXEnable = true;
	}

	/// <summary>
	/// The vector runs from the arrow to the target's Target child by adding local positions, which
	/// assumes both slots share a parent. The width is its rounded length, so (30, 40) gives 50.
	/// The rotation turns the sprite's -X axis onto the vector, so the arrow art points left.
	/// </summary>
	public void SetTarget(Transform targetSlot) {
		Transform l_arrow = transform.Find("Arrow");
		Transform l_targetTransform = targetSlot.Find("Target");
		Vector3 l_disVec = targetSlot.localPosition + l_targetTransform.localPosition - transform.localPosition - l_arrow.localPosition;

		UISprite l_arrowSprite = l_arrow.GetComponent<UISprite>();
		l_arrowSprite.width = Utils.RoundToInt(l_disVec.magnitude);
		l_arrow.localRotation = Quaternion.FromToRotation(new Vector3(-1f,0,0), l_disVec);
	}

	public void SetArrowVisible(bool visible) {
		Transform l_arrow = transform.Find("Arrow");
		l_arrow.gameObject.SetActive(visible);
	}
}
