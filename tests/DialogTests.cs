using UnityEngine;
using Xunit;

public class DialogTests : SceneTest
{
    const string Next = "UI Root/Dialog/Next";

    public DialogTests()
    {
        MainGameRoot.s_lockAutoCombat = false;
    }

    // The stage's battle scene as the stage screen starts it, with auto combat on from the start:
    // nothing is played while the dialog holds the battle.
    void StartStage(int stageID)
    {
        MainGameRoot.s_gameData = new GameData { m_stageID = stageID, m_seed = 1 };
        EngineHost.LoadScene("Battle");
        EngineHost.RunUntilIdle(5);
        Click("Battle/AutoButton");
    }

    // Dialog_04_01: a line, two choices, the chosen branch's battle, its lines after the victory
    // while the result waits, then the result.
    [Fact]
    public void ChoiceLeadsToItsBranchAndTheBattleEndWaitsForTheLinesAfterIt()
    {
        DB_Level.s_stageDataMap[10401].m_casters[1].m_life = 100;
        StartStage(10401);
        string before = News();
        Assert.Contains("Dialog/Left/Text: Help!!!!", before);
        Assert.Contains("Dialog/Options/Option2/Label: It was just a few Nightshades.", before);
        Assert.DoesNotContain("casts", before);

        Click("UI Root/Dialog/Options/Option2");
        string battle = News();
        Assert.Contains("The battle begins", battle);
        Assert.Contains("casts", battle);
        Assert.Contains("Dialog/Left/Text: Boohooooooo", battle);
        Assert.DoesNotContain("You are my hero", battle);
        Assert.DoesNotContain("Result", battle);

        Click(Next);
        Assert.Contains("Dialog/Right/Text: Alright alright.", News());
        Click(Next);
        string end = News();
        Assert.Contains("Battle/Result: Victory", end);
        Assert.Contains("[scene] Main", end);
        Assert.Empty(EngineHost.Exceptions);
    }

    // After a defeat the dialog's lines for the victory are left out: it gives the battle back.
    [Fact]
    public void DefeatEndsTheDialogAndShowsTheResult()
    {
        DB_Level.s_stageDataMap[10401].m_casters[0].m_life = 1;
        StartStage(10401);
        Click("UI Root/Dialog/Options/Option1");
        string end = News();
        Assert.Contains("Battle/Result: Defeat", end);
        Assert.DoesNotContain("You are my hero", end);
        Assert.Empty(EngineHost.Exceptions);
    }

    // Dialog_02_01 only talks: its last tap lets the stage's battle begin.
    [Fact]
    public void TalkOnlyDialogLetsTheBattleBeginWhenItEnds()
    {
        StartStage(10201);
        Assert.Contains("Dialog/Left/Portrait: Char01", News());
        Click(Next);
        Click(Next);
        string talk = News();
        Assert.Contains("Dialog/Left/Portrait: Enemy101", talk);
        Assert.Contains("Watch my Bikja bite you all", talk);
        Assert.DoesNotContain("casts", talk);

        Click(Next);
        string battle = News();
        Assert.Contains("The battle begins", battle);
        Assert.Contains("casts", battle);
        Assert.Matches("Battle/Result: (Victory|Defeat)", battle);
        Assert.False(EngineHost.Click(Next));
        Assert.Empty(EngineHost.Exceptions);
    }

    // Dialog_03_03: a custom action shakes the camera (the UI Root); the next line waits for it.
    [Fact]
    public void CustomActionShakesTheCameraAndTheDialogGoesOnWhenItEnds()
    {
        StartStage(10303);
        Transform uiRoot = GameObject.Find("UI Root").transform;
        Vector3 origin = uiRoot.localPosition;
        Assert.True(EngineHost.Click(Next));
        float start = Time.time;
        bool moved = false;
        while (!m_screen.ToString().Contains("No matter how powerful") && Time.time - start < 5f)
        {
            EngineHost.Step();
            moved |= uiRoot.localPosition.x != origin.x;
        }
        Assert.True(moved);
        // the shake's delay and time
        Assert.True(Time.time - start >= 1f);
        Assert.Equal(origin.x, uiRoot.localPosition.x);
        Assert.Empty(EngineHost.Exceptions);
    }
}
