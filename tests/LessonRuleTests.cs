using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Rules the lessons teach, seen on the screen of the Battle and Tutorial scenes.
public class LessonRuleTests : IDisposable
{
    const int ShockLight = 1, EssenceOfNature = 4, FrozenField = 83;

    readonly string m_dir;
    readonly StringWriter m_screen = new StringWriter();

    public LessonRuleTests()
    {
        m_dir = Path.Combine(Path.GetTempPath(), "lesson-rule-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(m_dir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_dir);
        DB_Level.InitializeDB();
        DB_Card.InitializeDB();
        EngineHost.Reset();
        EngineHost.Output = m_screen;
        Scenes.RegisterAll();
    }

    public void Dispose()
    {
        EngineHost.Reset();
        EngineHost.Output = Console.Out;
        MainGameRoot.s_gameData = null;
        MainGameRoot.SetPlayerData(null);
        DB_Level.s_stageDataMap.Remove(9);
        Directory.Delete(m_dir, true);
    }

    // The Battle scene of a stage where the player, short of mana, holds Essences of Nature (worth
    // 120) and the rival has Frozen Field in play.
    void LoadBattleWithRivalTrap()
    {
        StageData stage = BattleTests.Stage(BattleTests.Slot(true, 0, 600, 0, Enumerable.Repeat(EssenceOfNature, 10).ToArray()),
                                            BattleTests.Slot(false, 1, 500, 0, Enumerable.Repeat(ShockLight, 10).ToArray()));
        DB_Level.s_stageDataMap[stage.m_id] = stage;
        MainGameRoot.s_gameData = new GameData { m_stageID = stage.m_id, m_seed = 1 };
        EngineHost.LoadScene("Battle");
        EngineHost.RunUntilIdle(1);
        BattleRoot.s_battleHandler.SummonPermanent(BattleRoot.s_battleHandler.m_battleController.GetCasters()[1], FrozenField, null);
        EngineHost.RunUntilIdle(1);
    }

    // A rival's trap in play zooms as its board face shows it: "Trap", no name, no description.
    [Fact]
    public void ARivalsTrapInPlayZoomsFaceDown()
    {
        LoadBattleWithRivalTrap();
        EngineHost.Click("Board/Icon_Enemy0/Ground/Card0");
        string screen = m_screen.ToString();
        Assert.Contains("[label] Input Manager/Frame/Title: Trap", screen);
        Assert.DoesNotContain("Frame/Title: Frozen Field", screen);
        Assert.DoesNotContain(DB_Card.s_cardMap[FrozenField].m_description, screen);
    }

    // A cycle the trap blocks prints as failed.
    [Fact]
    public void ABlockedCyclePrintsAsFailed()
    {
        LoadBattleWithRivalTrap();
        for (int i = 0; i < 2; i++)
        {
            EngineHost.Click("Board/Icon_Player/Hand/Card0");
            EngineHost.Wait(InputManager.TransitionTime + 0.05f);
        }
        Assert.Contains("[log] Player cycles Essence of Nature (failed)", m_screen.ToString());
    }

    // A lesson locks auto combat for its own battle only: the next stage battle takes it.
    [Fact]
    public void TheNextBattleAfterALessonTakesAutoCombat()
    {
        MainGameRoot.SetPlayerData(new PlayerData());
        MainGameRoot.s_gameData = null;
        EngineHost.LoadScene("Tutorial");
        EngineHost.RunUntilIdle(5);
        MainGameRoot.s_gameData = new GameData { m_stageID = 101, m_seed = 1 };
        EngineHost.LoadScene("Battle");
        EngineHost.RunUntilIdle(1);
        EngineHost.Click("Battle/AutoButton");
        Assert.Contains("[log] Auto combat on", m_screen.ToString());
    }
}
