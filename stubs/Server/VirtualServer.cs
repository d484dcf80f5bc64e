// Stand-in for the game's server: answers in process, from its own files under the save folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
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
        // One point of energy comes back for each whole interval since the last count.
        public static readonly TimeSpan s_energyInterval = TimeSpan.FromMinutes(3);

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
                m_lastRequestMessage = type;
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
        /// This server runs on this machine: a connector pointed elsewhere never gets an answer.
        /// </summary>
        bool Reachable()
        {
                IPAddress address;
                if(m_connectorIP == "localhost" || (IPAddress.TryParse(m_connectorIP, out address) && IPAddress.IsLoopback(address)))
                        return true;
                Answer(ServerReturnType.SRT_TimeOut);
                return false;
        }

        /// <summary>
        /// The client's own version is the app version (MainGameRoot.s_version), which a
        /// connection hands over with every request.
        /// </summary>
        public override ReturnCheckVersion RequestVersionComparison(int dataVersion, int picVersion)
        {
                if(!Reachable())
                        return null;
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
        /// guid, fails the data check. At login, the energy that came back since the last count is added.
        /// </summary>
        public override PlayerData RequestOldPlayerData(Guid guid, bool login)
        {
                if(!Reachable())
                        return null;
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
                if(login)
                {
                        CountEnergy(playerData);
                        IOExtensions.SaveJsonData(GetAccountPath(guid), playerData);
                }
                Answer(ServerReturnType.SRT_Succeed);
                return playerData;
        }

        // A point per whole interval since the last count, up to the most the current character's
        // level holds; energy above that (a level-up's bonus) stays. A full account counts from now.
        static void CountEnergy(PlayerData account)
        {
                DateTime now = DateTime.UtcNow;
                int max = DB_Curve.GetMaxEnergy(account.CurrentCharacterIDData.m_level);
                long intervals = Math.Max(0, (now - account.m_energyTime).Ticks / s_energyInterval.Ticks);
                if(account.m_energy < max)
                        account.m_energy = (int)Math.Min(max, account.m_energy + intervals);
                account.m_energyTime = account.m_energy < max ? account.m_energyTime + TimeSpan.FromTicks(intervals * s_energyInterval.Ticks) : now;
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

        System.Random m_rng = new System.Random();

        // The accounts that have registered an arena defender, best score first (ties by id).
        List<PlayerData> LoadRankedAccounts()
        {
                List<PlayerData> ranked = new List<PlayerData>();
                string folder = Path.GetDirectoryName(GetAccountPath(Guid.Empty));
                if(Directory.Exists(folder))
                        foreach(string file in Directory.GetFiles(folder, "*.json"))
                        {
                                Guid guid;
                                PlayerData account = Guid.TryParse(Path.GetFileNameWithoutExtension(file), out guid) ? LoadAccount(guid) : null;
                                if(account != null && account.m_pvpData.FightCharTID != 0 && account.FightingCharacterData != null)
                                        ranked.Add(account);
                        }
                ranked.Sort((a, b) => a.m_pvpData.m_score != b.m_pvpData.m_score ? b.m_pvpData.m_score.CompareTo(a.m_pvpData.m_score) : a.PlayerID.CompareTo(b.PlayerID));
                return ranked;
        }

        // What other players see of an account in the arena: its defender.
        static CharacterPackData BuildArenaPack(PlayerData account)
        {
                CharacterPackData pack = new CharacterPackData();
                pack.m_playerID = account.PlayerID;
                pack.m_charData = account.FightingCharacterData;
                pack.m_idData = account.FightingCharacterIDData ?? new CharacterIDData { ID = pack.m_charData.ID };
                pack.m_playerName = pack.m_charData.Nickname;
                pack.m_score = account.m_pvpData.m_score;
                pack.m_equippedJewelry = account.m_pvpData.EquippedJewelry;
                return pack;
        }

        // The account of a request, or null (and the reason) when the server rests or does not know it.
        PlayerData LoadRequestAccount(Guid guid)
        {
                if(LoadSettings().m_rest)
                {
                        Answer(ServerReturnType.SRT_Resting);
                        return null;
                }
                PlayerData account = LoadAccount(guid);
                Answer(account != null ? ServerReturnType.SRT_Succeed : ServerReturnType.SRT_DataExamFalse);
                return account;
        }

        public override KeyValuePair<int, float> RequestArenaRanking(Guid guid, uint playerID)
        {
                if(LoadRequestAccount(guid) == null)
                        return new KeyValuePair<int, float>(0, 0f);
                List<PlayerData> ranked = LoadRankedAccounts();
                int rank = ranked.FindIndex(a => a.PlayerID == playerID) + 1;
                return new KeyValuePair<int, float>(rank, rank > 0 ? (float)rank / ranked.Count : 0f);
        }

        public override bool RegisterArenaDefender(Guid guid, short characterTID)
        {
                PlayerData account = LoadRequestAccount(guid);
                if(account == null)
                        return false;
                CharacterData character = account.m_characters.Find(c => c.TID == characterTID);
                if(character == null || character.m_invalidDeck)
                {
                        Answer(ServerReturnType.SRT_NotFound);
                        return false;
                }
                account.SetDefender(characterTID);
                IOExtensions.SaveJsonData(GetAccountPath(guid), account);
                return true;
        }

        public override bool EquipMedal(Guid guid, int jewelryKey)
        {
                PlayerData account = LoadRequestAccount(guid);
                if(account == null)
                        return false;
                if(jewelryKey != 0)
                {
                        JewelryField field;
                        if(!account.JewelryCollection.m_jewelryMap.ContainsKey(jewelryKey)
                           || !DB_Jewelry.JewelryMap.TryGetValue(JewelryData.GetIDFromKey(jewelryKey), out field)
                           || field.m_equipSlot != PassiveSlot.PS_Medal)
                        {
                                Answer(ServerReturnType.SRT_NotFound);
                                return false;
                        }
                }
                account.m_pvpData.EquippedJewelry = jewelryKey;
                IOExtensions.SaveJsonData(GetAccountPath(guid), account);
                return true;
        }

        /// <summary>
        /// The account's defence record (in its file) with each attacker's arena pack; an
        /// attacker whose account is gone is left out.
        /// </summary>
        public override List<CharacterPackData> RequestArenaDefenseData(Guid guid)
        {
                PlayerData account = LoadRequestAccount(guid);
                if(account == null)
                        return null;
                Dictionary<uint, PlayerData> ranked = new Dictionary<uint, PlayerData>();
                foreach(PlayerData other in LoadRankedAccounts())
                        ranked[other.PlayerID] = other;
                List<CharacterPackData> list = new List<CharacterPackData>();
                foreach(PvPData.DefenseData defense in account.m_pvpData.DefenseList)
                {
                        PlayerData attacker;
                        if(!ranked.TryGetValue(defense.m_attackerID, out attacker))
                                continue;
                        CharacterPackData pack = BuildArenaPack(attacker);
                        pack.m_defenseData = defense;
                        list.Add(pack);
                }
                return list;
        }

        public override List<CharacterPackData> RequestArenaRankingList(Guid guid, int from, int count)
        {
                if(LoadRequestAccount(guid) == null)
                        return null;
                List<PlayerData> ranked = LoadRankedAccounts();
                List<CharacterPackData> list = new List<CharacterPackData>();
                for(int i = Math.Max(from, 1) - 1; i < ranked.Count && list.Count < count; i++)
                        list.Add(BuildArenaPack(ranked[i]));
                return list;
        }

        /// <summary>
        /// Charges the pack's price and stores what is drawn. A pack priced in real money is not
        /// paid here; an account short of gold or stones is refused.
        /// </summary>
        PlayerData ChargeBag(Guid guid, BagField bag)
        {
                if(bag == null)
                {
                        Answer(ServerReturnType.SRT_NotFound);
                        return null;
                }
                PlayerData account = LoadRequestAccount(guid);
                if(account == null)
                        return null;
                if(bag.m_priceMoney > 0f)
                {
                        Answer(ServerReturnType.SRT_Unpaid);
                        return null;
                }
                if(account.m_gold < bag.m_cost.m_gold || account.m_stone < bag.m_cost.m_stone)
                {
                        Answer(ServerReturnType.SRT_NotEnoughCurrency);
                        return null;
                }
                account.m_gold -= bag.m_cost.m_gold;
                account.m_stone -= bag.m_cost.m_stone;
                return account;
        }

        /// <summary>
        /// Each card first picks a rarity by the pack's weights, then a card of that rarity from
        /// the pack's pool (any card of the pool when it has none of that rarity).
        /// </summary>
        public override List<int> DrawCards(Guid guid, int bagID)
        {
                BagField bag = DB_Bag.GetCardBag(bagID);
                PlayerData account = ChargeBag(guid, bag);
                if(account == null)
                        return null;
                List<int> drawn = new List<int>();
                int total = 0;
                foreach(int weight in bag.m_rarityWeight)
                        total += weight;
                for(int i = 0; i < bag.m_count && bag.m_pool.Count > 0; i++)
                {
                        int roll = total > 0 ? m_rng.Next(total) : 0;
                        int rarity = 0;
                        while(rarity < bag.m_rarityWeight.Count - 1 && roll >= bag.m_rarityWeight[rarity])
                                roll -= bag.m_rarityWeight[rarity++];
                        List<int> candidates = bag.m_pool.FindAll(id => DB_Card.GetPropertyFieldByID(id) != null && (int)DB_Card.GetPropertyFieldByID(id).m_rarity == rarity);
                        if(candidates.Count == 0)
                                candidates = bag.m_pool;
                        int card = candidates[m_rng.Next(candidates.Count)];
                        account.AddCard(card);
                        drawn.Add(card);
                }
                IOExtensions.SaveJsonData(GetAccountPath(guid), account);
                return drawn;
        }

        public override List<int> DrawJewelry(Guid guid, int bagID)
        {
                JewelryBagField bag = DB_Bag.GetJewelryBag(bagID);
                PlayerData account = ChargeBag(guid, bag);
                if(account == null)
                        return null;
                List<int> drawn = new List<int>();
                for(int i = 0; i < bag.m_count; i++)
                {
                        JewelryField field = DB_Jewelry.CardDrawer.Draw(m_rng);
                        if(field == null)
                                break;
                        int key = JewelryData.GetKeyFromIDLevel(field.m_id, 1);
                        account.JewelryCollection.AddJewelry(key);
                        drawn.Add(key);
                }
                IOExtensions.SaveJsonData(GetAccountPath(guid), account);
                return drawn;
        }

        public override bool RequestGiftJewelry(Guid guid, int jewelryKey)
        {
                PlayerData account = LoadRequestAccount(guid);
                if(account == null)
                        return false;
                account.JewelryCollection.AddJewelry(jewelryKey);
                IOExtensions.SaveJsonData(GetAccountPath(guid), account);
                return true;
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

        // The stage of a request, or null (and the reason) when there is none of that id.
        StageData FindStage(int stageID)
        {
                StageData stage;
                if(DB_Level.s_stageDataMap == null || !DB_Level.s_stageDataMap.TryGetValue(stageID, out stage))
                {
                        Answer(ServerReturnType.SRT_NotFound);
                        return null;
                }
                return stage;
        }

        /// <summary>
        /// The stage's energy cost (DB_Curve, by its level) is taken from the account; an account
        /// with less energy left is refused. Spent from full, the energy counts its return from now.
        /// </summary>
        public override bool RequestEnterStage(Guid guid, int stageID)
        {
                PlayerData account = LoadRequestAccount(guid);
                StageData stage = account != null ? FindStage(stageID) : null;
                if(stage == null)
                        return false;
                int cost = DB_Curve.GetEnergyCost(stage.m_level);
                if(account.m_energy < cost)
                {
                        Answer(ServerReturnType.SRT_NotEnoughCurrency);
                        return false;
                }
                if(account.m_energy >= DB_Curve.GetMaxEnergy(account.CurrentCharacterIDData.m_level))
                        account.m_energyTime = DateTime.UtcNow;
                account.m_energy -= cost;
                IOExtensions.SaveJsonData(GetAccountPath(guid), account);
                return true;
        }

        /// <summary>
        /// The won stage is kept with the run's rewards (DB_Curve, by the stage's level): the gold
        /// for the player, the experience for each named character the account owns. Experience
        /// that reaches GetLevelUpExp raises the character's level, which fills the energy to that
        /// level's maximum and adds its level-up gain.
        /// </summary>
        public override PlayerData RequestStageWin(Guid guid, int stageID, List<short> characterIDs)
        {
                PlayerData account = LoadRequestAccount(guid);
                StageData stage = account != null ? FindStage(stageID) : null;
                if(stage == null)
                        return null;
                if(!account.m_completedStages.Contains(stageID))
                        account.m_completedStages.Add(stageID);
                account.m_gold += DB_Curve.GetGoldPerRun(stage.m_level);
                foreach(short id in characterIDs)
                {
                        CharacterIDData character;
                        if(!account.CharacterIDData.TryGetValue(id, out character))
                                continue;
                        character.m_exp += DB_Curve.GetExpPerRun(stage.m_level);
                        while(character.m_exp >= DB_Curve.GetLevelUpExp(character.m_level))
                        {
                                character.m_exp -= DB_Curve.GetLevelUpExp(character.m_level);
                                character.m_level++;
                                account.m_energy = Math.Max(account.m_energy, DB_Curve.GetMaxEnergy(character.m_level)) + DB_Curve.GetLevelUpEnergyGain(character.m_level);
                        }
                }
                IOExtensions.SaveJsonData(GetAccountPath(guid), account);
                return account;
        }

        /// <summary>
        /// A new account: a fresh guid and the next free id, kept in the accounts folder, with full
        /// energy. A player without a character starts with the first one.
        /// </summary>
        public override PlayerData RequestCreatePlayer(PlayerData playerData)
        {
                if(LoadSettings().m_rest)
                {
                        Answer(ServerReturnType.SRT_Resting);
                        return null;
                }
                if(playerData.m_characters.Count == 0)
                {
                        playerData.m_currentCharacterID = 1;
                        playerData.m_characterIDData[1] = new CharacterIDData { ID = 1 };
                        playerData.m_characters.Add(new CharacterData { ID = 1, Nickname = "Player" });
                }
                playerData.m_energy = DB_Curve.GetMaxEnergy(playerData.CurrentCharacterIDData.m_level);
                string folder = Path.GetDirectoryName(GetAccountPath(Guid.Empty));
                playerData.m_guid = Guid.NewGuid();
                playerData.m_playerID = (uint)(Directory.Exists(folder) ? Directory.GetFiles(folder, "*.json").Length : 0) + 1;
                IOExtensions.SaveJsonData(GetAccountPath(playerData.m_guid), playerData);
                Answer(ServerReturnType.SRT_Succeed);
                return playerData;
        }
}
