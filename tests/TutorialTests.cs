using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TutorialTests : SceneTest
{
    const string Mask = "MaskTool";

    public TutorialTests()
    {
        MainGameRoot.SetPlayerData(new PlayerData());
    }

    static string Card(int index) { return "Board/Icon_Player/Hand/Card" + index; }

    // Plays the lesson of the Tutorial scene as its screen asks: a click inside each hole, a tap on
    // the mask for each waiting step, and, where the player plays on, the first card of the hand
    // used; until the battle shows its result and the next scene loads. Returns the whole screen.
    string PlayLesson()
    {
        EngineHost.LoadScene("Tutorial");
        EngineHost.RunUntilIdle(60);
        string text = "";
        for (int guard = 0; guard < 400; guard++)
        {
            string news = News();
            text += news;
            if (Regex.IsMatch(text, @"Battle/Result: \w+[\s\S]*\[scene\]"))
                return text;
            string[] asks = news.Split('\n').Where(l => l.StartsWith("[log] Tutorial:")).ToArray();
            string ask = asks.Length > 0 ? asks[asks.Length - 1] : "";
            Match hole = Regex.Match(ask, @"click inside the hole \(([^(;]+?)( \(|;|$)");
            if (hole.Success && hole.Groups[1].Value.StartsWith("the area"))
                Click(Regex.Match(ask, @"\): ([^,;)]+)").Groups[1].Value);
            else if (hole.Success && EngineHost.FindActive(hole.Groups[1].Value) != null)
                Click(hole.Groups[1].Value);
            else if (ask.Contains("tap the mask") || hole.Success)
                Click(Mask);
            else
            {
                // Free play (or the lesson is over): use the first card, zoomed then used.
                Click(Card(0));
                Click(Card(0));
            }
        }
        return text + News();
    }

    static int Count(string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }

    void Completed(int lessons)
    {
        for (int i = 0; i < lessons; i++)
            MainGameRoot.s_playerData.m_completedStages.Add(100001 + i);
        if (lessons >= Tutorial_Base.BASIC_LESSONS)
            MainGameRoot.s_playerData.SetFlag(PlayerData.Flags.PF_Tutorial_Basic_Complete);
    }

    // Each lesson plays to its end: every awaited battle event is reached and given back, the
    // rival is beaten, and the next lesson (or Main) follows.
    void AssertLesson(string screen, string speaker, int waits, string nextScene)
    {
        Assert.Empty(EngineHost.Exceptions);
        Assert.Contains("[sprite] MaskTool/Speaker: " + speaker, screen);
        Assert.Equal(waits, Count(screen, "Tutorial: the battle holds at"));
        Assert.Contains("Tutorial: the lesson's steps are over", screen);
        Assert.Contains("Battle/Result: Victory", screen);
        Assert.Contains("[scene] " + nextScene, screen.Substring(screen.IndexOf("Battle/Result")));
    }

    [Fact]
    public void Lesson0TeachesCastingAndLeadsToLesson1()
    {
        string screen = PlayLesson();
        AssertLesson(screen, "Mico", 8, "Tutorial");
        Assert.Contains("Player casts Fire Bolt", screen);
        Assert.Contains("Player cycles Lightning Strike", screen);
        Assert.Contains(100001, MainGameRoot.s_playerData.m_completedStages);
    }

    [Fact]
    public void Lesson1TeachesCreaturesAndTheGraveyard()
    {
        Completed(1);
        string screen = PlayLesson();
        AssertLesson(screen, "Duken", 7, "Tutorial");
        Assert.Contains("Tutorial: the battle holds at BE_PreChangePlace", screen);
    }

    // The last basic lesson completes the basic training: the flag, the reward, an account on the
    // server stand-in with its id saved on the device, and the Main scene.
    [Fact]
    public void Lesson2CompletesTheBasicTrainingIntoMain()
    {
        Completed(2);
        string screen = PlayLesson();
        AssertLesson(screen, "Duken", 6, "Main");
        PlayerData player = MainGameRoot.s_playerData;
        Assert.True(player.HasFlag(PlayerData.Flags.PF_Tutorial_Basic_Complete));
        DB_Curve.GetTutorialReward(out int gold, out int stone);
        Assert.Equal(gold, player.m_gold);
        Assert.Equal(stone, player.m_stone);
        IDPair id = IOExtensions.LoadJsonData<IDPair>(MainGameRoot.GetPlayerDataPath());
        Assert.Equal(player.PlayerGuid, id.m_guid);
        PlayerData account = ServerFactory.GetServer().RequestOldPlayerData(id.m_guid, true);
        Assert.True(account.HasFlag(PlayerData.Flags.PF_Tutorial_Basic_Complete));
    }

    // The advanced lessons start from the settings menu's Tutorial entry of the Main scene.
    [Fact]
    public void Lesson3StartsFromTheSettingsMenu()
    {
        Completed(3);
        EngineHost.LoadScene("Main");
        EngineHost.RunUntilIdle(10);
        Click("UI Root/MainOptions/Option06");
        Click("UI Root/MainPanel/VI_Setting/Menu(Clone)/ScrollView/Table/Tutorial");
        Assert.Contains("[scene] Tutorial", News());
        Assert.Equal(100004, MainGameRoot.s_gameData.m_stageID);
        string screen = PlayLesson();
        AssertLesson(screen, "Duken", 2, "Tutorial");
        // The card with no cycle mark, used short of mana, is banished: no mana, one card in the nether.
        Assert.Contains("[label] CasterInfo/Icon_Player/Icon_Nether/Count: 1", screen);
    }

    [Fact]
    public void Lesson4TeachesTrapsAndRituals()
    {
        Completed(4);
        AssertLesson(PlayLesson(), "Duken", 5, "Tutorial");
    }

    [Fact]
    public void Lesson5IsAGroupBattleWithTwoShakes()
    {
        Completed(5);
        string screen = PlayLesson();
        AssertLesson(screen, "BlackMan05", 6, "Main");
        Assert.Contains("[sprite] MaskTool/Speaker: Soldier01", screen);
    }

    // At an awaited event the battle holds (the rival's turn does not go on) until the give-back.
    [Fact]
    public void AnAwaitedEventHoldsTheBattleUntilItIsGivenBack()
    {
        EngineHost.LoadScene("Tutorial");
        EngineHost.RunUntilIdle(60);
        foreach (string path in new[] { Mask, Mask, Mask, Card(1), Card(1), Mask, Card(3), Mask, Mask, Mask, Card(3), Mask, Mask, Mask, Mask, Mask, Card(1), Mask, Mask, Card(1) })
            Click(path);
        News();
        // Held at the rival's first BE_PostBeginTurn: "Now it's my turn!"
        Click(Mask);
        string held = News();
        Assert.Contains("holds at BE_PostBeginTurn", held);
        Assert.True(Tutorial_Base.Holds());
        EngineHost.Wait(10);
        EngineHost.RunUntilIdle(10);
        Assert.DoesNotContain("Mico casts", News());
        Click(Mask);
        string given = News();
        Assert.Contains("Mico casts", given);
        Assert.Contains("Round 2: Player's turn", given);
    }

    // A click outside the hole does nothing: the card is not zoomed and the lesson stays.
    [Fact]
    public void AClickOutsideTheHoleDoesNothing()
    {
        EngineHost.LoadScene("Tutorial");
        EngineHost.RunUntilIdle(60);
        Click(Mask);
        Click(Mask);
        Click(Mask);
        News();
        Click(Card(0));
        string screen = News();
        Assert.Contains("the mask holds this touch back", screen);
        Assert.Null(InputManager.GetZoomed());
        Click(Card(1));
        Assert.Equal("Fire Bolt", InputManager.GetZoomed().m_card.GetProperty().m_name);
    }

    // A lesson locks auto combat for its own battle only: the next stage battle takes it.
    [Fact]
    public void TheNextBattleAfterALessonTakesAutoCombat()
    {
        EngineHost.LoadScene("Tutorial");
        EngineHost.RunUntilIdle(5);
        MainGameRoot.s_gameData = new GameData { m_stageID = 101, m_seed = 1 };
        EngineHost.LoadScene("Battle");
        EngineHost.RunUntilIdle(1);
        Click("Battle/AutoButton");
        Assert.Contains("[log] Auto combat on", News());
    }
}
