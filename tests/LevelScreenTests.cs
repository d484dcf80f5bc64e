using System;
using UnityEngine;
using Xunit;

// The level page (MainPanel/I_Level): campaign → chapter → stage screen, and the arena.
public class LevelScreenTests : MainSceneTest
{
    /// <summary>
    /// Ends in a slash so that child paths can be appended directly.
    /// </summary>
    const string Level = "UI Root/MainPanel/I_Level/";

    void OpenArena()
    {
        StartMain();
        Click(Level + "Modes(Clone)/PvP");
    }

    // Registers the player's first character as the arena defender through the selector.
    void RegisterDefender()
    {
        // The portrait frame opens the ally selector; clicking the first character node registers
        // that character, which the arena test reads back as defender 1.
        Click(Level + "Rank(Clone)/PortraitFrame/Button");
        Click(Level + "AllySelector(Clone)/Background/Panel/Grid/CharacterNode(Clone)");
    }

    // Another account with a registered defender, on the server.
    static PlayerData SaveRival(uint id, string name, int score)
    {
        // The rival gets a score and defender 1 before Save, so the server can rank it and the
        // revenge fight can use it.
        PlayerData rival = NewAccount(id, name);
        rival.m_pvpData.m_score = score;
        rival.SetDefender(1);
        Save(rival);
        return rival;
    }

    [Fact]
    public void StageScreenShowsEachSlotWithItsArrowAndTheBossEffectAndConfirmStartsTheBattle()
    {
        StartMain();
        Click(Level + "Modes(Clone)/Campaign");
        Click(Level + "Campaign(Clone)/ScrollView/Table/ChapterNode(Clone)");
        // Opens the chapter table's row at index 2; the confirm at the end shows that this row is
        // stage 103.
        ClickChild(Level + "Chapter(Clone)/ScrollView/Table", 2);

        Assert.Contains("Stage(Clone)/T1S0/Portrait(Clone)/Label/Name: Ayla", Screen);
        Assert.Contains("Stage(Clone)/T1S1/Portrait(Clone)/Label/Name: Choose an ally", Screen);
        Assert.Contains("Stage(Clone)/T2S0/Portrait(Clone)/Label/Name: Golem Lord", Screen);
        // The boss effect plays on the enemy slot only.
        Assert.Contains("Effect Prefabs/Effect/UI/VsBoss under Portrait", Screen);
        Assert.NotNull(Find(Level + "Stage(Clone)/T2S0/Portrait/VsBoss(Clone)"));
        Assert.Null(Find(Level + "Stage(Clone)/T1S0/Portrait/VsBoss(Clone)"));
        // The player aims at the boss and the boss at the player; the empty ally place has no arrow.
        Assert.True(Find(Level + "Stage(Clone)/T1S0/Arrow").GetComponent<UISprite>().width > 500);
        Assert.True(Find(Level + "Stage(Clone)/T2S0/Arrow").gameObject.activeSelf);
        // An ally place that is still empty shows no arrow.
        Assert.False(Find(Level + "Stage(Clone)/T1S1/Arrow").gameObject.activeSelf);

        Click(Level + "Stage(Clone)/Confirm");
        Assert.Equal(103, MainGameRoot.s_gameData.m_stageID);
        // Confirming both records the stage in the game data and loads the battle scene.
        Assert.Contains("[scene] Battle", Screen);
    }

    [Fact]
    public void ArenaShowsTheRecordAndRegistersADefender()
    {
        // The record is set before the page opens, so the statistics show these numbers.
        m_account.m_pvpData.m_win = 4;
        m_account.m_pvpData.m_lose = 1;
        SaveRival(8, "Rival", 1200);
        OpenArena();
        Assert.Contains("Rank(Clone)/Statistics/Title: Not registered", Screen);
        Assert.Contains("Rank(Clone)/Statistics/Total/Win/Text: 4", Screen);

        RegisterDefender();

        Assert.Equal(1, ServerAccount(m_account.PlayerGuid).m_pvpData.FightCharTID);
        Assert.Contains("Rank(Clone)/PortraitFrame/Name: Ayla", Screen);
        // Ranked second of two, behind the rival's higher score.
        Assert.Contains("Rank(Clone)/Statistics/Ranking/Text: 2 (100.00%)", Screen);
        // Once a defender is registered, the record button's collider is enabled and takes clicks.
        Assert.True(Find(Level + "Rank(Clone)/PortraitFrame/Record").GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void ArenaEquipsAndUnequipsAMedal()
    {
        OpenArena();
        // The list holds only jewelry for the medal slot, which is why the ruby is absent.
        Click(Level + "Rank(Clone)/Equip/BG");
        // Only the medal is listed, not the ruby.
        Assert.Equal(1, Find(Level + "Rank(Clone)/List/Scroll/Grid").childCount);

        Click(Level + "Rank(Clone)/List/Scroll/Grid/Passive(Clone)");
        Assert.Equal(MedalKey, ServerAccount(m_account.PlayerGuid).m_pvpData.EquippedJewelry);
        Assert.NotNull(Find(Level + "Rank(Clone)/Equip/SlotObject(Clone)"));
        Assert.False(Find(Level + "Rank(Clone)/List").gameObject.activeSelf);

        // Opening the equip list again and clicking the same entry takes the medal off; the server
        // then stores 0.
        Click(Level + "Rank(Clone)/Equip/SlotObject(Clone)");
        Click(Level + "Rank(Clone)/List/Scroll/Grid/Passive(Clone)");
        Assert.Equal(0, ServerAccount(m_account.PlayerGuid).m_pvpData.EquippedJewelry);
        Assert.Null(Find(Level + "Rank(Clone)/Equip/SlotObject(Clone)"));
    }

    [Fact]
    public void ArenaShowsTheDefenceRecordAndTakesRevenge()
    {
        PlayerData rival = SaveRival(8, "Rival", 1100);
        m_account.SetDefender(1);
        // A lost defence against the rival gives the record list one row, shown with the Lose
        // icon.
        m_account.m_pvpData.DefenseList.AddLast(new PvPData.DefenseData { m_win = PvPData.DefenseData.DefenseType.LOSE, m_attackerID = rival.PlayerID });
        OpenArena();

        Click(Level + "Rank(Clone)/PortraitFrame/Record");
        Assert.Contains("Record/Scroll/Grid/FriendNode(Clone)/Name: Rival", Screen);
        Assert.Contains("Record/Scroll/Grid/FriendNode(Clone)/OtherIcon: Lose", Screen);

        // The revenge button closes the rank page and opens the stage screen with the rival as the
        // enemy.
        Click(Level + "Rank(Clone)/Record/Scroll/Grid/FriendNode(Clone)/ButtonLeft");
        Assert.Null(Find(Level + "Rank(Clone)"));
        Assert.Contains("Stage(Clone)/T2S0/Portrait(Clone)/Label/Name: Rival Lv.1", Screen);

        // The rival of the revenge is the one fought, and the arena costs no energy.
        Click(Level + "Stage(Clone)/Confirm");
        Assert.Contains("CasterInfo/Icon_Enemy0/Name: Rival", Screen);
        // The player's energy on the server is unchanged after the arena battle starts.
        Assert.Equal(m_account.m_energy, ServerAccount(m_account.PlayerGuid).m_energy);
    }

    [Fact]
    public void ArenaShowsTheTopTenAndAsksAgainOnlyAfterTheCooldown()
    {
        // Eleven rivals score from 1000 to 1100 in steps of 10, so Rival10 leads, and one of the
        // eleven must fall outside the top ten.
        for (uint i = 0; i < 11; i++) SaveRival(100 + i, "Rival" + i, 1000 + 10 * (int)i);
        OpenArena();

        Click(Level + "Rank(Clone)/RankingButton");
        Transform grid = Find(Level + "Rank(Clone)/Ranking/Scroll/Grid");
        Assert.Equal(10, grid.childCount);
        Assert.Contains("FriendNode(Clone)/Name: Rival10", Screen);
        Assert.Contains("FriendNode(Clone)/AdditionalText: Rank 10", Screen);

        // Within the cooldown the list comes from the cache, so a new leader is not seen.
        SaveRival(200, "Newcomer", 5000);
        Click(Level + "Rank(Clone)/Ranking");
        Click(Level + "Rank(Clone)/RankingButton");
        Assert.DoesNotContain("Newcomer", Screen);

        // Moving the last request time one second past the cooldown forces the next click to ask
        // the server again.
        Sprite_Rank.s_lastRequestRanking = DateTime.UtcNow - Settings.RANKING_COOLDOWN - TimeSpan.FromSeconds(1);
        Click(Level + "Rank(Clone)/RankingButton");
        Assert.Contains("FriendNode(Clone)/Name: Newcomer", Screen);
    }

    [Fact]
    public void ArenaFightStartsOnlyInsideTheSeasonWindow()
    {
        // The season settings are static, so they are saved here and restored in finally, even if
        // an assertion fails.
        DayOfWeek day = Settings.SEASON_REFRESH_DAY;
        TimeSpan buffer = Settings.SEASON_BUFFER_TIME, warning = Settings.SEASON_WARNING_TIME;
        try
        {
            OpenArena();
            Click(Level + "Rank(Clone)/BeginBattle");
            // Without a registered defender, the button only shows a tooltip.
            Assert.Contains("Tooltips(Clone)/Label: [ff0000]Choose your defender to register", Screen);
            RegisterDefender();

            // Just after the refresh the results are counted.
            Settings.SEASON_REFRESH_DAY = DateTime.UtcNow.DayOfWeek;
            Settings.SEASON_BUFFER_TIME = TimeSpan.FromDays(1);
            Click(Level + "Rank(Clone)/BeginBattle");
            Assert.Contains("Arena is counting for result.", Screen);
            Click("MessageDialog(Clone)/OK");

            // Just before the next refresh the arena is closed.
            Settings.SEASON_REFRESH_DAY = DateTime.UtcNow.AddDays(1).DayOfWeek;
            Click(Level + "Rank(Clone)/BeginBattle");
            Assert.Contains("Arena's opening time has passed.", Screen);
            Click("MessageDialog(Clone)/OK");

            // Near the closing the fight starts after a warning.
            Settings.SEASON_BUFFER_TIME = TimeSpan.Zero;
            Settings.SEASON_WARNING_TIME = TimeSpan.FromDays(1);
            Click(Level + "Rank(Clone)/BeginBattle");
            Assert.Contains("It's only less than an hour away from arena's closing.", Screen);
            Assert.Null(Find(Level + "Stage(Clone)"));
            Click("MessageDialog(Clone)/OK");

            Assert.Contains("Stage(Clone)/T2S0/Portrait(Clone)/Label/Name: Arena Rival", Screen);
            Click(Level + "Stage(Clone)/Confirm");
            Assert.Equal(90001, MainGameRoot.s_gameData.m_stageID);
        }
        finally
        {
            Settings.SEASON_REFRESH_DAY = day;
            Settings.SEASON_BUFFER_TIME = buffer;
            Settings.SEASON_WARNING_TIME = warning;
        }
    }

    [Fact]
    public void ArenaStoreShowsTheHonorLeftAndTheHonorGoods()
    {
        // Set before opening, so the store shows this amount.
        m_account.m_pvpData.m_honor = 250;
        OpenArena();
        Click(Level + "Rank(Clone)/ArenaStore");
        // The store takes the rank page's place; leaving it builds the rank page again.
        Assert.Null(Find(Level + "Rank(Clone)"));
        Assert.Contains("Store(Clone)/HonorLeft/Text: 250", Screen);
        Assert.Contains("Store(Clone)/ScrollView/Grid/Goods(Clone)/Name: Medal of Fortitude x1", Screen);
        Assert.Contains("Store(Clone)/ScrollView/Grid/Goods(Clone)/Price: [honor]100", Screen);

        Click(Level + "Store(Clone)/LeaveButton");
        Assert.NotNull(Find(Level + "Rank(Clone)"));
    }
}
