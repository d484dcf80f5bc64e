// Stand-in for the game's server: answers in process, from its own files under the save folder.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Hilbert;

/// <summary>
/// Keeps its state under [persistentDataPath]/VirtualServer: Settings.json (its versions,
/// the game servers, the rest and illegal flags, the bundles it holds), Data/[table].json (the
/// tables of its data version, when newer than the bundled ones) and Accounts/[guid].json. The
/// files are read on every request, so a change to them takes effect at once.
/// </summary>
public class VirtualServer : IO_Server
{
        public class ServerSettings
        {
                public Dictionary<int, IPPort> m_gameServers = new Dictionary<int, IPPort>();
                public int m_dataVersion = 1;
                public int m_picVersion = 1;
                public int m_minClientVersion = 23;
                public int m_latestClientVersion = 23;
                public bool m_rest = false;
                public bool m_illegal = false;
                public Dictionary<Settings.Language, string> m_restText = new Dictionary<Settings.Language, string>();
                public Dictionary<BundleType, int> m_bundleVersions = new Dictionary<BundleType, int>();
                // Bundle files the server does not hold at the moment.
                public List<string> m_missingBundles = new List<string>();

                public static ServerSettings CreateDefault()
                {
                        ServerSettings settings = new ServerSettings();
                        settings.m_gameServers[10001] = new IPPort { ip = "127.0.0.1", port = 8000 };
                        settings.m_restText[Settings.Language.enUS] = "The server is under maintenance.\nPlease try again later.";
                        foreach(BundleType type in Enum.GetValues(typeof(BundleType)))
                                settings.m_bundleVersions[type] = 1;
                        return settings;
                }
        }

        string m_connectorIP = "127.0.0.1";

        public static string GetFolder()
        {
                return Path.Combine(Application.persistentDataPath, "VirtualServer");
        }

        public static string GetSettingsPath()
        {
                return Path.Combine(GetFolder(), "Settings.json");
        }

        public static string GetDataPath(string name)
        {
                return Path.Combine(GetFolder(), "Data", name + ".json");
        }

        public static string GetAccountPath(Guid guid)
        {
                return Path.Combine(GetFolder(), "Accounts", guid.ToString() + ".json");
        }

        /// <summary>
        /// The settings file, written with the defaults the first time.
        /// </summary>
        public static ServerSettings LoadSettings()
        {
                ServerSettings settings = IOExtensions.LoadJsonData<ServerSettings>(GetSettingsPath());
                if(settings == null)
                {
                        settings = ServerSettings.CreateDefault();
                        IOExtensions.SaveJsonData(GetSettingsPath(), settings);
                }
                return settings;
        }

        ServerReturnType Answer(ServerReturnType type)
        {
                m_lastReqestMessage = type;
                return type;
        }

        public override ReturnGSRedirect RequestGSRedirect(int id)
        {
                IPPort ipport;
                if(!LoadSettings().m_gameServers.TryGetValue(id, out ipport))
                {
                        Answer(ServerReturnType.SRT_NotFound);
                        return null;
                }
                Answer(ServerReturnType.SRT_Succeed);
                ReturnGSRedirect ret = new ReturnGSRedirect();
                ret.ipport = ipport;
                return ret;
        }

        public override void SetConnectorIP(string ip)
        {
                m_connectorIP = ip;
        }

        /// <summary>
        /// The client's own version is the app version (MainGameRoot.s_version), which a
        /// connection hands over with every request.
        /// </summary>
        public override ReturnCheckVersion RequestVersionComparison(int dataVersion, int picVersion)
        {
                ServerSettings settings = LoadSettings();
                int clientVersion = MainGameRoot.s_version;

                ReturnCheckVersion ret = new ReturnCheckVersion();
                ret.m_rest = settings.m_rest;
                ret.m_illegal = settings.m_illegal;
                ret.m_mustUpdate = clientVersion < settings.m_minClientVersion;
                ret.m_canUpdate = clientVersion < settings.m_latestClientVersion;
                ret.m_dataVersion = settings.m_dataVersion;
                ret.m_picVersion = settings.m_picVersion;
                ret.m_bundleVersions = settings.m_bundleVersions;
                Answer(settings.m_rest ? ServerReturnType.SRT_Resting : ServerReturnType.SRT_Succeed);
                return ret;
        }

        public override string RequestDataFile(string name, int version)
        {
                string path = GetDataPath(name);
                if(version != LoadSettings().m_dataVersion || !File.Exists(path))
                {
                        Answer(ServerReturnType.SRT_NotFound);
                        return null;
                }
                Answer(ServerReturnType.SRT_Succeed);
                return File.ReadAllText(path);
        }

        public override bool RequestAssetBundle(string fileName, int version)
        {
                ServerSettings settings = LoadSettings();
                if(settings.m_missingBundles.Contains(fileName))
                {
                        Answer(ServerReturnType.SRT_NotFound);
                        return false;
                }
                Answer(ServerReturnType.SRT_Succeed);
                return true;
        }

        public override string RequestServerRestString(Settings.Language language)
        {
                string text;
                if(!LoadSettings().m_restText.TryGetValue(language, out text))
                        text = string.Empty;
                Answer(ServerReturnType.SRT_Succeed);
                return text;
        }

        /// <summary>
        /// The account of the guid. An unknown guid, or an account file that does not hold that
        /// guid, fails the data check.
        /// </summary>
        public override PlayerData RequestOldPlayerData(Guid guid, bool login)
        {
                if(LoadSettings().m_rest)
                {
                        Answer(ServerReturnType.SRT_Resting);
                        return null;
                }

                PlayerData playerData = LoadAccount(guid);
                if(playerData == null)
                {
                        Answer(ServerReturnType.SRT_DataExamFalse);
                        return null;
                }
                Answer(ServerReturnType.SRT_Succeed);
                return playerData;
        }

        public override bool UpdatePlatformInfo(Guid guid, PlatformInfo info)
        {
                PlayerData playerData = LoadAccount(guid);
                if(playerData == null)
                {
                        Answer(ServerReturnType.SRT_DataExamFalse);
                        return false;
                }
                playerData.m_platformInfo = info;
                IOExtensions.SaveJsonData(GetAccountPath(guid), playerData);
                Answer(ServerReturnType.SRT_Succeed);
                return true;
        }

        /// <summary>
        /// No payment reaches this server, so every receipt is answered unpaid.
        /// </summary>
        public override bool SendPurchaseBackUp(Guid guid, string receipt)
        {
                Answer(ServerReturnType.SRT_Unpaid);
                return false;
        }

        PlayerData LoadAccount(Guid guid)
        {
                PlayerData playerData;
                try
                {
                        playerData = IOExtensions.LoadJsonData<PlayerData>(GetAccountPath(guid));
                }
                catch(Newtonsoft.Json.JsonException)
                {
                        return null;
                }
                if(playerData == null || playerData.PlayerGuid != guid)
                        return null;
                return playerData;
        }

        public override bool RequestSetFlag(Guid guid, PlayerData.Flags flag)
        {
                PlayerData playerData = LoadAccount(guid);
                if(playerData == null)
                {
                        Answer(ServerReturnType.SRT_DataExamFalse);
                        return false;
                }
                playerData.SetFlag(flag);
                IOExtensions.SaveJsonData(GetAccountPath(guid), playerData);
                Answer(ServerReturnType.SRT_Succeed);
                return true;
        }
}
