using System;
using Hilbert;

/// <summary>
/// The game's link to its server. Every request is answered at once. A null or false answer
/// means the request failed, and m_lastReqestMessage says why.
/// </summary>
public abstract class IO_Server
{
        public ServerReturnType m_lastReqestMessage = ServerReturnType.SRT_Succeed;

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

        // Keeps one of the player's flags (PlayerData.Flags) on the account.
        public abstract bool RequestSetFlag(Guid guid, PlayerData.Flags flag);
}
