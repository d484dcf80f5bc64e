/*
 * Loads the level data tree from JSON, from a file (optionally decrypted by DataPackage) or from a
 * bundled resource. It then calls BuildRelation and indexes every stage and chapter of the four
 * campaign sections by id. These steps must run in that order, because both maps read s_levelData.
 * The GetUnused methods draw random ids that are absent from those maps.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Newtonsoft.Json;

public static class DB_Level
{
    public static LevelData s_levelData { get; private set; }
    public static Dictionary<int, StageData> s_stageDataMap { get; private set; }
    public static Dictionary<int, ChapterData> s_chapterDataMap { get; private set; }

    public static string InitializeDB(string path, bool decode = false)
    {
        UninitializeDB();
        string text = string.Empty;

        // LevelData
        if (File.Exists(path))
        {
            // Open the stream and read it.
            using FileStream fs = new FileStream(path, FileMode.Open);

            using StreamReader sr = new StreamReader(fs);
            text = sr.ReadToEnd();
            if (decode)
            {
                text = DataPackage.DeCryptData(text);
            }
            s_levelData = JsonConvert.DeserializeObject<LevelData>(text);
        }

        // A missing file or a null result falls back to an empty LevelData, so the maps are still
        // built. The returned text is empty when no file was read.
        if (s_levelData == null)
        {
            s_levelData = new LevelData();
        }

        s_levelData.BuildRelation();
        BuildStageDataMap();
        BuildChapterDataMap();

        return text;
    }
    public static void InitializeDB()
    {
        UninitializeDB();

        // Load file from Assets//Resources//Data//LevelData.json
        TextAsset rawData = Resources.Load("Data/LevelData") as TextAsset;
        var content = (rawData != null) ? rawData.text : string.Empty;

        s_levelData = JsonConvert.DeserializeObject<LevelData>(content);

        s_levelData.BuildRelation();
        BuildStageDataMap();
        BuildChapterDataMap();
    }

    public static void UninitializeDB()
    {
        // The maps stay null until the first build, hence these checks.
        if (s_chapterDataMap != null)
        {
            s_chapterDataMap.Clear();
        }

        if (s_stageDataMap != null)
        {
            s_stageDataMap.Clear();
        }

        s_levelData = null;
        // s_rng is dropped too, so the next GetUnused call creates a new generator.
        s_rng = null;
    }

    public static void BuildStageDataMap()
    {
        if (s_levelData != null)
        {
            // Stage ids must be unique across all four sections, not only within a chapter,
            // because Dictionary.Add throws on a repeat.
            s_stageDataMap = new Dictionary<int, StageData>();
            BuildStageDataMap(s_levelData.m_campaignData);
            BuildStageDataMap(s_levelData.m_activityData);
            BuildStageDataMap(s_levelData.m_pvpData);
            BuildStageDataMap(s_levelData.m_tutorial);
        }
    }
    private static void BuildStageDataMap(CampaignData campaignData)
    {
        foreach (var chapter in campaignData.m_chapterList)
        {
            foreach (var stage in chapter.m_stageList)
            {
                s_stageDataMap.Add(stage.m_id, stage);
            }
        }
    }

    public static void BuildChapterDataMap()
    {
        if (s_levelData != null)
        {
            // The same uniqueness rule applies to chapter ids across the four sections.
            s_chapterDataMap = new Dictionary<int, ChapterData>();
            BuildChapterDataMap(s_levelData.m_campaignData);
            BuildChapterDataMap(s_levelData.m_activityData);
            BuildChapterDataMap(s_levelData.m_pvpData);
            BuildChapterDataMap(s_levelData.m_tutorial);
        }
    }
    private static void BuildChapterDataMap(CampaignData campaignData)
    {
        foreach (var chapter in campaignData.m_chapterList)
        {
            s_chapterDataMap.Add(chapter.m_id, chapter);
        }
    }

    /// <summary>
    /// Shared by both GetUnused methods and created on first use.
    /// </summary>
    private static System.Random s_rng = null;
    public static int GetUnusedStageID()
    {
        if (s_rng == null)
        {
            s_rng = new System.Random();
        }

        // Redraws until the id is absent from the stage map, which must already be built. The id
        // is not added to the map.
        int id = s_rng.Next();
        while (s_stageDataMap.ContainsKey(id))
        {
            id = s_rng.Next();
        }

        return id;
    }
    public static int GetUnusedChapterID()
    {
        if (s_rng == null)
        {
            s_rng = new System.Random();
        }

        int id = s_rng.Next();
        while (s_chapterDataMap.ContainsKey(id))
        {
            id = s_rng.Next();
        }

        return id;
    }
}
