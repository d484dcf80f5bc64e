using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base of the battle lessons (Tutorial_0 ... Tutorial_5). A lesson queues its steps in its own
/// Start; they run one after another from the first Update, over the battle's mask (MaskTool). A
/// step that waits for a battle event holds the battle at that event (BattleRoot takes no further
/// step and does not end) until the next give-back step. The battle runs its uses at once, so the
/// lesson watches the events in the order they were raised, as the overlays do.
/// </summary>
public abstract class Tutorial_Base : MonoBehaviour
{
	public delegate void CustomAction(VoidDelegate onFinish);

	// Lessons 0 .. BASIC_LESSONS - 1 are the basic trainings a new player plays before the Main
	// scene; the rest are the advanced ones.
	public const int BASIC_LESSONS = 3;

	private struct BattleEvent
	{
		public BattleEventType m_type;
		public BattleObject m_invoker;
	}

	private static Tutorial_Base s_this = null;

	private Queue<Action> m_steps = new Queue<Action>();
	private Queue<BattleEvent> m_events = new Queue<BattleEvent>();
	private MaskTool m_mask;
	private bool m_begun = false;
	private bool m_holding = false;
	private bool m_waiting = false;
	private BattleEventType m_waitType;
	private bool m_waitAnyCaster;
	private Caster m_waitCaster;

	public Tutorial_Base()
	{
	}

	void Awake()
	{
		s_this = this;
		BattleHandler handler = BattleRoot.s_battleHandler;
		if(handler != null)
		{
			foreach(BattleEventType type in Enum.GetValues(typeof(BattleEventType)))
				handler.RegisterSilentEvent(type, this, OnBattleEvent, null, type);
		}
	}

	void OnDestroy()
	{
		if(s_this == this)
			s_this = null;
	}

	/// <summary>
	/// The lesson's own Start has queued its steps by the first Update.
	/// </summary>
	void Update()
	{
		if(!m_begun)
		{
			m_begun = true;
			GameObject mask = GameObject.Find("MaskTool");
			m_mask = (mask != null) ? mask.GetComponent<MaskTool>() : null;
			if(m_mask == null)
			{
				// Out of the Tutorial scene (a recovered lesson battle) the battle plays without its lesson.
				s_this = null;
				enabled = false;
				return;
			}
			Next();
		}
		Poll();
	}

	/// <summary>
	/// Does the lesson hold the battle now (at an awaited event, until its give-back).
	/// </summary>
	public static bool Holds()
	{
		return s_this != null && s_this.m_begun && s_this.Poll();
	}

	private void OnBattleEvent(BattleObject invoker, BattleEventDesc eventDesc, Response response, object data)
	{
		BattleEvent e = new BattleEvent();
		e.m_type = (BattleEventType)data;
		e.m_invoker = invoker;
		m_events.Enqueue(e);
	}

	/// <summary>
	/// While waiting, reads the events raised since: the awaited one holds the battle and the
	/// lesson goes on; the others pass.
	/// </summary>
	private bool Poll()
	{
		while(m_waiting && m_events.Count > 0)
		{
			BattleEvent e = m_events.Dequeue();
			if(e.m_type != m_waitType)
				continue;
			if(!m_waitAnyCaster && (m_waitCaster == null || e.m_invoker == null
			                        || (e.m_invoker != m_waitCaster && e.m_invoker.GetCaster() != m_waitCaster)))
				continue;
			m_waiting = false;
			m_holding = true;
			Debug.Log("Tutorial: the battle holds at " + e.m_type);
			Next();
		}
		return m_holding;
	}

	private void Next()
	{
		if(m_steps.Count == 0)
		{
			m_mask.SetupEmpty();
			Debug.Log("Tutorial: the lesson's steps are over");
			return;
		}
		m_steps.Dequeue()();
	}

	// ---- the steps

	protected void AddWaitForSecondsInstruction(float seconds)
	{
		m_steps.Enqueue(() =>
		{
			m_mask.SetupBlocking();
			StartCoroutine(WaitAndGoOn(seconds));
		});
	}

	private IEnumerator WaitAndGoOn(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		Next();
	}

	protected void AddConversationInstruction(string portrait, string text)
	{
		m_steps.Enqueue(() =>
		{
			m_mask.SetupConversation(portrait, text);
			Next();
		});
	}

	protected void AddWaitingInstruction()
	{
		m_steps.Enqueue(() => m_mask.SetupWaiting(Next));
	}

	/// <summary>
	/// A hole over a card (cardIndex >= 0), a whole zone (-1), a child of the card, or with
	/// BP_UNKNOWN the caster's HUD or a child of it. The player clicks inside it to go on.
	/// </summary>
	protected void AddHoleInstruction(int side, int casterIndex, BattlePlace place, int cardIndex, string childPath, int extended, string text, MaskTool.TextPosition pos)
	{
		m_steps.Enqueue(() => m_mask.SetupHole(Area(extended, new Target(side, casterIndex, place, cardIndex, childPath)), text, pos, false, Next));
	}

	/// <summary>
	/// The same hole, only pointing something out: a tap goes on.
	/// </summary>
	protected void AddHoleWaitingInstruction(int side, int casterIndex, BattlePlace place, int cardIndex, string childPath, int extended, string text, MaskTool.TextPosition pos)
	{
		m_steps.Enqueue(() => m_mask.SetupHole(Area(extended, new Target(side, casterIndex, place, cardIndex, childPath)), text, pos, true, Next));
	}

	/// <summary>
	/// One hole around two of the player's targets.
	/// </summary>
	protected void AddHoleInstruction(Selection a, string childA, Selection b, string childB, int extended, bool waiting, string text, MaskTool.TextPosition pos)
	{
		m_steps.Enqueue(() => m_mask.SetupHole(Area(extended, new Target(0, 0, a.m_place, a.m_cardIndex, childA), new Target(0, 0, b.m_place, b.m_cardIndex, childB)), text, pos, waiting, Next));
	}

	/// <summary>
	/// A hole over an object of the scene, by its path.
	/// </summary>
	protected void AddHoleInstruction(string path, int extended, string text, MaskTool.TextPosition pos)
	{
		m_steps.Enqueue(() => m_mask.SetupHole(Area(extended, new Target(path)), text, pos, false, Next));
	}

	protected void AddHoleWaitingInstruction(string path, int extended, string text, MaskTool.TextPosition pos)
	{
		m_steps.Enqueue(() => m_mask.SetupHole(Area(extended, new Target(path)), text, pos, true, Next));
	}

	/// <summary>
	/// A hole over a fixed rectangle of the screen.
	/// </summary>
	protected void AddHoleInstruction(Vector3 center, int width, int height, string text, MaskTool.TextPosition pos)
	{
		m_steps.Enqueue(() =>
		{
			MaskTool.HoleArea area = new MaskTool.HoleArea();
			area.m_isRect = true;
			area.m_center = center;
			area.m_width = width;
			area.m_height = height;
			m_mask.SetupHole(area, text, pos, false, Next);
		});
	}

	/// <summary>
	/// Waits for the battle to raise that event, from any source; block keeps the mask over the
	/// battle while waiting, else the player plays freely.
	/// </summary>
	protected void AddWaitForEventInstruction(BattleEventType type, bool block)
	{
		m_steps.Enqueue(() => WaitFor(type, true, null, block));
	}

	/// <summary>
	/// The same, for events of that caster (or its cards).
	/// </summary>
	protected void AddWaitForEventInstruction(BattleEventType type, int side, int casterIndex, BattlePlace place, int cardIndex, bool block)
	{
		m_steps.Enqueue(() => WaitFor(type, false, GetCaster(side, casterIndex), block));
	}

	private void WaitFor(BattleEventType type, bool anyCaster, Caster caster, bool block)
	{
		if(block)
			m_mask.SetupBlocking();
		else
			m_mask.SetupEmpty();
		m_waitType = type;
		m_waitAnyCaster = anyCaster;
		m_waitCaster = caster;
		m_waiting = true;
		Debug.Log("Tutorial: waiting for " + type + (anyCaster ? "" : " of " + (caster != null ? caster.m_name : "nobody"))
		          + (block ? "" : "; play on"));
		Poll();
	}

	/// <summary>
	/// Lets the held battle go on.
	/// </summary>
	protected void AddGiveBackInstruction()
	{
		m_steps.Enqueue(() =>
		{
			m_holding = false;
			Next();
		});
	}

	/// <summary>
	/// Runs the action; the lesson goes on when it calls back.
	/// </summary>
	protected void AddCustomInstruction(CustomAction action)
	{
		m_steps.Enqueue(() =>
		{
			m_mask.SetupBlocking();
			action(Next);
		});
	}

	// ---- targets

	private class Target
	{
		public int m_side;
		public int m_casterIndex;
		public BattlePlace m_place;
		public int m_cardIndex;
		public string m_childPath;
		public string m_path;

		public Target(int side, int casterIndex, BattlePlace place, int cardIndex, string childPath)
		{
			m_side = side;
			m_casterIndex = casterIndex;
			m_place = place;
			m_cardIndex = cardIndex;
			m_childPath = childPath;
		}

		public Target(string path)
		{
			m_path = path;
		}
	}

	private static Caster GetCaster(int side, int casterIndex)
	{
		BattleHandler handler = BattleRoot.s_battleHandler;
		if(handler == null || side < 0 || side >= handler.m_battle.m_teams.Count)
			return null;
		List<Caster> casters = handler.m_battle.m_teams[side].m_casters;
		return (casterIndex >= 0 && casterIndex < casters.Count) ? casters[casterIndex] : null;
	}

	/// <summary>
	/// Finds the targets as the battle shows them now. A card without a view (in the pile or the
	/// nether) is named from the battle.
	/// </summary>
	private static MaskTool.HoleArea Area(int extended, params Target[] targets)
	{
		MaskTool.HoleArea area = new MaskTool.HoleArea();
		area.m_extended = extended;
		foreach(Target target in targets)
		{
			string name;
			GameObject go = Find(target, out name);
			if(go != null)
			{
				area.m_targets.Add(go);
				name = MaskTool.GetPath(go.transform) + (name != null ? " (" + name + ")" : "");
			}
			area.m_names.Add(name);
		}
		return area;
	}

	private static GameObject Find(Target target, out string name)
	{
		name = null;
		if(target.m_path != null)
		{
			GameObject found = GameObject.Find(target.m_path);
			if(found == null)
				name = target.m_path + " (not shown)";
			return found;
		}
		Caster caster = GetCaster(target.m_side, target.m_casterIndex);
		GameObject hud = (caster != null) ? BattleRoot.GetCasterInfo(caster) : null;
		if(hud == null)
		{
			name = "no caster " + target.m_side + "/" + target.m_casterIndex;
			return null;
		}
		Transform t = null;
		if(target.m_place == BattlePlace.BP_UNKNOWN)
		{
			t = hud.transform;
		}
		else if(target.m_cardIndex < 0)
		{
			if(target.m_place == BattlePlace.BP_Pile)
				t = hud.transform.Find("Icon_Pile");
			else if(target.m_place == BattlePlace.BP_Nether)
				t = hud.transform.Find("Icon_Nether");
			else
				t = GameObject.Find("Board").transform.Find(hud.name + "/" + (target.m_place == BattlePlace.BP_Hand ? "Hand" : "Ground"));
			name = caster.m_name + "'s " + target.m_place;
		}
		else
		{
			Place place = caster.GetPlace(target.m_place);
			Card card = (place != null && target.m_cardIndex < place.m_cards.Count) ? new List<Card>(place.m_cards)[target.m_cardIndex] : null;
			if(card == null && target.m_place != BattlePlace.BP_Pile && target.m_place != BattlePlace.BP_Nether)
			{
				name = caster.m_name + "'s " + target.m_place + " card " + target.m_cardIndex + " (none)";
				return null;
			}
			name = (card != null) ? card.GetProperty().m_name : null;
			Sprite_Card view = (card != null) ? BattleRoot.GetScript(card) : null;
			t = (view != null) ? view.transform : null;
		}
		if(t == null && (target.m_place == BattlePlace.BP_Pile || target.m_place == BattlePlace.BP_Nether))
		{
			// The cards of the pile and the nether are shown behind their icon.
			name = caster.m_name + "'s " + target.m_place + " card " + target.m_cardIndex + ": " + (name ?? "none");
			t = hud.transform.Find(target.m_place == BattlePlace.BP_Pile ? "Icon_Pile" : "Icon_Nether");
		}
		if(t != null && !string.IsNullOrEmpty(target.m_childPath))
			t = t.Find(target.m_childPath);
		return (t != null) ? t.gameObject : null;
	}

	// ---- the order of the lessons

	private static List<StageData> GetLessons()
	{
		List<StageData> lessons = new List<StageData>();
		if(DB_Level.s_levelData != null)
		{
			foreach(ChapterData chapter in DB_Level.s_levelData.m_tutorial.m_chapterList)
				lessons.AddRange(chapter.m_stageList);
		}
		return lessons;
	}

	/// <summary>
	/// The battle of the first lesson the player has not completed: among the basic ones for a new
	/// player, among the advanced ones after the basic training (from the first again when all
	/// are done). Null when there is no lesson.
	/// </summary>
	public static GameData GetNextLesson(PlayerData player)
	{
		List<StageData> lessons = GetLessons();
		bool basicDone = player != null && player.HasFlag(PlayerData.Flags.PF_Tutorial_Basic_Complete);
		int first = basicDone ? BASIC_LESSONS : 0;
		int end = basicDone ? lessons.Count : Math.Min(BASIC_LESSONS, lessons.Count);
		if(first >= end)
			return null;
		int next = first;
		while(next < end && lessons[next].GetCompleted(player, false))
			next++;
		GameData gameData = new GameData();
		gameData.m_stageID = lessons[next < end ? next : first].m_id;
		gameData.m_seed = 1;
		return gameData;
	}

	/// <summary>
	/// The scene after a lesson's battle: the same lesson after a defeat, the next one of the same
	/// training after a win, else the Main scene. Winning the last basic lesson completes the
	/// basic training.
	/// </summary>
	public static string FinishLesson(int stageID, bool won)
	{
		List<StageData> lessons = GetLessons();
		int index = lessons.FindIndex(s => s.m_id == stageID);
		if(index < 0)
			return "Main";
		if(!won)
			return "Tutorial";
		if(index == BASIC_LESSONS - 1)
		{
			CompleteBasicTraining(MainGameRoot.s_playerData);
			return "Main";
		}
		return (index + 1 < lessons.Count && index + 1 != BASIC_LESSONS) ? "Tutorial" : "Main";
	}

	/// <summary>
	/// Sets the flag and gives the tutorial reward; a new player then gets an account on the
	/// server, whose id is saved on this device.
	/// </summary>
	public static void CompleteBasicTraining(PlayerData player)
	{
		if(player == null)
			return;
		player.SetFlag(PlayerData.Flags.PF_Tutorial_Basic_Complete);
		int gold, stone;
		DB_Curve.GetTutorialReward(out gold, out stone);
		player.m_gold += gold;
		player.m_stone += stone;
		Debug.Log("Basic training complete: reward " + gold + " gold, " + stone + " stones");
		if(player.PlayerGuid != Guid.Empty)
		{
			ServerFactory.GetServer().RequestSetFlag(player.PlayerGuid, PlayerData.Flags.PF_Tutorial_Basic_Complete);
			return;
		}
		PlayerData account = ServerFactory.GetServer().RequestCreatePlayer(player);
		if(account == null)
		{
			Debug.LogError("The server made no account");
			return;
		}
		IDPair idPair = new IDPair();
		idPair.m_playerID = account.PlayerID;
		idPair.m_guid = account.PlayerGuid;
		idPair.m_version = MainGameRoot.s_version;
		IOExtensions.SaveJsonData(MainGameRoot.GetPlayerDataPath(), idPair);
		MainGameRoot.SetPlayerData(account);
	}
}
