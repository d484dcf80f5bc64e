/*
 * Drives start-up of the Init scene against a virtual server whose settings, accounts and data
 * files are written to disk before the scene loads. Helpers write a device id pair with its
 * matching server account, or a step backup of a battle. StartToBeginButton then runs the scene
 * until the downloads report ten of ten. Tests click Begin or dialog buttons and check the screen
 * text, the active scene and MainGameRoot's statics. Retry tests change the settings again and
 * save them before clicking OK, so the retry finds the new values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Start-up through Sprite_Init in the Init scene as the host builds it, on the server stand-in,
// each test with a fresh save folder.
public class StartupTests : SceneTest
{
    // Starts the game and goes through the splash, the data check and the downloads.
    void StartToBeginButton()
    {
        EngineHost.LoadScene("Init");
        Run();
        Assert.Contains("Downloading resources (10/10)", Screen);
    }

    static VirtualServer.ServerSettings ServerSettings()
    {
        // Tests edit this loaded copy, then write it back with Save before the step that should
        // see the change.
        return VirtualServer.LoadSettings();
    }

    static void Save(VirtualServer.ServerSettings settings)
    {
        IOExtensions.SaveJsonData(VirtualServer.GetSettingsPath(), settings);
    }

    // A saved account on this device and on the server.
    static Guid SaveAccount()
    {
        Guid guid = Guid.NewGuid();
        // The device keeps only this id pair, while the account itself goes under the server's
        // account path for the same guid. Both halves must match for Begin to log in.
        IDPair idPair = new IDPair { m_playerID = 7, m_version = MainGameRoot.s_version, m_guid = guid };
        IOExtensions.SaveJsonData(MainGameRoot.GetPlayerDataPath(), idPair);
        // The smallest usable account: one character, id 1, which is also the current one.
        PlayerData account = new PlayerData { m_playerID = 7, m_guid = guid, m_currentCharacterID = 1, m_characterIDData = { [1] = new CharacterIDData { ID = 1 } } };
        IOExtensions.SaveJsonData(VirtualServer.GetAccountPath(guid), account);
        return guid;
    }

    static void SaveUnfinishedBattle(int stageID)
    {
        // The seed and stage id are set both on the step data and on its game data. The single
        // recorded step, 1 and 2, is what the resume test expects back in s_recoverStep[0].
        BattleRoot.StepData steps = new BattleRoot.StepData { m_seed = 42, m_stageID = stageID };
        steps.m_gameData = new GameData { m_seed = 42, m_stageID = stageID };
        steps.m_steps.Add(new[] { 1, 2 });
        IOExtensions.SaveJsonData(MainGameRoot.GetStepBackupPath(), steps);
    }

    [Fact]
    public void NewPlayerGoesFromSplashToTheTutorial()
    {
        StartToBeginButton();
        Assert.Contains("UI Root/LoginScreen/Version: Version 1.0.1 Build 23 (Virtual)", Screen);
        Assert.Contains("[sound] FX/Logo", Screen);

        // No id pair was saved on this device, so Begin takes the new-player path.
        Click("UI Root/LoginScreen/Begin");

        Assert.Contains("[movie] ", Screen);
        Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
        Assert.NotNull(MainGameRoot.s_playerData);
    }

    [Fact]
    public void SavedAccountShowsTheAnnouncementsThenMain()
    {
        Guid guid = SaveAccount();
        StartToBeginButton();
        Click("UI Root/LoginScreen/Begin");

        // The account is fetched and this device's platform info is sent to the server.
        Assert.Equal(guid, MainGameRoot.s_playerGuid);
        PlayerData account = IOExtensions.LoadJsonData<PlayerData>(VirtualServer.GetAccountPath(guid));
        Assert.Equal(SystemInfo.deviceModel, account.PlatformInfo.m_deviceModel);

        Assert.Contains("Activity/TextFrame/Text0/Title: Welcome to the Academy", Screen);
        Click("UI Root/Activity/TextFrame/Skip");
        Assert.Contains("Skip/Check: CheckOn", Screen);
        Click("UI Root/Activity");
        Assert.Contains("Activity/TextFrame/Text1/Title: The Arena is open", Screen);
        Click("UI Root/Activity");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);

        // "Don't show today" holds on the next start.
        m_screen.GetStringBuilder().Clear();
        StartToBeginButton();
        Click("UI Root/LoginScreen/Begin");
        Assert.DoesNotContain("Welcome to the Academy", Screen);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AnUnfinishedBattleIsResumedInTheBattleScene()
    {
        SaveAccount();
        // The stage id comes from the loaded level table, so the backup names a stage that exists.
        int stageID = new List<int>(DataStageIDs())[0];
        SaveUnfinishedBattle(stageID);
        StartToBeginButton();
        Click("UI Root/LoginScreen/Begin");

        Assert.Contains("There is an incomplete battle", Screen);
        // The statics are checked before EngineHost.Step, while the Battle scene has not started
        // yet. The following step makes Battle the active scene.
        Assert.True(EngineHost.Click("MessageDialog(Clone)/Yes"));

        // The battle takes these over when its scene starts.
        Assert.Equal(stageID, MainGameRoot.s_gameData.m_stageID);
        Assert.Equal(new[] { 1, 2 }, MainGameRoot.s_recoverStep[0]);
        Assert.True(MainGameRoot.s_lockAutoCombat);
        EngineHost.Step();
        Assert.Equal("Battle", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DecliningTheResumeClearsTheBackup()
    {
        SaveAccount();
        SaveUnfinishedBattle(new List<int>(DataStageIDs())[0]);
        StartToBeginButton();
        Click("UI Root/LoginScreen/Begin");
        Click("MessageDialog(Clone)/No");

        Assert.False(File.Exists(MainGameRoot.GetStepBackupPath()));
        Assert.Contains("Welcome to the Academy", Screen);
    }

    [Fact]
    public void AFailedBundleShowsTheErrorAndRetriesIt()
    {
        VirtualServer.ServerSettings settings = ServerSettings();
        // Marking this bundle missing stops the download at that bundle, so the count never
        // reaches 4/10.
        settings.m_missingBundles.Add("atlas.ld");
        Save(settings);

        EngineHost.LoadScene("Init");
        Run();
        Assert.Contains("Fail to download...\\n(atlas.ld is not on the server)", Screen);
        Assert.DoesNotContain("(4/10)", Screen);

        // The bundle is put back and saved before OK, so the retry can finish all ten downloads.
        settings.m_missingBundles.Clear();
        Save(settings);
        Click("MessageDialog(Clone)/OK");
        Assert.Contains("Downloading resources (10/10)", Screen);
        Assert.True(MainGameRoot.s_initializedAssetBundle);
    }

    [Fact]
    public void AClientOlderThanTheServerAcceptsMustUpdate()
    {
        VirtualServer.ServerSettings settings = ServerSettings();
        // One above the client's own version, so the version check refuses this client.
        settings.m_minClientVersion = MainGameRoot.s_version + 1;
        Save(settings);

        EngineHost.LoadScene("Init");
        Run();
        Assert.Contains("Game version is out of date.", Screen);
        Click("MessageDialog(Clone)/OK");

        // OK opens a link instead of continuing, and no download starts.
        Assert.Contains("[url] ", Screen);
        Assert.DoesNotContain("Downloading resources", Screen);
    }

    [Fact]
    public void AGameServerOffThisMachineCannotBeReached()
    {
        VirtualServer.ServerSettings settings = ServerSettings();
        // The game server entry keyed 10001 is pointed off this machine. The request then times
        // out, and the server records that as SRT_TimeOut.
        settings.m_gameServers[10001].ip = "192.0.2.1";
        Save(settings);

        EngineHost.LoadScene("Init");
        Run();
        Assert.Contains("Fail to connect to server.", Screen);
        Assert.Equal(ServerReturnType.SRT_TimeOut, ServerFactory.GetServer().m_lastRequestMessage);

        // The loopback address is restored before OK, so the retry connects and the downloads run
        // through.
        settings.m_gameServers[10001].ip = "127.0.0.1";
        Save(settings);
        Click("MessageDialog(Clone)/OK");
        Assert.Contains("Downloading resources (10/10)", Screen);
    }

    [Fact]
    public void AnUnknownAccountAsksToStartOverAsANewPlayer()
    {
        Guid guid = SaveAccount();
        // Only the server's copy is removed; the device still holds the id pair, so the login asks
        // for an account the server does not know.
        File.Delete(VirtualServer.GetAccountPath(guid));
        StartToBeginButton();
        Click("UI Root/LoginScreen/Begin");

        Assert.Contains("Invalid account.", Screen);
        Click("MessageDialog(Clone)/Yes");
        Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void NewerServerDataIsFetchedAndLoaded()
    {
        VirtualServer.ServerSettings settings = ServerSettings();
        // Raising the data version above the client's makes it fetch ActivityData. The file is
        // written first, so the fetched copy holds the "Season two" entry shown in the
        // announcements.
        settings.m_dataVersion = 2;
        Save(settings);
        IOExtensions.SaveText(VirtualServer.GetDataPath("ActivityData"),
            "[{\"m_type\":\"Flash\",\"m_activityName\":\"News\",\"m_title\":\"Season two\",\"m_description\":\"\","
            + "\"m_beginTime\":\"2020-01-01T00:00:00Z\",\"m_endTime\":\"2100-01-01T00:00:00Z\"}]");
        SaveAccount();

        StartToBeginButton();
        Click("UI Root/LoginScreen/Begin");

        Assert.Equal(2, DB_VersionManager.s_currentDataVersion);
        Assert.True(File.Exists(Path.Combine(MainGameRoot.GetDataFolder(), "ActivityData.json")));
        Assert.Contains("Text0/Title: Season two", Screen);
    }

    [Fact]
    public void PurchaseBackUpsAnsweredUnpaidStayStored()
    {
        Guid guid = SaveAccount();
        List<PurchaseBackUp.BackUp> backUps = new List<PurchaseBackUp.BackUp> { new PurchaseBackUp.BackUp { m_guid = guid, m_receipt = "r1" } };
        // One backup for the saved account is written before login. Afterwards the file still
        // holds exactly one entry, so the backup is kept rather than dropped.
        IOExtensions.SaveJsonData(MainGameRoot.GetPurchaseBackUpPath(), backUps);

        StartToBeginButton();
        Click("UI Root/LoginScreen/Begin");

        Assert.Single(IOExtensions.LoadJsonData<List<PurchaseBackUp.BackUp>>(MainGameRoot.GetPurchaseBackUpPath()));
    }

    static IEnumerable<int> DataStageIDs()
    {
        // The level table must be loaded before its keys are read; tests take the first key in the
        // map's own order.
        DB_Level.InitializeDB();
        return DB_Level.s_stageDataMap.Keys;
    }
}
