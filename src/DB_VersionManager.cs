using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Newtonsoft.Json;
using Hilbert;

/// <summary>
/// Brings the data tables to the server's version and loads them. The bundled tables
/// (Resources/Data) have the bundled version; newer ones are fetched from the server into the
/// save folder (MainGameRoot.GetDataFolder) and loaded from there, as plain text.
/// </summary>
public static class DB_VersionManager
{
        [Flags]
        public enum VersionCondition
        {
                Succeed = 1 << 0,
                CanUpdate = 1 << 1,
                MustUpdate = 1 << 2,
                BandleNull = 1 << 3,
                DataNull = 1 << 4,
                ServerRest = 1 << 5,
                ILLEGAL = 1 << 6,
                LackUpdPic = 1 << 7,
                ErrorUpdPic = 1 << 8,
                LackUpdData = 1 << 9,
                ErrorUpdData = 1 << 10
        }

        /// <summary>
        /// The versions of a set of tables: Resources/Data/Version, and Version.json in the save
        /// folder once newer tables were fetched.
        /// </summary>
        public class VersionData
        {
                public int m_dataVersion;
                public int m_picVersion;
        }

        public static int s_currentDataVersion;
        public static int s_currentPicVersion;

        static Dictionary<BundleType, int> s_bundleVersions;

        const VersionCondition c_failures = VersionCondition.MustUpdate | VersionCondition.BandleNull | VersionCondition.DataNull
                | VersionCondition.ServerRest | VersionCondition.ILLEGAL | VersionCondition.LackUpdPic | VersionCondition.ErrorUpdPic
                | VersionCondition.LackUpdData | VersionCondition.ErrorUpdData;

        // Each table: its file name, its file loader and its bundled loader.
        static void LoadTable(string name, Func<string, bool, string> fromFile, Action fromResources)
        {
                string path = Path.Combine(MainGameRoot.GetDataFolder(), name + ".json");
                if(File.Exists(path))
                        fromFile(path, false);
                else
                        fromResources();
        }

        static readonly string[] s_tableNames = { "CurveData", "GoodsList", "JewelryData", "LevelData", "PassiveData", "ActivityData" };

        static string GetVersionPath()
        {
                return Path.Combine(MainGameRoot.GetDataFolder(), "Version.json");
        }

        /// <summary>
        /// Reads the versions of the local tables: the fetched ones if any, else the bundled ones.
        /// </summary>
        public static void CheckDataVersion()
        {
                VersionData version = IOExtensions.LoadJsonData<VersionData>(GetVersionPath());
                if(version == null)
                {
                        TextAsset rawData = Resources.Load("Data/Version") as TextAsset;
                        version = rawData != null ? JsonConvert.DeserializeObject<VersionData>(rawData.text) : null;
                }
                s_currentDataVersion = version != null ? version.m_dataVersion : 0;
                s_currentPicVersion = version != null ? version.m_picVersion : 0;
        }

        /// <summary>
        /// Acts on the server's answer: refuses when the server rests, the client is not
        /// accepted or too old; fetches newer tables; then loads every table. Succeed is set when
        /// nothing failed.
        /// </summary>
        public static VersionCondition InitializeDB(ReturnCheckVersion ret)
        {
                if(ret == null)
                        return VersionCondition.DataNull;
                if(ret.m_rest)
                        return VersionCondition.ServerRest;
                if(ret.m_illegal)
                        return VersionCondition.ILLEGAL;
                if(ret.m_mustUpdate)
                        return VersionCondition.MustUpdate;

                VersionCondition condition = 0;
                if(ret.m_canUpdate)
                        condition |= VersionCondition.CanUpdate;

                s_bundleVersions = ret.m_bundleVersions;
                if(s_bundleVersions == null)
                        condition |= VersionCondition.BandleNull;

                // Pictures are fetched when shown (ExternalLoader), so a newer picture version
                // only needs to be recorded.
                if(ret.m_picVersion > s_currentPicVersion)
                {
                        s_currentPicVersion = ret.m_picVersion;
                        SaveVersion();
                }

                if(ret.m_dataVersion > s_currentDataVersion)
                        condition |= FetchData(ret.m_dataVersion);

                try
                {
                        LoadTable("CurveData", DB_Curve.InitializeDB, DB_Curve.InitializeDB);
                        LoadTable("GoodsList", DB_Goods.InitializeDB, DB_Goods.InitializeDB);
                        LoadTable("JewelryData", DB_Jewelry.InitializeDB, DB_Jewelry.InitializeDB);
                        LoadTable("LevelData", DB_Level.InitializeDB, DB_Level.InitializeDB);
                        LoadTable("PassiveData", DB_Passive.InitializeDB, DB_Passive.InitializeDB);
                        LoadTable("ActivityData", DB_Activity.InitializeDB, DB_Activity.InitializeDB);
                        // These are only ever bundled.
                        DB_Card.InitializeDB();
                        DB_Character.InitializeDB();
                        DB_Bag.InitializeDB();
                        DB_Explanation.InitializeDB();
                        DB_Effect.InitializeDB();
                        DB_EffectData.InitializeDB();
                }
                catch(JsonException)
                {
                        condition |= VersionCondition.ErrorUpdData;
                }

                if((condition & c_failures) == 0)
                        condition |= VersionCondition.Succeed;
                return condition;
        }

        /// <summary>
        /// Fetches the tables of the server's version into the save folder. A table the server
        /// does not send stays as it was; a version with no table at all is missing.
        /// </summary>
        static VersionCondition FetchData(int version)
        {
                IO_Server server = ServerFactory.GetServer();
                int fetched = 0;
                foreach(string name in s_tableNames)
                {
                        string text = server.RequestDataFile(name, version);
                        if(text == null)
                                continue;
                        IOExtensions.SaveText(Path.Combine(MainGameRoot.GetDataFolder(), name + ".json"), text);
                        ++fetched;
                }

                if(fetched == 0)
                        return VersionCondition.LackUpdData;

                s_currentDataVersion = version;
                SaveVersion();
                return 0;
        }

        static void SaveVersion()
        {
                VersionData version = new VersionData();
                version.m_dataVersion = s_currentDataVersion;
                version.m_picVersion = s_currentPicVersion;
                IOExtensions.SaveJsonData(GetVersionPath(), version);
        }

        /// <summary>
        /// The version of a bundle as the server gave it, or null when it gave none.
        /// </summary>
        public static int? GetBundleVersion(BundleType type)
        {
                int version;
                if(s_bundleVersions != null && s_bundleVersions.TryGetValue(type, out version))
                        return version;
                return null;
        }

        public static void UninitializeDB()
        {
                DB_Curve.UninitializeDB();
                DB_Goods.UninitializeDB();
                DB_Jewelry.UninitializeDB();
                DB_Level.UninitializeDB();
                DB_Passive.UninitializeDB();
                DB_Activity.UninitializeDB();
                DB_Character.UninitializeDB();
                DB_Bag.UninitializeDB();
                DB_Explanation.UninitializeDB();
        }
}
