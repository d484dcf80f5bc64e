using System;
using System.Collections.Generic;

/// <summary>
/// Receipts of purchases the server has not confirmed yet, kept on this device
/// (MainGameRoot.GetPurchaseBackUpPath) until it does.
/// </summary>
public static class PurchaseBackUp
{
        public class BackUp
        {
                public Guid m_guid;
                public string m_receipt;
        }

        /// <summary>
        /// Sends the player's stored receipts again. Those the server confirms are dropped; the
        /// rest stay stored.
        /// </summary>
        public static void CheckAndSendBackUp(Guid playerGuid)
        {
                string path = MainGameRoot.GetPurchaseBackUpPath();
                List<BackUp> backUps = IOExtensions.LoadJsonData<List<BackUp>>(path);
                if(backUps == null || backUps.Count == 0)
                        return;

                IO_Server server = ServerFactory.GetServer();
                List<BackUp> left = new List<BackUp>();
                foreach(BackUp backUp in backUps)
                {
                        if(backUp.m_guid != playerGuid || !server.SendPurchaseBackUp(playerGuid, backUp.m_receipt))
                                left.Add(backUp);
                }
                IOExtensions.SaveJsonData(path, left);
        }
}
