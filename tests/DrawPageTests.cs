using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The draw page (MainPanel/IV_DrawCard): packs, the draw on the server stand-in, the reveal.
public class DrawPageTests : MainSceneTest
{
    const string Drawer = "UI Root/MainPanel/IV_DrawCard/CardDrawer(Clone)/";

    void OpenDrawPage()
    {
        StartMain();
        Click("UI Root/MainOptions/Option04");
    }

    [Fact]
    public void ADrawIsChargedAddedAndRevealedCardByCard()
    {
        OpenDrawPage();
        Assert.Contains(Drawer + "Draw/Silver/Name: Silver Scroll Package", Screen);
        Assert.Contains("Discount/Price: [gold]500", Screen);

        Click(Drawer + "Draw/Silver/Button");

        PlayerData account = ServerAccount(m_account.PlayerGuid);
        Assert.Equal(2000, account.m_gold);
        Assert.Equal(5, account.m_cardCollection.Values.Sum());
        Assert.Equal(2000, MainGameRoot.s_playerData.m_gold);
        Assert.Contains(Drawer + "Wallet/Gold: [gold]2000", Screen);
        Assert.Equal(5, Find(Drawer + "Result/Grid").childCount);

        // The first click turns the card with its rarity's effect; the next opens its detail.
        Click(Drawer + "Result/Grid/Anchor0");
        Assert.Contains("Effect Prefabs/Effect/UI/OpenCard", Screen);
        Assert.True(Find(Drawer + "Result/Grid/Anchor0").GetComponent<Sprite_CardAnchor>().m_opened);
        Assert.False(Find(Drawer + "Result/Confirm").gameObject.activeSelf);
        Click(Drawer + "Result/Grid/Anchor0");
        Assert.NotNull(Find("UI Root/CardDetail(Clone)"));
        Click("UI Root/CardDetail(Clone)");

        // A long press opens the detail too.
        Click(Drawer + "Result/OpenAll");
        GameObject last = Find(Drawer + "Result/Grid/Anchor4").gameObject;
        last.SendMessage("OnPress", true);
        EngineHost.Wait(1f);
        last.SendMessage("OnPress", false);
        Run();
        Assert.NotNull(Find("UI Root/CardDetail(Clone)"));

        // Done: the drawer is built afresh.
        Click(Drawer + "Result/Confirm");
        Assert.True(Find(Drawer + "Draw").gameObject.activeSelf);
    }

    [Fact]
    public void APackThePlayerCannotPayForIsRefused()
    {
        OpenDrawPage();
        Click(Drawer + "Draw/Golden/Button");
        Assert.Contains("You don't have enough power stones for Golden Scroll Package.", Screen);
        Click("MessageDialog(Clone)/OK");

        // A pack priced in real money is not paid by the server stand-in.
        Click(Drawer + "Draw/Royal/Button");
        Assert.Contains("The purchase of Royal Scroll Chest was not paid.", Screen);

        PlayerData account = ServerAccount(m_account.PlayerGuid);
        Assert.Equal(20, account.m_stone);
        Assert.Empty(account.m_cardCollection);
        Assert.Equal(0, Find(Drawer + "Result/Grid").childCount);
    }

    [Fact]
    public void AGemPackDrawsFivePiecesIntoTheCollection()
    {
        OpenDrawPage();
        Click(Drawer + "Tab/Jewelry");
        Click(Drawer + "Draw/Parcel/Button");

        PlayerData account = ServerAccount(m_account.PlayerGuid);
        Assert.Equal(10, account.m_stone);
        // Two pieces before, five drawn.
        Assert.Equal(7, account.JewelryCollection.m_jewelryMap.Values.Sum());

        Click(Drawer + "Result/Grid/Anchor0");
        Click(Drawer + "Result/Grid/Anchor0");
        Assert.NotNull(Find("UI Root/PassiveDetail(Clone)"));
    }

    [Fact]
    public void EachCardIsDrawnFromThePoolPartOfTheRarityTheWeightsPick()
    {
        // The copper pack weighs common only, though its pool holds rarer cards too.
        Save(m_account);
        for (int i = 0; i < 10; i++)
            foreach (int id in ServerFactory.GetServer().DrawCards(m_account.PlayerGuid, 3))
                Assert.Equal(CardRarity.CR_Common, DB_Card.GetPropertyFieldByID(id).m_rarity);
        Assert.Equal(1000, ServerAccount(m_account.PlayerGuid).m_gold);
    }
}
