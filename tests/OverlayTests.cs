using System.Linq;
using UnityEngine;
using Xunit;

public class OverlayTests : SceneTest
{
    const int ShockLight = 1, EssenceOfNature = 4, EarthShield = 72, FrozenField = 83;

    // The Battle scene of a stage where the player (100 mana) and the rival hold Shock Lights.
    void LoadBattle(int playerCard = ShockLight)
    {
        StageData stage = BattleTests.Stage(BattleTests.Slot(true, 0, 600, 100, Enumerable.Repeat(playerCard, 10).ToArray()),
                                            BattleTests.Slot(false, 1, 500, 0, Enumerable.Repeat(ShockLight, 10).ToArray()));
        DB_Level.s_stageDataMap[stage.m_id] = stage;
        MainGameRoot.s_gameData = new GameData { m_stageID = stage.m_id, m_seed = 1 };
        EngineHost.LoadScene("Battle");
        EngineHost.RunUntilIdle(1);
    }

    // A click zooms the card, a second one uses it.
    void Use(string card)
    {
        for (int i = 0; i < 2; i++)
        {
            EngineHost.Click("Board/Icon_Player/Hand/" + card);
            EngineHost.Wait(InputManager.TransitionTime + 0.05f);
        }
    }

    // A cast shows the caster's mana and action losses and the target's life loss (with its sound),
    // a cycle the mana gain, each under its caster's HUD with its sign and side.
    [Fact]
    public void SCTShowsEveryCasterChange()
    {
        LoadBattle();
        Use("Card0");
        Use("Card0");
        string screen = m_screen.ToString();
        Assert.Contains("CasterInfo/Icon_Player/SCT/PlayerMana/ManaLose_Ally: -100", screen);
        Assert.Contains("CasterInfo/Icon_Player/SCT/PlayerAction/ActionLose_Ally: -100", screen);
        Assert.Contains("CasterInfo/Icon_Enemy0/SCT/PlayerLife/HealthLose_Enemy: -120\n[sound] 01_Main/HPLose", screen.Replace("\r", ""));
        Assert.Contains("CasterInfo/Icon_Player/SCT/PlayerMana/ManaGain_Ally: +100", screen);
        Assert.Empty(EngineHost.Exceptions);
    }

    // A permanent's Absorb shows on its card while it works; a seal shows while attached and
    // stops the Absorb meanwhile; both go when they end.
    [Fact]
    public void StatusVisualsFollowSealsAndPassives()
    {
        LoadBattle();
        Caster rival = BattleRoot.s_battleHandler.m_battleController.GetCasters()[1];
        Card shield = BattleRoot.s_battleHandler.SummonPermanent(rival, EarthShield, null);
        EngineHost.Wait(0.1f);
        Transform front = BattleRoot.GetScript(shield).transform.Find("Anchor/CardFront");
        Assert.NotNull(front.Find("Absorb(Clone)"));

        SealEffect seal = new SealEffect(shield);
        seal.SetTarget(shield);
        EngineHost.Wait(0.1f);
        Assert.NotNull(front.Find("Seal(Clone)"));
        Assert.Null(front.Find("Absorb(Clone)"));

        seal.Dispose();
        EngineHost.Wait(0.1f);
        Assert.Null(front.Find("Seal(Clone)"));
        Assert.NotNull(front.Find("Absorb(Clone)"));
        Assert.Contains("Ground/Card0/Anchor/CardFront/Seal(Clone): off", m_screen.ToString());
        Assert.Empty(EngineHost.Exceptions);
    }

    // A resumed battle replays its steps once the overlays listen, so a replayed Earth Shield shows
    // its Absorb as it did.
    [Fact]
    public void AResumedBattleShowsItsVisuals()
    {
        MainGameRoot.s_recoverStep = new System.Collections.Generic.List<int[]> { new[] { 0, 0 } };
        LoadBattle(EarthShield);
        Assert.Contains("Ground/Card0/Anchor/CardFront/Absorb(Clone): on", m_screen.ToString());
    }

    // The same object attached twice to one card keeps one visual.
    [Fact]
    public void AVisualIsNotStackedTwiceOnACard()
    {
        LoadBattle();
        Caster rival = BattleRoot.s_battleHandler.m_battleController.GetCasters()[1];
        Card shield = BattleRoot.s_battleHandler.SummonPermanent(rival, EarthShield, null);
        SealEffect seal = new SealEffect(shield);
        seal.SetTarget(shield);
        BattleRoot.s_battleHandler.TriggerEvent(BattleEventType.BE_Object_OnAttached, shield, new BattleEventDesc_AttachObject(seal));
        EngineHost.Wait(0.1f);
        Transform front = BattleRoot.GetScript(shield).transform.Find("Anchor/CardFront");
        Assert.Equal(1, Enumerable.Range(0, front.childCount).Count(i => front.GetChild(i).name == "Seal(Clone)"));
    }

    // The player (100 mana) holds Essences of Nature (cost 150, worth 120), and the rival has
    // Frozen Field in play.
    void LoadBattleWithRivalTrap()
    {
        LoadBattle(EssenceOfNature);
        BattleRoot.s_battleHandler.SummonPermanent(BattleRoot.s_battleHandler.m_battleController.GetCasters()[1], FrozenField, null);
        EngineHost.RunUntilIdle(1);
    }

    // A rival's trap in play zooms as its board face shows it: "Trap", no name, no description.
    [Fact]
    public void ARivalsTrapInPlayZoomsFaceDown()
    {
        LoadBattleWithRivalTrap();
        EngineHost.Click("Board/Icon_Enemy0/Ground/Card0");
        string screen = m_screen.ToString();
        Assert.Contains("[label] Input Manager/Frame/Title: Trap", screen);
        Assert.DoesNotContain("Frame/Title: Frozen Field", screen);
        Assert.DoesNotContain(DB_Card.s_cardMap[FrozenField].m_description, screen);
    }

    // A cycle the trap blocks prints as failed.
    [Fact]
    public void ABlockedCyclePrintsAsFailed()
    {
        LoadBattleWithRivalTrap();
        Use("Card0");
        Assert.Contains("[log] Player cycles Essence of Nature (failed)", m_screen.ToString());
    }
}
