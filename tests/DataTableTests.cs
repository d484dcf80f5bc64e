/*
 * Checks the static data tables (curve, level, jewelry, passive, goods, explanation) by loading
 * their bundled data with InitializeDB() or files written into a temporary folder, then reading
 * them through their lookups and formulas. Each test instance gets its own folder, made in the
 * constructor and deleted in Dispose. Tests that replace a table from a file rely on a later
 * reload of the bundled data: Dispose reloads the level table, and the goods test reloads its own
 * table before it ends.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

// The tables are static, so their tests share one class and run one after another.
public class DataTableTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets a fresh folder; the "N" format
    /// gives 32 hex digits with no hyphens, which keeps the name valid as a path segment.
    /// </summary>
    private readonly string m_dir = Path.Combine(Path.GetTempPath(), "tables-" + Guid.NewGuid().ToString("N"));

    public DataTableTests() { Directory.CreateDirectory(m_dir); }

    // The bundled level table is loaded again, as other tests' battles read it.
    public void Dispose() { Directory.Delete(m_dir, true); DB_Level.InitializeDB(); }

    /// <summary>
    /// Returns the full path so a test can pass it straight to an InitializeDB overload. An
    /// existing file of the same name is overwritten.
    /// </summary>
    private string WriteFile(string name, string text)
    {
        string path = Path.Combine(m_dir, name);
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void CurveFormulasUseTheBundledField()
    {
        DB_Curve.InitializeDB();

        // Bundled: base 2, one more every 5 levels.
        Assert.Equal(6, DB_Curve.GetLevelUpEnergyGain(20));
        // Level 0 earns no experience per run.
        Assert.Equal(0, DB_Curve.GetExpPerRun(0));
        // Star 1 thresholds 20 (level 1) and 50 (level 2): exp 35 is half way to level 2.
        Assert.Equal(2, DB_Curve.GetLevelFromExp(1, 35f, 0.4f));
        // The third argument works as a cut-off on the progress toward the next level: 35 is (35 -
        // 20) / (50 - 20) = 0.5 of the way, which passes 0.4 but not 0.6.
        Assert.Equal(1, DB_Curve.GetLevelFromExp(1, 35f, 0.6f));
        // The float overload compares to three decimal places.
        Assert.Equal(1.5f, DB_Curve.GetLevelUpProbability(1, 35f), 3);

        // Equal scores are worth 50; the winner's bonus fades as the score rises, and stays faded
        // far above the standard score.
        DB_Curve.GetRankScore(500, 500, out int lowGain, out int lowLose);
        // Both values are compared as one tuple, so a failure reports gain and loss together.
        DB_Curve.GetRankScore(5000, 5000, out int highGain, out int highLose);
        Assert.Equal((75, 25), (lowGain, lowLose));
        Assert.Equal((50, 50), (highGain, highLose));
    }

    [Fact]
    public void CurveKeepsItsFieldWhenTheFileIsMissingAndRefusesEncryptedData()
    {
        CurveField defaults = new CurveField();
        // A default-built field with a known result (3 at level 20, where the bundled data gives
        // 6) shows whether a later load replaced it.
        DB_Curve.s_field = defaults;

        // A missing file is reported by an empty string, not an exception, and the field object
        // stays the same instance.
        Assert.Equal(string.Empty, DB_Curve.InitializeDB(Path.Combine(m_dir, "missing.json")));
        Assert.Same(defaults, DB_Curve.s_field);
        Assert.Equal(3, DB_Curve.GetLevelUpEnergyGain(20));

        string path = WriteFile("curve.json", "{ \"m_lueg_PerLevel\": 1 }");
        // Passing true asks for encrypted data. The call throws, and the check that follows shows
        // the field was left untouched, not partly replaced.
        Assert.Throws<NotSupportedException>(() => DB_Curve.InitializeDB(path, true));
        Assert.Same(defaults, DB_Curve.s_field);
    }

    [Fact]
    public void LevelBuildsTheStageAndChapterMaps()
    {
        DB_Level.InitializeDB();

        Assert.Same(DB_Level.s_levelData.m_tutorial.m_chapterList[0], DB_Level.s_chapterDataMap[1000]);
        // The stage map holds as many entries as all chapters' stage lists together, so no stage
        // is dropped or merged away when the maps are built.
        Assert.Equal(DB_Level.s_chapterDataMap.Values.Sum(c => c.m_stageList.Count), DB_Level.s_stageDataMap.Count);
        StageData boss = DB_Level.s_stageDataMap[103];
        Assert.Equal(StageData.EnemyType.Boss, boss.m_enemyType);
        Assert.Same(DB_Level.s_chapterDataMap[1], boss.m_chapter);
        // Chapter 900 points back to the PvP data as its campaign rather than to a regular
        // campaign.
        Assert.Same(DB_Level.s_levelData.m_pvpData, DB_Level.s_chapterDataMap[900].m_campaign);
        // The unused IDs must be free in the maps that were just built.
        Assert.False(DB_Level.s_stageDataMap.ContainsKey(DB_Level.GetUnusedStageID()));
        Assert.False(DB_Level.s_chapterDataMap.ContainsKey(DB_Level.GetUnusedChapterID()));
    }

    [Fact]
    public void LevelFallsBackToEmptyDataWhenTheFileIsMissing()
    {
        // A missing file leaves both maps empty; Dispose reloads the bundled data for the tests
        // that follow.
        Assert.Equal(string.Empty, DB_Level.InitializeDB(Path.Combine(m_dir, "missing.json")));

        Assert.Empty(DB_Level.s_stageDataMap);
        Assert.Empty(DB_Level.s_chapterDataMap);
    }

    [Fact]
    public void JewelryLooksUpAndDrawsByWeight()
    {
        DB_Jewelry.InitializeDB();

        JewelryField medal = DB_Jewelry.GetFieldByName("Medal of Fortitude");
        JewelryField ruby = DB_Jewelry.GetFieldByName("Ruby");
        Assert.Equal(PassiveSlot.PS_Medal, medal.m_equipSlot);
        // A seed past the map's count still yields a field, here the ruby.
        Assert.Same(ruby, DB_Jewelry.GetFieldBySeed(DB_Jewelry.JewelryMap.Count + 1));
        // An unknown name gives null rather than an exception.
        Assert.Null(DB_Jewelry.GetFieldByName("Sapphire"));
        // A gem (group 0) feeds anything; the medal shares no element with the ruby.
        Assert.True(medal.CanConsume(ruby));
        Assert.False(ruby.CanConsume(medal));

        // Drawn in proportion to its weight (80 of 100 in the bundled data).
        double share = (double)ruby.m_probability / DB_Jewelry.JewelryMap.Values.Sum(f => f.m_probability);
        // A fixed seed makes the 1000 draws repeatable; with the bundled 80 of 100, the accepted
        // range is 750 to 850.
        Random rng = new Random(7);
        int rubies = 0;
        for (int i = 0; i < 1000; i++)
        {
            // Compared by reference, since the drawer hands back the table's own field objects.
            if (DB_Jewelry.CardDrawer.Draw(rng) == ruby)
                rubies++;
        }
        Assert.InRange(rubies, 1000 * share - 50, 1000 * share + 50);
    }

    [Fact]
    public void PassiveIsBuiltFromItsClassName()
    {
        DB_Passive.InitializeDB();

        CasterPassive passive = DB_Passive.GetPassiveByID(1);
        // The instance's runtime type is the class named in its data.
        Assert.IsType<Fortitude>(passive);
        Assert.Same(DB_Passive.GetFieldByName("Fortitude"), passive.m_field);
        // An ID that is not in the table gives null.
        Assert.Null(DB_Passive.GetPassiveByID(99));
    }

    [Fact]
    public void PassiveIsNullForAnUnknownClassOrNoSlot()
    {
        // Two entries: one names a class that does not exist, the other has the slot "NULL";
        // neither yields a passive.
        string path = WriteFile("passive.json",
            "{ \"1\": { \"m_id\": 1, \"m_slot\": \"PS_Medal\", \"m_className\": \"NoSuchPassive\" }," +
            "  \"2\": { \"m_id\": 2, \"m_slot\": \"NULL\", \"m_className\": \"Fortitude\" } }");
        DB_Passive.InitializeDB(path);

        Assert.Null(DB_Passive.GetPassiveByID(1));
        Assert.Null(DB_Passive.GetPassiveByID(2));
    }

    [Fact]
    public void GoodsListsDiscountsAndAvailabilityWindows()
    {
        DB_Goods.InitializeDB();

        Assert.Same(DB_Goods.GoodsListStone, DB_Goods.GetGoodsList(DB_Goods.GoodsType.Stone));
        Assert.Contains(DB_Goods.GetGoodsField(DB_Goods.GoodsType.Stone, 1), DB_Goods.GoodsListStone);
        Assert.Null(DB_Goods.GetGoodsData(DB_Goods.GoodsType.Honor, 99));

        // 1000 gold for 10 stones, 2 stones off and 100 gold more.
        GoodsData gold = DB_Goods.GetGoodsData(DB_Goods.GoodsType.General, 1);
        // All three results are compared in one tuple: the price in stones, the count and the
        // price in gold.
        Assert.Equal((8, 1100, 0), (gold.m_priceStone, gold.m_count, gold.m_priceGold));

        // Sold in January 2026 only; the event item on weekends only.
        GoodsField energy = DB_Goods.GetGoodsField(DB_Goods.GoodsType.General, 2);
        // The times are given in UTC; one falls inside the selling month and one just after it.
        Assert.True(energy.IsAvailable(new DateTime(2026, 1, 15, 12, 0, 0, DateTimeKind.Utc)));
        Assert.False(energy.IsAvailable(new DateTime(2026, 2, 1, 0, 0, 0, DateTimeKind.Utc)));
        GoodsField activity = DB_Goods.GetGoodsField(DB_Goods.GoodsType.Activity, 1);
        // The first time is a Saturday and the second a Monday.
        Assert.True(activity.IsAvailable(new DateTime(2026, 12, 12, 10, 0, 0, DateTimeKind.Utc)));
        Assert.False(activity.IsAvailable(new DateTime(2026, 12, 14, 10, 0, 0, DateTimeKind.Utc)));

        // An empty fetched file leaves every list empty.
        DB_Goods.InitializeDB(WriteFile("GoodsList.json", ""));
        Assert.Empty(DB_Goods.GetGoodsList(DB_Goods.GoodsType.Stone));
        // Reloads the bundled goods so that later tests see the usual lists.
        DB_Goods.InitializeDB();
    }

    [Fact]
    public void ExplanationBuildsItsTables()
    {
        DB_Explanation.InitializeDB();

        // IDTable maps a tag to an ID that must be a key of ExplanationTable.
        Assert.True(DB_Explanation.ExplanationTable.ContainsKey(DB_Explanation.IDTable["[fire]"]));
        Assert.True(DB_Explanation.ExplanationTable.ContainsKey(10001));
    }
}
