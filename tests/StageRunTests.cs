using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// A stage played from its screen: the ally chosen there fights, the energy it costs is spent, and
// a win is kept by the server stand-in with the run's rewards.
public class StageRunTests : MainSceneTest
{
    const string Level = "UI Root/MainPanel/I_Level/";

    // Main, then stage 101's screen through the campaign and its chapter.
    void OpenStage101()
    {
        StartMain();
        Click(Level + "Modes(Clone)/Campaign");
        Click(Level + "Campaign(Clone)/ScrollView/Table/ChapterNode(Clone)");
        Assert.Contains("StageNode(Clone)/Cost: 3", Screen);
        ClickChild(Level + "Chapter(Clone)/ScrollView/Table", 0);
    }

    // Stage 101's screen, with the ally chosen when given; Confirm starts the battle, which the AI
    // plays for the player (the same draws each time) until the Main scene is back.
    void PlayStage101(bool withAlly)
    {
        MainGameRoot.s_rng = new System.Random(1);
        OpenStage101();
        if (withAlly)
        {
            Click(Level + "Stage(Clone)/T1S1");
            Click(Level + "AllySelector(Clone)/Background/Panel/Grid/CharacterNode(Clone)");
        }
        Click(Level + "Stage(Clone)/Confirm");
        Assert.Equal(17, ServerAccount(m_account.PlayerGuid).m_energy);
        Click("Battle/AutoButton");
        Assert.Contains("Battle/Result: Victory", Screen);
    }

    [Fact]
    public void TheChosenAllyFightsOnThePlayersTeam()
    {
        PlayStage101(true);
        Assert.Contains("CasterInfo/Icon_Ally0/Name: Brann", Screen);
        Assert.Matches(new Regex("Brann (casts|cycles) "), Screen);
    }

    // Both own characters of the battle gain the run's experience, enough for level 2, which
    // fills the energy and adds the level-up gain; the player gains the run's gold.
    [Fact]
    public void AWinGivesTheRunsRewardsAndALevelUpFillsTheEnergy()
    {
        PlayStage101(true);
        PlayerData account = ServerAccount(m_account.PlayerGuid);
        Assert.Equal(5000 + DB_Curve.GetGoldPerRun(1), account.m_gold);
        foreach (short id in new short[] { 1, 2 })
        {
            Assert.Equal(2, account.CharacterIDData[id].m_level);
            Assert.Equal(DB_Curve.GetExpPerRun(1) - DB_Curve.GetLevelUpExp(1), account.CharacterIDData[id].m_exp);
        }
        Assert.Equal(DB_Curve.GetMaxEnergy(2) + 2 * DB_Curve.GetLevelUpEnergyGain(2), account.m_energy);
        Assert.Contains("PlayerInfo/Energy/Text: " + account.m_energy + "/" + DB_Curve.GetMaxEnergy(2), Screen);
        Assert.Equal(1, MainGameRoot.s_playerData.CurrentCharacter.RemainPoints);
    }

    [Fact]
    public void AWonStageIsKeptAfterARestart()
    {
        PlayStage101(false);
        EngineHost.Reset();
        Scenes.RegisterAll();
        MainGameRoot.SetPlayerData(null);
        EngineHost.LoadScene("Main");
        Run();
        Assert.Contains(101, MainGameRoot.s_playerData.m_completedStages);
    }

    [Fact]
    public void AStageThatCostsMoreThanIsLeftDoesNotStart()
    {
        m_account.m_energy = 2;
        OpenStage101();
        Click(Level + "Stage(Clone)/Confirm");
        Assert.Contains("You don't have enough energy for this stage.", Screen);
        Assert.DoesNotContain("[scene] Battle", Screen);
        Assert.Equal(2, ServerAccount(m_account.PlayerGuid).m_energy);
    }

    // At login, as Sprite_Init asks for the account, the server stand-in gives back a point of energy
    // per whole interval since the last count, up to the most of the character's level; a level-up's
    // bonus above that stays.
    [Fact]
    public void EnergyComesBackOverTimeAtLogin()
    {
        PlayerData spent = NewAccount(8, "Cara"), recent = NewAccount(9, "Dorn"), bonus = NewAccount(10, "Edda");
        spent.m_energy = recent.m_energy = 2;
        bonus.m_energy = 25;
        spent.m_energyTime = bonus.m_energyTime = DateTime.UtcNow.AddHours(-1);
        foreach (PlayerData account in new[] { spent, recent, bonus }) Save(account);
        IO_Server server = ServerFactory.GetServer();
        Assert.Equal(DB_Curve.GetMaxEnergy(1), server.RequestOldPlayerData(spent.PlayerGuid, true).m_energy);
        Assert.Equal(2, server.RequestOldPlayerData(recent.PlayerGuid, true).m_energy);
        Assert.Equal(25, server.RequestOldPlayerData(bonus.PlayerGuid, true).m_energy);
    }
}
