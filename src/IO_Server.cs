using System;
using System.Collections.Generic;
using Hilbert;

/// <summary>
/// The game's link to its server. Every request is answered at once. A null or false answer
/// means the request failed, and m_lastRequestMessage says why.
/// </summary>
public abstract class IO_Server
{
        public ServerReturnType m_lastRequestMessage = ServerReturnType.SRT_Succeed;

        // The address of the game server for a game id, or null.
        public abstract ReturnGSRedirect RequestGSRedirect(int id);

        public abstract void SetConnectorIP(string ip);

        public abstract ReturnCheckVersion RequestVersionComparison(int dataVersion, int picVersion);

        // The text of a data table of the given version, or null.
        public abstract string RequestDataFile(string name, int version);

        // True when the server can deliver the bundle.
        public abstract bool RequestAssetBundle(string fileName, int version);

        public abstract string RequestServerRestString(Settings.Language language);

        public abstract PlayerData RequestOldPlayerData(Guid guid, bool login);

        public abstract bool UpdatePlatformInfo(Guid guid, PlatformInfo info);

        // True when the server confirms the purchase as paid.
        public abstract bool SendPurchaseBackUp(Guid guid, string receipt);

        // The player's arena rank (0 when unranked) and the fraction of ranked players at or
        // above it.
        public abstract KeyValuePair<int, float> RequestArenaRanking(Guid guid, uint playerID);

        public abstract bool RegisterArenaDefender(Guid guid, short characterTID);

        // Equips the medal of this jewelry key in the arena; 0 unequips.
        public abstract bool EquipMedal(Guid guid, int jewelryKey);

        // The attackers of the player's defences, oldest first.
        public abstract List<CharacterPackData> RequestArenaDefenseData(Guid guid);

        // The defenders ranked from..from+count-1 (from 1).
        public abstract List<CharacterPackData> RequestArenaRankingList(Guid guid, int from, int count);

        // Buys a card pack of DB_Bag: the card ids drawn, or null when refused.
        public abstract List<int> DrawCards(Guid guid, int bagID);

        // Buys a gem pack of DB_Bag: the jewelry keys drawn, or null when refused.
        public abstract List<int> DrawJewelry(Guid guid, int bagID);

        // Keeps a piece of jewelry (its key) that a guide gives the player.
        public abstract bool RequestGiftJewelry(Guid guid, int jewelryKey);

        // Keeps one of the player's flags (PlayerData.Flags) on the account.
        public abstract bool RequestSetFlag(Guid guid, PlayerData.Flags flag);

        // Takes a stage's energy cost from the account; false when refused (SRT_NotEnoughCurrency
        // when the energy left is short).
        public abstract bool RequestEnterStage(Guid guid, int stageID);

        // Keeps a won stage on the account with the run's rewards for the player and the named
        // characters of the account; the account after, or null.
        public abstract PlayerData RequestStageWin(Guid guid, int stageID, List<short> characterIDs);

        // Makes an account of a new player's data; the answer has the id and guid it was given.
        public abstract PlayerData RequestCreatePlayer(PlayerData playerData);
}
