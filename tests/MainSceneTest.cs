using System;
using UnityEngine;
using Xunit;

// The Main scene as the host builds it, on the server stand-in, with a fresh save folder and a
// saved account of two characters, gold, stones and two pieces of jewelry, that has seen the guides.
public abstract class MainSceneTest : SceneTest
{
    protected const int MedalKey = (1 << 16) | 1;
    protected readonly PlayerData m_account;

    protected MainSceneTest()
    {
        Sprite_Rank.s_lastRequest = Sprite_Rank.s_lastRequestRanking = TimeUtility.StandardDateTime;
        Sprite_Rank.s_arenaDefenserCache = Sprite_Rank.s_rankingCache = null;

        m_account = NewAccount(7, "Ayla");
        m_account.m_characters.Add(new CharacterData { ID = 2, Nickname = "Brann" });
        m_account.m_characterIDData[2] = new CharacterIDData { ID = 2 };
        m_account.m_gold = 5000;
        m_account.m_stone = 20;
        m_account.JewelryCollection.AddJewelry(MedalKey);
        m_account.JewelryCollection.AddJewelry((2 << 16) | 1);
        // Every guide has been seen, so none runs over these screens.
        foreach (PlayerData.Flags flag in Enum.GetValues(typeof(PlayerData.Flags))) m_account.SetFlag(flag);
        IOExtensions.SaveJsonData(MainGameRoot.GetPlayerDataPath(), new IDPair { m_playerID = 7, m_version = MainGameRoot.s_version, m_guid = m_account.PlayerGuid });
    }

    protected static PlayerData NewAccount(uint id, string name)
    {
        PlayerData account = new PlayerData { m_playerID = id, m_guid = Guid.NewGuid(), m_currentCharacterID = 1, m_energy = 20, m_energyTime = DateTime.UtcNow };
        account.m_characters.Add(new CharacterData { ID = 1, Nickname = name });
        account.m_characterIDData[1] = new CharacterIDData { ID = 1 };
        account.m_pvpData.m_score = 1000;
        return account;
    }

    protected static void Save(PlayerData account)
    {
        IOExtensions.SaveJsonData(VirtualServer.GetAccountPath(account.PlayerGuid), account);
    }

    protected static PlayerData ServerAccount(Guid guid)
    {
        return IOExtensions.LoadJsonData<PlayerData>(VirtualServer.GetAccountPath(guid));
    }

    protected void StartMain()
    {
        Save(m_account);
        EngineHost.LoadScene("Main");
        Run();
    }

    // A click on the index-th child of the object at path (rows of the same name).
    protected void ClickChild(string path, int index)
    {
        UICamera.Notify(Find(path).GetChild(index).gameObject, "OnClick", null);
        Run();
    }

    // An object by its path from a scene root, inactive ones too.
    protected static Transform Find(string path)
    {
        int slash = path.IndexOf('/');
        return GameObject.Find(path.Substring(0, slash)).transform.Find(path.Substring(slash + 1));
    }
}
