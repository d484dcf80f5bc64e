using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Game-wide state that lives across scenes: what start-up loaded, the player, the battle to
/// play next, and where the saves go.
/// </summary>
public class MainGameRoot
{
        // The app version. Saves (IDPair) made by another version are not used.
        public static int s_version = 23;

        public static ServerType ServerType { get { return Settings.ServerType; } }

        public static bool s_initializedDatabase = false;
        public static bool s_initializedAssetBundle = false;
        // Auto combat stays locked in a stage the player has not completed yet.
        public static bool s_lockAutoCombat = false;

        public static AssetBundle s_ab_Cards;
        public static AssetBundle s_ab_Jewelry;
        public static AssetBundle s_ab_Atlas;
        public static AssetBundle s_ab_Fonts;
        public static AssetBundle s_ab_Character;
        public static AssetBundle s_ab_Sound;
        public static AssetBundle s_ab_Effect;
        public static AssetBundle s_ab_Skin;
        public static AssetBundle s_ab_Widget;
        public static AssetBundle s_ab_Updatable;

        public static PlayerData s_playerData;
        public static Guid s_playerGuid = Guid.Empty;
        public static PlayerSettings s_playerSettings;

        // The battle the next Battle or Tutorial scene plays, and the steps to replay in it when
        // an unfinished battle is recovered.
        public static GameData s_gameData;
        public static List<int[]> s_recoverStep;

        public static System.Random s_rng = new System.Random();

        public static void LoadScene(string sceneName)
        {
                SceneManager.LoadScene(sceneName);
        }

        /// <summary>
        /// The answer to a request the server refused for no reason the screen can tell.
        /// </summary>
        public static void ServerAccessDeny()
        {
                MessageDialog.ShowNoOptBegin("The server refused the request.\nPlease try again later.", null);
        }

        /// <summary>
        /// Shakes the whole UI side to side by strength, swinging count times over duration.
        /// </summary>
        public static void ShakeCamera(float strength, float count, float duration, VoidDelegate onFinish = null)
        {
                GameObject root = GameObject.Find("UI Root");
                if(root == null || count <= 0f)
                {
                        if(onFinish != null)
                                onFinish();
                        return;
                }
                Shaker.Begin(root, root.transform.localPosition, 1f, 0f, duration / count, strength, true, duration, onFinish);
        }

        /// <summary>
        /// The saved account id (IDPair).
        /// </summary>
        public static string GetPlayerDataPath()
        {
                return Path.Combine(Application.persistentDataPath, "PlayerID.json");
        }

        /// <summary>
        /// The step backup of the battle in progress (BattleRoot.StepData).
        /// </summary>
        public static string GetStepBackupPath()
        {
                return Path.Combine(Application.persistentDataPath, "StepBackup.json");
        }

        public static string GetPlayerSettingsPath()
        {
                return Path.Combine(Application.persistentDataPath, "PlayerSettings.json");
        }

        /// <summary>
        /// Purchase receipts not yet confirmed by the server.
        /// </summary>
        public static string GetPurchaseBackUpPath()
        {
                return Path.Combine(Application.persistentDataPath, "PurchaseBackUp.json");
        }

        /// <summary>
        /// The folder of data tables fetched from the server, newer than the bundled ones.
        /// </summary>
        public static string GetDataFolder()
        {
                return Path.Combine(Application.persistentDataPath, "Data");
        }

        /// <summary>
        /// Null means no player (a new one). With a player, this device's settings are loaded.
        /// </summary>
        public static void SetPlayerData(PlayerData playerData)
        {
                s_playerData = playerData;
                s_playerGuid = playerData != null ? playerData.PlayerGuid : Guid.Empty;
                s_playerSettings = playerData != null ? PlayerSettings.Load() : null;
        }
}
