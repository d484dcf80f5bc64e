using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

// Battles, scenes and data tables live in game-wide statics, so test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BattleTests : SceneTest
{
    const int ShockLight = 1, UnknownSorcery = 3, Goblin = 51;

    internal static StageCasterData Slot(bool player, int team, float life, float mana, params int[] deck)
    {
        return new StageCasterData { m_isPlayer = player, m_team = team, m_name = player ? "Player" : "Rival" + team, m_life = life, m_mana = mana, m_action = 300, m_deck = deck.ToList() };
    }

    internal static StageData Stage(params StageCasterData[] casters)
    {
        StageData stage = new StageData { m_id = 9 };
        stage.m_casters.AddRange(casters);
        return stage;
    }

    static int[] Repeat(int id, int count) { return Enumerable.Repeat(id, count).ToArray(); }

    static Response Never(BattleObject invoker, BattleEventDesc desc, object data) { return Response.R_FAILED; }

    // A stage battle in the Battle scene, played by the AI on both sides, runs to its end, shows
    // the winner, clears the step backup and goes back to Main; the same seed plays the same battle.
    [Fact]
    public void StageBattleRunsToItsEndAndRepeatsWithTheSameSeed()
    {
        string first = RunSceneBattle(101, 5);
        Assert.Contains("casts", first);
        Assert.Contains("cycles", first);
        Assert.Matches("Battle/Result: (Victory|Defeat)", first);
        Assert.Contains("[scene] Main", first);
        Assert.False(File.Exists(MainGameRoot.GetStepBackupPath()));
        // Up to Main: there the screen guides go on from where the first run left them.
        string second = RunSceneBattle(101, 5);
        Assert.Equal(first.Substring(0, first.IndexOf("[scene] Main")), second.Substring(0, second.IndexOf("[scene] Main")));
    }

    string RunSceneBattle(int stageID, int seed)
    {
        StringWriter screen = new StringWriter();
        EngineHost.Reset();
        EngineHost.Output = screen;
        Scenes.RegisterAll();
        MainGameRoot.s_lockAutoCombat = false;
        MainGameRoot.SetPlayerData(null);
        MainGameRoot.s_gameData = new GameData { m_stageID = stageID, m_seed = seed };
        EngineHost.LoadScene("Battle");
        EngineHost.RunUntilIdle(5);
        EngineHost.Click("Battle/AutoButton");
        EngineHost.RunUntilIdle(600);
        EngineHost.Output = Console.Out;
        Assert.Empty(EngineHost.Exceptions);
        return screen.ToString();
    }

    // With enough mana a use casts (pays mana and action, attacks); without, it cycles (pays
    // action, returns the card's value in mana, no attack). Both go to the pile.
    [Fact]
    public void UseCastsWithEnoughManaAndCyclesWithout()
    {
        BattleHandler handler = BattleRoot.BuildBattle(Stage(Slot(true, 0, 600, 100, Repeat(ShockLight, 10)), Slot(false, 1, 500, 0, Repeat(ShockLight, 10))), 1, null);
        BattleController controller = handler.m_battleController;
        Caster player = controller.m_currentCaster, rival = controller.GetTarget(player);

        Assert.True(Macro.IsResponseOK(controller.UseCard(0)));
        Assert.Equal(0, player.m_mana);
        Assert.Equal(200, player.m_action);
        Assert.Equal(380, rival.m_life);

        Assert.True(Macro.IsResponseOK(controller.UseCard(0)));
        Assert.Equal(100, player.m_mana);
        Assert.Equal(100, player.m_action);
        Assert.Equal(380, rival.m_life);
        Assert.Equal(2, player.m_pile.m_cards.Count);
        Assert.Equal(5, player.m_hand.m_cards.Count);
    }

    // A cast stopped by a pre-cast listener has been paid, does nothing, and the permanent goes to
    // the pile instead of the ground.
    [Fact]
    public void VetoedCastGoesToThePile()
    {
        BattleHandler handler = BattleRoot.BuildBattle(Stage(Slot(true, 0, 600, 300, Repeat(Goblin, 10)), Slot(false, 1, 500, 0, Repeat(ShockLight, 10))), 1, null);
        Caster player = handler.m_battleController.m_currentCaster;
        handler.RegisterEvent(BattleEventType.BE_PreCast, player, Never);

        Assert.Equal(Response.R_FAILED, handler.m_battleController.UseCard(0));
        Assert.Equal(150, player.m_mana);
        Assert.Empty(player.m_ground.m_cards);
        Card goblin = player.m_pile.m_cards.First.Value;
        Assert.False(goblin.GetActivated());

        handler.UnregisterEvent(BattleEventType.BE_PreCast, player);
        handler.UnregisterEvent(BattleEventType.BE_PreCast, player);
        Assert.True(Macro.IsResponseOK(handler.m_battleController.UseCard(0)));
        Assert.True(player.m_ground.m_cards.First.Value.GetActivated());
    }

    // Damage goes Pre (a listener halves it) -> damage-taken modifiers (a limited +20) -> change ->
    // On/Post with the amount really applied; observers see the same amount.
    [Fact]
    public void LifePipelineAppliesTheRewrittenAmount()
    {
        BattleHandler handler = BattleRoot.BuildBattle(Stage(Slot(true, 0, 600, 300, Repeat(ShockLight, 10)), Slot(false, 1, 500, 0, Repeat(ShockLight, 10))), 1, null);
        Caster player = handler.m_battleController.m_currentCaster, rival = handler.m_battleController.GetTarget(player);
        handler.RegisterEvent(BattleEventType.BE_PreLifeChange, rival, (invoker, desc, data) =>
        {
            ((BattleEventDesc_LifeChange)desc).m_currAmount *= 0.5f;
            return Response.R_OK;
        });
        new Modifier_AddLimit(ModifierType.MT_Caster_DamageTaken, null, 20).SetTarget(rival);
        List<float> seen = new List<float>();
        handler.RegisterSilentEvent(BattleEventType.BE_PostLifeChange, this, (invoker, desc, response, data) => seen.Add(((BattleEventDesc_LifeChange)desc).m_currAmount));

        handler.m_battleController.UseCard(0);
        Assert.Equal(460, rival.m_life);
        Assert.Equal(new List<float> { -40 }, seen);

        // a smaller hit is reduced to nothing, never turned into a heal
        player.m_hand.m_cards.First.Value.ModTargetsLife(new List<BattleObject> { rival }, -30, NumericType.NT_Damage);
        Assert.Equal(460, rival.m_life);
    }

    class CountingEffect : Effect
    {
        public int m_on, m_off;
        public CountingEffect(BattleObject source) : base(source) { }
        protected override void EffectOnImpl(BattleObject target) { m_on++; }
        protected override void EffectOffImpl(BattleObject target) { m_off++; }
    }

    // An effect with a turn limit counts its source caster's turns and disposes itself after them;
    // a disposed effect can take a target again.
    [Fact]
    public void EffectEndsAfterItsTurnLimit()
    {
        BattleHandler handler = BattleRoot.BuildBattle(Stage(Slot(true, 0, 600, 300, Repeat(ShockLight, 20)), Slot(false, 1, 500, 0, Repeat(ShockLight, 20))), 1, null);
        BattleController controller = handler.m_battleController;
        Caster player = controller.m_currentCaster, rival = controller.GetTarget(player);
        CountingEffect effect = new CountingEffect(player.m_hand.m_cards.First.Value);
        effect.SetTarget(rival);
        effect.SetTurnLimit(2);

        controller.NextTurn();          // rival's turn
        controller.NextTurn();          // player's turn: 1 of 2
        Assert.Same(effect, rival.GetAttachment<CountingEffect>());
        controller.NextTurn();
        controller.NextTurn();          // player's turn: 2 of 2
        Assert.Null(rival.GetAttachment<CountingEffect>());
        Assert.Equal(1, effect.m_off);

        effect.SetTarget(player);
        Assert.Equal(2, effect.m_on);
        Assert.Same(effect, player.GetAttachment<CountingEffect>());
    }

    // A card's modifier stops applying while the card is sealed, without the card leaving the
    // ground or being deactivated, and applies again when the seal goes.
    [Fact]
    public void ModifierIsInactiveWhileItsOwnerIsSealed()
    {
        BattleHandler handler = BattleRoot.BuildBattle(Stage(Slot(true, 0, 600, 300, Goblin, Goblin, Goblin, Goblin, ShockLight, ShockLight, ShockLight, ShockLight), Slot(false, 1, 500, 0, Repeat(ShockLight, 10))), 1, null);
        Caster player = handler.m_battleController.m_currentCaster;
        Card goblin = player.m_hand.m_cards.First(c => c is Creature);
        goblin.Use();
        Card shock = player.m_hand.m_cards.First(c => !(c is Creature));
        new Modifier_Add(ModifierType.MT_Card_CalcAttack, goblin, 100).SetTarget(player.m_team);
        Assert.Equal(220, shock.CalcAttack());

        Modifier_Flag seal = new Modifier_Flag(ModifierType.MT_Card_IsAvailable, null, false);
        seal.SetTarget(goblin);
        Assert.False(goblin.IsAvailable());
        Assert.True(goblin.GetActivated());
        Assert.Equal(120, shock.CalcAttack());

        seal.Dispose();
        Assert.Equal(220, shock.CalcAttack());
    }

    // When a caster's target dies, the caster and its cards aim at the next living enemy, and the
    // battle goes on while a caster of each team lives.
    [Fact]
    public void TargetMovesToTheNextEnemyWhenItDies()
    {
        BattleHandler handler = BattleRoot.BuildBattle(Stage(Slot(true, 0, 600, 300, Repeat(ShockLight, 10)), Slot(false, 1, 500, 0, Repeat(ShockLight, 10)), Slot(false, 1, 400, 0, Repeat(ShockLight, 10))), 1, null);
        BattleController controller = handler.m_battleController;
        Caster player = controller.m_currentCaster;
        Caster first = controller.GetTarget(player);
        Caster second = handler.m_battle.m_teams[1].m_casters.First(c => c != first);

        first.LoseLifeBy(null, 1000);
        Assert.True(first.m_dead);
        Assert.Same(second, controller.GetTarget(player));
        Assert.Same(second, player.m_hand.m_cards.First.Value.GetTarget(TargetType.TT_Attack));
        Assert.False(controller.m_ended);

        controller.UseCard(0);
        Assert.Equal(280, second.m_life);
    }

    // A caster that must draw from an empty library loses, and the battle ends with the other team
    // as winner.
    [Fact]
    public void EmptyLibraryLoses()
    {
        BattleHandler handler = BattleRoot.BuildBattle(Stage(Slot(true, 0, 600, 300, Repeat(ShockLight, 10)), Slot(false, 1, 500, 0, Repeat(UnknownSorcery, 5))), 1, null);
        BattleController controller = handler.m_battleController;
        Caster player = controller.m_currentCaster, rival = controller.GetTarget(player);
        controller.NextTurn();
        Assert.Same(rival, controller.m_currentCaster);

        controller.UseCard(0);
        Assert.True(rival.m_dead);
        Assert.True(controller.m_ended);
        Assert.Same(player.m_team, controller.m_winner);
    }

    // The player's clicks are recorded as steps; at the next start the Init scene offers the
    // unfinished battle, and the Battle scene replays its steps from the same seed to the same state.
    [Fact]
    public void InitResumesAnUnfinishedBattleByReplayingItsSteps()
    {
        MainGameRoot.s_gameData = new GameData { m_stageID = 101, m_seed = 11 };
        EngineHost.LoadScene("Battle");
        EngineHost.RunUntilIdle(5);
        foreach (string card in new[] { "Card0", "Card0", "Card3", "Card3" })
        {
            EngineHost.Click("Board/Icon_Player/Hand/" + card);
            EngineHost.Wait(InputManager.TransitionTime + 0.05f);
        }
        string before = State(BattleRoot.s_battleHandler);
        BattleRoot.StepData saved = IOExtensions.LoadJsonData<BattleRoot.StepData>(MainGameRoot.GetStepBackupPath());
        Assert.Equal(2, saved.m_steps.Count);
        Assert.Equal(11, saved.m_seed);

        // a saved account, so that start-up goes on to the recovery question
        Guid guid = Guid.NewGuid();
        IOExtensions.SaveJsonData(MainGameRoot.GetPlayerDataPath(), new IDPair { m_playerID = 7, m_version = MainGameRoot.s_version, m_guid = guid });
        IOExtensions.SaveJsonData(VirtualServer.GetAccountPath(guid), new PlayerData { m_playerID = 7, m_guid = guid, m_currentCharacterID = 1, m_characterIDData = { [1] = new CharacterIDData { ID = 1 } } });
        EngineHost.Reset();
        EngineHost.Output = m_screen;
        Scenes.RegisterAll();
        MainGameRoot.s_gameData = null;
        EngineHost.LoadScene("Init");
        EngineHost.RunUntilIdle(60);
        Assert.True(EngineHost.Click("UI Root/LoginScreen/Begin"));
        EngineHost.RunUntilIdle(60);
        Assert.True(EngineHost.Click("MessageDialog(Clone)/Yes"));
        EngineHost.RunUntilIdle(1);

        Assert.Contains("Recovering 2 steps", m_screen.ToString());
        Assert.Equal(before, State(BattleRoot.s_battleHandler));
        Assert.Null(MainGameRoot.s_recoverStep);
        Assert.Empty(EngineHost.Exceptions);
    }

    static string State(BattleHandler handler)
    {
        return string.Join(";", handler.m_battleController.GetCasters().Select(c =>
            c.m_life + "," + c.m_mana + "," + c.m_action + "," + c.m_library.m_cards.Count + "," + c.m_pile.m_cards.Count
            + "," + string.Join("|", c.m_hand.m_cards.Select(card => card.GetProperty().m_id))));
    }
}
