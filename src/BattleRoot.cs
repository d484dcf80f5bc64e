using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The root of the Battle and Tutorial scenes. It builds the battle of MainGameRoot.s_gameData's
/// stage and seed, shows each caster's HUD and the cards in hands and on grounds, lets the AI play
/// the rivals (and the player while auto combat is on), records every use as a step for recovery,
/// replays MainGameRoot.s_recoverStep, shows the winner and goes back to the Main scene.
/// </summary>
public class BattleRoot : MonoBehaviour
{
        /// <summary>
        /// The step backup of a battle in progress: replaying its steps from the same seed
        /// rebuilds the battle after a restart. A seed of -1 means no unfinished battle.
        /// </summary>
        public class StepData
        {
                public int m_seed = -1;
                public int m_stageID;
                public GameData m_gameData;
                // One recorded use each (caster index, hand index), in the order they were made.
                public List<int[]> m_steps = new List<int[]>();
        }

        /// <summary>
        /// Deletes the step backup, so no battle is offered for recovery.
        /// </summary>
        public static void ClearBattleSteps()
        {
                string path = MainGameRoot.GetStepBackupPath();
                if(File.Exists(path))
                        File.Delete(path);
        }

        // Seconds between the AI's uses, and before leaving a finished battle.
        public const float AI_STEP_TIME = 0.5f;
        public const float END_WAIT_TIME = 2f;

        public static BattleHandler s_battleHandler = null;
        public static BattleRoot This { get; private set; }

        private static Dictionary<Caster, GameObject> s_casterInfo = new Dictionary<Caster, GameObject>();
        private static Dictionary<Card, Sprite_Card> s_cardScripts = new Dictionary<Card, Sprite_Card>();

        private StepData m_stepData;
        private Caster m_player;
        private bool m_autoCombat = false;
        private bool m_finished = false;
        private float m_nextAITime = 0;
        // Lessons and story scripts hold the battle (no use, no end) until they give it back.
        private int m_holdCount = 0;

        /// <summary>
        /// The HUD object of a caster (life, mana, action, library count, SCT anchors).
        /// </summary>
        public static GameObject GetCasterInfo(Caster caster)
        {
                GameObject go;
                return s_casterInfo.TryGetValue(caster, out go) ? go : null;
        }

        /// <summary>
        /// The view of a card; null when the card is not shown.
        /// </summary>
        public static Sprite_Card GetScript(Card card)
        {
                Sprite_Card script;
                return s_cardScripts.TryGetValue(card, out script) ? script : null;
        }

        /// <summary>
        /// Builds the battle of a stage as the Battle scene does: a team for each side, each caster
        /// with its start values and deck (the player's slot with the current character's deck when
        /// it has one), the ally chosen for the player's team after the stage's own casters, the
        /// arena opponent in the rivals' slots, the seeded RNG, then the first turn.
        /// </summary>
        public static BattleHandler BuildBattle(StageData stage, int seed, PlayerData player, CharacterData allyCharacter = null, CharacterPackData opponent = null)
        {
                BattleHandler handler = new BattleHandler();
                handler.m_battleController.SetSeed(seed);
                handler.m_battleController.m_shuffle = !stage.m_fixedDeal;
                Team ally = handler.m_battle.AddTeam(Team.TeamID.TID_Ally);
                Team enemy = handler.m_battle.AddTeam(Team.TeamID.TID_Enemy);

                CharacterData character = (player != null) ? player.GetCurrentCharacter() : null;
                foreach(StageCasterData data in stage.m_casters)
                {
                        if(data.m_team != 0 && opponent != null)
                                AddCaster(enemy, data, opponent.m_playerName, opponent.m_charData, true, stage.m_fixedDeal);
                        else
                                AddCaster(data.m_team == 0 ? ally : enemy, data, data.m_name, data.m_isPlayer ? character : null, !data.m_isPlayer, stage.m_fixedDeal);
                }
                // The ally starts as the player's slot does, and the AI plays it.
                StageCasterData playerSlot = stage.m_casters.Find(data => data.m_isPlayer);
                if(allyCharacter != null && playerSlot != null)
                        AddCaster(ally, playerSlot, allyCharacter.Nickname, allyCharacter, true, stage.m_fixedDeal);
                handler.m_battleController.StartBattle();
                return handler;
        }

        // A caster of a stage slot; a character with a deck brings its deck and name, unless the
        // stage deals its own decks.
        private static void AddCaster(Team team, StageCasterData data, string name, CharacterData character, bool auto, bool fixedDeal)
        {
                List<int> deck = data.m_deck;
                if(character != null && character.m_deck.Count > 0 && !fixedDeal)
                {
                        deck = character.m_deck;
                        if(!string.IsNullOrEmpty(character.Nickname))
                                name = character.Nickname;
                }
                Caster caster = new Caster(name, data.m_life, data.m_mana, data.m_action);
                caster.m_autoCombat = auto;
                team.AddCaster(caster);
                foreach(int id in deck)
                {
                        Card card = DB_Card.CreateCard(id);
                        if(card != null)
                                caster.AddNewCard(card, caster.m_library);
                }
        }

        /// <summary>
        /// The caster of the player's slot.
        /// </summary>
        public static Caster FindPlayer(BattleHandler handler, StageData stage)
        {
                List<Caster> casters = new List<Caster>();
                foreach(Team team in handler.m_battle.m_teams)
                        casters.AddRange(team.m_casters);
                int[] teamIndex = new int[2];
                foreach(StageCasterData data in stage.m_casters)
                {
                        Team team = handler.m_battle.m_teams[data.m_team == 0 ? 0 : 1];
                        Caster caster = team.m_casters[teamIndex[data.m_team == 0 ? 0 : 1]++];
                        if(data.m_isPlayer)
                                return caster;
                }
                return null;
        }

        /// <summary>
        /// Plays one step: the current caster uses the card at that hand index. The step must be
        /// the current caster's.
        /// </summary>
        public static Response ApplyStep(BattleHandler handler, int[] step)
        {
                BattleController controller = handler.m_battleController;
                if(step == null || step.Length < 2 || controller.m_currentCaster == null
                   || controller.GetCasters().IndexOf(controller.m_currentCaster) != step[0])
                        return Response.R_UNAVAILABLE;
                return controller.UseCard(step[1]);
        }

        void Awake()
        {
                This = this;
                s_casterInfo.Clear();
                s_cardScripts.Clear();
        }

        void OnDestroy()
        {
                if(This == this)
                {
                        This = null;
                        s_battleHandler = null;
                        // The lock holds for the battle it was set for only.
                        MainGameRoot.s_lockAutoCombat = false;
                }
        }

        IEnumerator Start()
        {
                GameData gameData = MainGameRoot.s_gameData;
                // The Tutorial scene plays the first lesson the player has not completed.
                if(gameData == null && SceneManager.GetActiveScene().name == "Tutorial")
                {
                        gameData = MainGameRoot.s_gameData = Tutorial_Base.GetNextLesson(MainGameRoot.s_playerData);
                        MainGameRoot.s_lockAutoCombat = true;
                }
                StageData stage = null;
                m_holdCount = 0;
                if(gameData == null || DB_Level.s_stageDataMap == null || !DB_Level.s_stageDataMap.TryGetValue(gameData.m_stageID, out stage))
                {
                        Debug.LogError("No stage to battle");
                        MainGameRoot.LoadScene("Main");
                        yield break;
                }
                m_autoCombat = false;

                s_battleHandler = BuildBattle(stage, gameData.m_seed, MainGameRoot.s_playerData, gameData.m_ally, gameData.m_opponent);
                m_player = FindPlayer(s_battleHandler, stage);
                BuildViews();
                RegisterObservers();

                m_stepData = new StepData();
                m_stepData.m_seed = gameData.m_seed;
                m_stepData.m_stageID = gameData.m_stageID;
                m_stepData.m_gameData = gameData;

                // Recovery: the recorded steps are played again from the same seed, a frame later,
                // once the overlays have registered for the battle's events in their own Start.
                HoldBattle();
                yield return null;
                GiveBackBattle();
                if(MainGameRoot.s_recoverStep != null)
                {
                        Debug.Log("Recovering " + MainGameRoot.s_recoverStep.Count + " steps");
                        foreach(int[] step in MainGameRoot.s_recoverStep)
                        {
                                if(ApplyStep(s_battleHandler, step) == Response.R_UNAVAILABLE)
                                        break;
                                m_stepData.m_steps.Add(step);
                        }
                        MainGameRoot.s_recoverStep = null;
                }
                SaveSteps();
                RefreshAll();
                if(s_battleHandler.m_battleController.m_currentCaster != null)
                        Debug.Log("Round " + s_battleHandler.m_battleController.m_round + ": " + s_battleHandler.m_battleController.m_currentCaster.m_name + "'s turn");

                // The stage's story dialog or lesson runs on this object.
                Type script = string.IsNullOrEmpty(stage.m_scriptName) ? null : Type.GetType(stage.m_scriptName);
                if(script != null && typeof(MonoBehaviour).IsAssignableFrom(script))
                        gameObject.AddComponent(script);

                Transform auto = transform.root.Find("AutoButton");
                if(auto != null)
                        UIEventListener.Get(auto.gameObject).onClick = OnAutoClicked;

        }

        private void OnAutoClicked(GameObject go)
        {
                if(MainGameRoot.s_lockAutoCombat)
                {
                        Debug.Log("Auto combat is locked in this stage");
                        return;
                }
                m_autoCombat = !m_autoCombat;
                Debug.Log("Auto combat " + (m_autoCombat ? "on" : "off"));
        }

        public void HoldBattle()
        {
                ++m_holdCount;
        }

        public void GiveBackBattle()
        {
                if(m_holdCount > 0)
                        --m_holdCount;
        }

        public bool IsHeld()
        {
                return m_holdCount > 0;
        }

        /// <summary>
        /// Is the current caster played by the AI.
        /// </summary>
        private bool IsAITurn()
        {
                Caster current = s_battleHandler.m_battleController.m_currentCaster;
                if(current == null)
                        return false;
                if(current == m_player)
                        return m_autoCombat && !MainGameRoot.s_lockAutoCombat;
                return current.m_autoCombat;
        }

        /// <summary>
        /// The AI plays its casters' turns, one use every AI_STEP_TIME; the player's turn waits for
        /// input. A finished battle shows its result.
        /// </summary>
        void Update()
        {
                if(s_battleHandler == null || m_finished || IsHeld())
                        return;
                if(Tutorial_Base.Holds())
                {
                        m_nextAITime = Time.time + AI_STEP_TIME;
                        return;
                }
                BattleController controller = s_battleHandler.m_battleController;
                if(controller.m_ended)
                {
                        StartCoroutine(EndBattle());
                        return;
                }
                if(!IsAITurn())
                {
                        m_nextAITime = Time.time + AI_STEP_TIME;
                        return;
                }
                if(Time.time >= m_nextAITime)
                {
                        m_nextAITime = Time.time + AI_STEP_TIME;
                        Caster current = controller.m_currentCaster;
                        int index = current.m_aiWatcher.ChooseCard();
                        DoStep(new int[] { controller.GetCasters().IndexOf(current), Math.Max(index, 0) });
                }
        }

        /// <summary>
        /// The player uses a card of the hand on the player's turn.
        /// </summary>
        public void PlayerUse(Card card)
        {
                BattleController controller = s_battleHandler.m_battleController;
                if(controller.m_ended || controller.m_currentCaster != m_player || IsAITurn() || IsHeld())
                        return;
                int index = new List<Card>(m_player.m_hand.m_cards).IndexOf(card);
                if(index < 0)
                        return;
                DoStep(new int[] { controller.GetCasters().IndexOf(m_player), index });
        }

        private void DoStep(int[] step)
        {
                // Only steps that were played are recorded.
                if(ApplyStep(s_battleHandler, step) != Response.R_UNAVAILABLE)
                {
                        m_stepData.m_steps.Add(step);
                        SaveSteps();
                }
                RefreshAll();
        }

        private void SaveSteps()
        {
                if(!m_finished)
                        IOExtensions.SaveJsonData(MainGameRoot.GetStepBackupPath(), m_stepData);
        }

        private IEnumerator EndBattle()
        {
                m_finished = true;
                ClearBattleSteps();
                BattleController controller = s_battleHandler.m_battleController;
                bool won = controller.m_winner != null && m_player != null && controller.m_winner == m_player.m_team;
                SetLabel(transform.root, "Result", won ? "Victory" : "Defeat");
                if(won && MainGameRoot.s_playerData != null && !MainGameRoot.s_playerData.m_completedStages.Contains(m_stepData.m_stageID))
                        MainGameRoot.s_playerData.m_completedStages.Add(m_stepData.m_stageID);
                if(won && MainGameRoot.s_playerData != null && MainGameRoot.s_playerGuid != Guid.Empty)
                        KeepWin(MainGameRoot.s_playerData, m_stepData.m_gameData);
                yield return new WaitForSeconds(END_WAIT_TIME);
                MainGameRoot.s_gameData = null;
                MainGameRoot.LoadScene(GetComponent<Tutorial_Base>() != null ? Tutorial_Base.FinishLesson(m_stepData.m_stageID, won) : "Main");
        }

        /// <summary>
        /// Sends the win to the server, which keeps it with the run's rewards for the player's own
        /// characters in the battle; the local copy follows the server's account.
        /// </summary>
        private static void KeepWin(PlayerData player, GameData gameData)
        {
                List<short> characters = new List<short>();
                if(player.CurrentCharacter != null)
                        characters.Add(player.m_currentCharacterID);
                if(gameData.m_ally != null && !gameData.m_allyFriend)
                        characters.Add(gameData.m_ally.ID);
                PlayerData account = ServerFactory.GetServer().RequestStageWin(player.PlayerGuid, gameData.m_stageID, characters);
                if(account == null)
                {
                        Debug.Log("The server did not keep the win: " + ServerFactory.GetServer().m_lastRequestMessage);
                        return;
                }
                Debug.Log("Reward: " + (account.m_gold - player.m_gold) + " gold");
                foreach(short id in characters)
                        Debug.Log(player.CharacterDataList.Find(c => c.ID == id).Nickname + ": Lv" + account.CharacterIDData[id].m_level + ", " + account.CharacterIDData[id].m_exp + " exp");
                player.m_completedStages = account.m_completedStages;
                player.m_gold = account.m_gold;
                player.m_energy = account.m_energy;
                player.m_characterIDData = account.m_characterIDData;
        }

        // ---- views

        private void BuildViews()
        {
                Transform infoRoot = GameObject.Find("CasterInfo").transform;
                Transform board = GameObject.Find("Board").transform;
                GameObject hudPrefab = Resources.Load("Prefabs/Battle/CasterInfo") as GameObject;
                int allies = 0, enemies = 0;
                foreach(Caster caster in s_battleHandler.m_battleController.GetCasters())
                {
                        string name = (caster == m_player) ? "Icon_Player"
                                : (caster.m_team.m_teamID == Team.TeamID.TID_Ally) ? "Icon_Ally" + (allies++) : "Icon_Enemy" + (enemies++);
                        GameObject hud = Instantiate(hudPrefab, infoRoot);
                        hud.name = name;
                        s_casterInfo[caster] = hud;
                        SetLabel(hud.transform, "Name", caster.m_name);
                        Caster owner = caster;
                        UIEventListener.Get(hud.transform.Find("Icon_Pile").gameObject).onClick =
                                go => InputManager.ShowCards(owner.m_name + "'s graveyard", new List<Card>(owner.m_pile.m_cards));
                        UIEventListener.Get(hud.transform.Find("Icon_Nether").gameObject).onClick =
                                go => InputManager.ShowCards(owner.m_name + "'s nether", new List<Card>(owner.m_nether.m_cards));

                        GameObject area = new GameObject(name);
                        area.transform.SetParent(board, false);
                        new GameObject("Hand").transform.SetParent(area.transform, false);
                        new GameObject("Ground").transform.SetParent(area.transform, false);
                }
        }

        private void RegisterObservers()
        {
                s_battleHandler.m_onInvalidateUI = OnInvalidate;
                s_battleHandler.m_battleController.m_onShowCards = (caster, cards) => InputManager.ShowCards(caster.m_name + " reveals", cards);
                s_battleHandler.RegisterSilentEvent(BattleEventType.BE_AfterChangePlace, this, OnCardMoved);
                s_battleHandler.RegisterSilentEvent(BattleEventType.BE_PostPlay, this, OnCardUsed);
                s_battleHandler.RegisterSilentEvent(BattleEventType.BE_PostDead, this, OnCasterDead);
                s_battleHandler.RegisterSilentEvent(BattleEventType.BE_PostBeginTurn, this, OnTurnBegun);
                s_battleHandler.RegisterSilentEvent(BattleEventType.BE_Card_PostAttack, this, OnCardAttacked);
        }

        private void OnInvalidate(BattleObject battleObject)
        {
                Caster caster = battleObject as Caster;
                Card card = battleObject as Card;
                if(caster != null)
                        RefreshCaster(caster);
                else if(card != null && GetScript(card) != null)
                        GetScript(card).Refresh();
        }

        private void OnCardMoved(BattleObject invoker, BattleEventDesc eventDesc, Response response, object data)
        {
                BattleEventDesc_PlaceChange desc = (BattleEventDesc_PlaceChange)eventDesc;
                Card card = invoker as Card;
                if(card == null)
                        return;
                Place place = card.GetPlace();
                RefreshPlace(desc.m_origPlace);
                if(place != null && place != desc.m_origPlace)
                        RefreshPlace(place);
                RefreshCaster(desc.m_origPlace.GetCaster());
                if(place != null)
                        RefreshCaster(place.GetCaster());
        }

        private void OnCardUsed(BattleObject invoker, BattleEventDesc eventDesc, Response response, object data)
        {
                BattleEventDesc_CardUsing desc = (BattleEventDesc_CardUsing)eventDesc;
                Caster caster = invoker as Caster;
                Debug.Log(caster.m_name + (desc.m_isCast ? " casts " : " cycles ") + desc.m_usedCard.GetProperty().m_name
                          + (Macro.IsResponseOK(desc.m_response) ? "" : " (failed)"));
        }

        private void OnCardAttacked(BattleObject invoker, BattleEventDesc eventDesc, Response response, object data)
        {
                Card card = (Card)invoker;
                if(card.GetProperty().m_type != CardType.CT_Sorcery)
                        Debug.Log(card.GetCaster().m_name + "'s " + card.GetProperty().m_name + " attacks");
        }

        private void OnCasterDead(BattleObject invoker, BattleEventDesc eventDesc, Response response, object data)
        {
                Debug.Log(((Caster)invoker).m_name + " is defeated");
        }

        private void OnTurnBegun(BattleObject invoker, BattleEventDesc eventDesc, Response response, object data)
        {
                Debug.Log("Round " + s_battleHandler.m_battleController.m_round + ": " + ((Caster)invoker).m_name + "'s turn");
        }

        private void RefreshAll()
        {
                foreach(Caster caster in s_battleHandler.m_battleController.GetCasters())
                {
                        RefreshCaster(caster);
                        RefreshPlace(caster.m_hand);
                        RefreshPlace(caster.m_ground);
                }
        }

        private void RefreshCaster(Caster caster)
        {
                GameObject hud = GetCasterInfo(caster);
                if(hud == null)
                        return;
                SetLabel(hud.transform, "Life/Text", Utils.RoundToInt(caster.m_life).ToString());
                SetLabel(hud.transform, "Mana/Text", Utils.RoundToInt(caster.m_mana).ToString());
                SetLabel(hud.transform, "Action/Text", Utils.RoundToInt(caster.m_action).ToString());
                SetLabel(hud.transform, "Count", caster.m_library.m_cards.Count.ToString());
                SetLabel(hud.transform, "Icon_Pile/Count", caster.m_pile.m_cards.Count.ToString());
                SetLabel(hud.transform, "Icon_Nether/Count", caster.m_nether.m_cards.Count.ToString());
                SetLabel(hud.transform, "Status", caster.m_dead ? "Dead"
                        : caster.CheckHasStatus(CasterStatus.CS_FREEZE) ? "Frozen " + caster.GetCasterStatusRemainTurns(CasterStatus.CS_FREEZE) : "");
        }

        /// <summary>
        /// Shows the cards of a hand or ground, named Card0, Card1... in order; the rivals' hands stay
        /// hidden, and cards elsewhere have no view.
        /// </summary>
        private void RefreshPlace(Place place)
        {
                // Only hands and grounds have an area; the other places have no views.
                if(place.m_placeID != BattlePlace.BP_Hand && place.m_placeID != BattlePlace.BP_Ground)
                        return;
                Caster caster = place.GetCaster();
                GameObject hud = GetCasterInfo(caster);
                if(hud == null)
                        return;
                bool shown = place.m_placeID == BattlePlace.BP_Ground || (place.m_placeID == BattlePlace.BP_Hand && caster == m_player);
                Transform area = GameObject.Find("Board").transform.Find(hud.name + "/" + (place.m_placeID == BattlePlace.BP_Hand ? "Hand" : "Ground"));

                if(area == null)
                        return;
                GameObject cardPrefab = Resources.Load("Prefabs/Battle/Card") as GameObject;
                int index = 0;
                foreach(Card card in place.m_cards)
                {
                        if(!shown)
                                break;
                        Sprite_Card script = GetScript(card);
                        if(script == null)
                        {
                                GameObject go = Instantiate(cardPrefab, area);
                                script = go.GetComponent<Sprite_Card>();
                                s_cardScripts[card] = script;
                        }
                        else if(script.transform.parent != area)
                        {
                                script.transform.SetParent(area, false);
                        }
                        script.gameObject.name = "Card" + (index++);
                        script.SetCard(card);
                }
                // views still under this area whose card is no longer here
                for(int i = area.childCount - 1; i >= 0; --i)
                {
                        Sprite_Card script = area.GetChild(i).GetComponent<Sprite_Card>();
                        if(script != null && (!shown || script.m_card.GetPlace() != place))
                        {
                                s_cardScripts.Remove(script.m_card);
                                script.transform.SetParent(null, false);
                                Destroy(script.gameObject);
                        }
                }
        }

        private static void SetLabel(Transform parent, string path, string text)
        {
                Transform t = parent.Find(path);
                UILabel label = (t != null) ? t.GetComponent<UILabel>() : null;
                if(label != null)
                        label.text = text;
        }
}
