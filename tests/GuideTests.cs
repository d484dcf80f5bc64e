using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The screen guides in the Main scene as the host builds it, for a saved account whose flags
// leave the guides under test to run, each test with a fresh save folder.
public class GuideTests : SceneTest
{
    const string Mask = "DirectorRoot/Guide/Mask";
    Guid m_guid;
    int m_followed;

    // An account on this device and on the server with every guide done but the ones named.
    void EnterMain(params PlayerData.Flags[] toRun)
    {
        m_guid = Guid.NewGuid();
        PlayerData account = new PlayerData { m_playerID = 3, m_guid = m_guid, m_currentCharacterID = 1, m_energy = 20 };
        account.m_characterIDData[1] = new CharacterIDData { ID = 1 };
        account.m_characters.Add(new CharacterData { ID = 1, Nickname = "Hero" });
        foreach (PlayerData.Flags flag in Enum.GetValues(typeof(PlayerData.Flags)))
            if (Array.IndexOf(toRun, flag) < 0) account.SetFlag(flag);
        IOExtensions.SaveJsonData(VirtualServer.GetAccountPath(m_guid), account);
        IOExtensions.SaveJsonData(MainGameRoot.GetPlayerDataPath(), new IDPair { m_playerID = 3, m_version = MainGameRoot.s_version, m_guid = m_guid });
        EngineHost.LoadScene("Main");
        EngineHost.RunUntilIdle(60f);
    }

    bool SavedFlag(PlayerData.Flags flag)
    {
        return IOExtensions.LoadJsonData<PlayerData>(VirtualServer.GetAccountPath(m_guid)).HasFlag(flag);
    }

    bool GuideOn { get { return EngineHost.FindActive(Mask) != null; } }

    [Fact]
    public void ChatGuideTalksAndLeadsThroughItsHoles()
    {
        EnterMain(PlayerData.Flags.PF_Director_Chat);
        Assert.Contains("Guide: Chat", Screen);
        Assert.Contains("[sprite] UI Root/DirectorRoot/Guide/Mask/Conversation/Portrait: Inka", Screen);
        Assert.Contains("Conversation/Text: Hey, I am Inka.", Screen);
        Click(Mask);
        Click(Mask);
        Assert.Contains("Guide: click inside the hole (UI Root/MainOptions/Option05)", Screen);

        // The mask holds back a click on another control while a hole waits for its own.
        Click("MainOptions/Option04");
        Assert.Contains("the mask holds this click back", Screen);
        Click("MainOptions/Option05");
        Assert.Contains("Guide: click inside the hole (UI Root/MainPanel/V_Social/Options/Scroll/Chat)", Screen);
        Click("MainPanel/V_Social/Options/Scroll/Chat");
        Assert.Contains("Chat: the barracks' chatroom is open", Screen);
        Assert.Contains("Here it is! Say hi to everyone!", Screen);
        Click(Mask);
        Assert.False(GuideOn);
        Assert.True(SavedFlag(PlayerData.Flags.PF_Director_Chat));
    }

    [Fact]
    public void ReinforceGuideScrollsTheSocialOptionsAndRegistersABackup()
    {
        EnterMain(PlayerData.Flags.PF_Director_Reinforce);
        Click(Mask);
        Click(Mask);
        Click("MainOptions/Option05");

        // The custom step scrolls the options so that Reinforce shows, then points at it.
        Transform scroll = EngineHost.FindActive("MainPanel/V_Social/Options/Scroll").transform;
        Assert.Equal(new Vector2(0f, -130f), scroll.GetComponent<UIPanel>().clipOffset);
        Assert.Equal(new Vector3(0f, 161f, 0f), scroll.localPosition);
        Assert.Contains("Guide: click inside the hole (UI Root/MainPanel/V_Social/Options/Scroll/Reinforce)", Screen);
        Click("MainPanel/V_Social/Options/Scroll/Reinforce");
        Click("MainPanel/V_Social/E_Reinforce/Frame");
        Click("MainPanel/V_Social/AllySelector(Clone)/Background/Panel/Grid/CharacterNode(Clone)");
        Assert.Contains("Reinforce: Hero registered as backup", Screen);
        Click(Mask);
        Assert.False(GuideOn);
    }

    // The guide's hole on the settings menu's Tutorial entry: the guide says its last lines, then
    // the lesson loads.
    [Fact]
    public void AdvanceGuideEndsBeforeTheLessonLoads()
    {
        EnterMain(PlayerData.Flags.PF_Director_Advance);
        Click(Mask);
        Click(Mask);
        Click("MainOptions/Option06");
        Click("MainPanel/VI_Setting/Menu(Clone)/ScrollView/Table/Tutorial");
        Assert.Contains("Here it is. Sign up whenever you want", Screen);
        Assert.DoesNotContain("[scene] Tutorial", Screen);
        Click(Mask);
        Assert.Contains("advanced trainings are optional", Screen);
        Assert.DoesNotContain("[scene] Tutorial", Screen);
        Click(Mask);
        Assert.Contains("[scene] Tutorial", Screen);
    }

    // Follows the steps the guide has printed since the last one followed: a click inside the
    // hole, or a tap on the mask; stops where the guide prints no new step.
    void FollowSteps()
    {
        Regex step = new Regex(@"Guide: (click inside the hole \((?<go>[^,\n]*?)(, [^\n]*)?\)|.*tap the mask \((?<go>[^\n]*)\) to go on)$", RegexOptions.Multiline);
        for (Match last; (last = step.Matches(Screen.Substring(m_followed)).LastOrDefault()) != null;)
        {
            m_followed = Screen.Length;
            Click(last.Groups["go"].Value);
        }
    }

    // Each entry into Main starts the first guide whose flag is unset, and only that one, so the
    // next guide begins on a fresh screen (Loot does not find Boss's stage screen).
    [Fact]
    public void EachEntryStartsTheNextGuideOnAFreshScreen()
    {
        EnterMain(PlayerData.Flags.PF_Director_Boss, PlayerData.Flags.PF_Director_Loot);
        Assert.Contains("Guide: Boss", Screen);
        // The flag is kept by the server as soon as the guide starts.
        Assert.True(SavedFlag(PlayerData.Flags.PF_Director_Boss));
        FollowSteps();
        Assert.False(GuideOn);
        Assert.DoesNotContain("Guide: Loot", Screen);

        MainGameRoot.SetPlayerData(null);
        EngineHost.LoadScene("Main");
        EngineHost.RunUntilIdle(60f);
        Assert.Contains("Guide: Loot", Screen);
        FollowSteps();
        Assert.False(GuideOn);
        Assert.DoesNotContain("Cannot find the game object!!", Screen);
        Assert.Empty(EngineHost.Exceptions);

        // With the account as the server keeps it, a third entry runs no guide.
        MainGameRoot.SetPlayerData(null);
        m_screen.GetStringBuilder().Clear();
        EngineHost.LoadScene("Main");
        EngineHost.RunUntilIdle(60f);
        Assert.DoesNotContain("Guide: ", Screen);
    }

    // The jewelry guide's gift is kept by the server, and the next entry's equip guide finds it.
    [Fact]
    public void DrawJewelryGiftIsKeptAndJewelryEquipsIt()
    {
        EnterMain(PlayerData.Flags.PF_Director_Jewelry, PlayerData.Flags.PF_Director_DrawJewelry);
        Assert.Contains("Guide: DrawJewelry", Screen);
        FollowSteps();
        Click("MainPanel/IV_DrawCard/CardDrawer(Clone)/Result/OpenAll");
        FollowSteps();
        Assert.False(GuideOn);
        Assert.NotEmpty(IOExtensions.LoadJsonData<PlayerData>(VirtualServer.GetAccountPath(m_guid)).JewelryCollection.m_jewelryMap);

        MainGameRoot.SetPlayerData(null);
        EngineHost.LoadScene("Main");
        EngineHost.RunUntilIdle(60f);
        FollowSteps();
        Assert.Contains("Jewelry: Ruby Lv1 equipped in slot 0", Screen);
        Assert.DoesNotContain("covers nothing", Screen);
    }

    // The first battle's guide points at the stage row it means, by the path a click takes.
    [Fact]
    public void StartGuidePointsAtItsStageRow()
    {
        EnterMain(PlayerData.Flags.PF_Director_Start);
        FollowSteps();
        Assert.Contains("Guide: click inside the hole (UI Root/MainPanel/I_Level/Chapter(Clone)/ScrollView/Table/StageNode(Clone)#2)", Screen);
        Assert.Equal(103, MainGameRoot.s_gameData.m_stageID);
    }
}
