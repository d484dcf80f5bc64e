using System;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// A player's account as the server sends it.
/// </summary>
public class PlayerData
{
        public uint m_playerID;
        public Guid m_guid;
        public string m_uid;
        public PlatformInfo m_platformInfo;
        // The ids of the stages the player has won.
        public List<int> m_completedStages = new List<int>();
        // The player's characters and the one that goes into battle.
        public List<CharacterData> m_characters = new List<CharacterData>();
        public short m_currentCharacterID;
        public int m_gold;
        // What the stages' energy costs are paid from (DB_Curve); a level-up fills it.
        public int m_energy;
        // When the server last counted the energy that comes back over time (UTC).
        public DateTime m_energyTime;
        public int m_stone;
        // card id -> how many the player owns
        public Dictionary<int, int> m_cardCollection = new Dictionary<int, int>();
        public JewelryData m_jewelryCollection = new JewelryData();
        // The growth of each character the player has unlocked, by character id.
        public Dictionary<short, CharacterIDData> m_characterIDData = new Dictionary<short, CharacterIDData>();
        public List<CharacterPackData> m_friendList = new List<CharacterPackData>();
        public PvPData m_pvpData = new PvPData();

        [JsonIgnore]
        public uint PlayerID { get { return m_playerID; } }

        [JsonIgnore]
        public Guid PlayerGuid { get { return m_guid; } }

        // The device the account was last used on.
        [JsonIgnore]
        public string PlayerUid { get { return m_uid; } set { m_uid = value; } }

        [JsonIgnore]
        public PlatformInfo PlatformInfo { get { return m_platformInfo; } }

        [JsonIgnore]
        public JewelryData JewelryCollection { get { return m_jewelryCollection; } }

        [JsonIgnore]
        public Dictionary<short, CharacterIDData> CharacterIDData { get { return m_characterIDData; } }

        [JsonIgnore]
        public List<CharacterData> CharacterDataList { get { return m_characters; } }

        [JsonIgnore]
        public CharacterData CurrentCharacter { get { return GetCurrentCharacter(); } }

        [JsonIgnore]
        public CharacterIDData CurrentCharacterIDData { get { return GetCharacterIDData(m_currentCharacterID); } }

        // The arena defender.
        [JsonIgnore]
        public CharacterData FightingCharacterData { get { return m_characters.Find(c => c.TID == m_pvpData.FightCharTID); } }

        [JsonIgnore]
        public CharacterIDData FightingCharacterIDData { get { return GetCharacterIDData(m_pvpData.FightCharTID); } }

        [JsonIgnore]
        public List<CharacterPackData> FriendList { get { return m_friendList; } }

        CharacterIDData GetCharacterIDData(short id)
        {
                CharacterIDData data;
                m_characterIDData.TryGetValue(id, out data);
                return data;
        }

        public void SetDefender(short tid)
        {
                m_pvpData.FightCharTID = tid;
        }

        public int GetCardCount(int cardID)
        {
                int count;
                m_cardCollection.TryGetValue(cardID, out count);
                return count;
        }

        public void AddCard(int cardID)
        {
                m_cardCollection[cardID] = GetCardCount(cardID) + 1;
        }

        /// <summary>
        /// Returns true when the platform info changed, so that it must be sent to the server.
        /// </summary>
        public bool SetPlatformInfo(PlatformInfo.Platform platform, string deviceModel, string operatingSystem, bool notification, Settings.Language language)
        {
                if(m_platformInfo != null
                   && m_platformInfo.m_platform == platform
                   && m_platformInfo.m_deviceModel == deviceModel
                   && m_platformInfo.m_operatingSystem == operatingSystem
                   && m_platformInfo.m_notification == notification
                   && m_platformInfo.m_language == language)
                        return false;

                m_platformInfo = new PlatformInfo();
                m_platformInfo.m_platform = platform;
                m_platformInfo.m_deviceModel = deviceModel;
                m_platformInfo.m_operatingSystem = operatingSystem;
                m_platformInfo.m_notification = notification;
                m_platformInfo.m_language = language;
                return true;
        }

        /// <summary>
        /// The character that goes into battle; null when the player has none.
        /// </summary>
        public CharacterData GetCurrentCharacter()
        {
                foreach(CharacterData character in m_characters)
                        if(character.ID == m_currentCharacterID)
                                return character;
                return null;
        }

        /// <summary>
        /// Makes a character of DB_Character the player's, at level 1 with its default name.
        /// </summary>
        public void UnlockCharacter(short id)
        {
                if(m_characterIDData.ContainsKey(id))
                        return;
                m_characterIDData[id] = new CharacterIDData { ID = id };
                m_characters.Add(new CharacterData { ID = id, Nickname = DB_Character.CharacterMap[id].m_name });
        }

        /// <summary>
        /// The character that goes into battle from now on; false when the player does not own it.
        /// </summary>
        public bool SwitchCharacter(short id)
        {
                if(!m_characterIDData.ContainsKey(id))
                        return false;
                m_currentCharacterID = id;
                return true;
        }

        /// <summary>
        /// What the player has been through. The screen guides (PF_Director_*) are offered in
        /// this order, each until its flag is set.
        /// </summary>
        public enum Flags
        {
                PF_Tutorial_Basic_Complete,
                PF_Director_Start,
                PF_Director_Talent,
                PF_Director_Deck,
                PF_Director_Draw,
                PF_Director_DrawJewelry,
                PF_Director_Jewelry,
                PF_Director_Boss,
                PF_Director_Loot,
                PF_Director_Arena,
                PF_Director_Reinforce,
                PF_Director_Character,
                PF_Director_Chat,
                PF_Director_Collection,
                PF_Director_Advance,
                PF_Director_Wheel,
                PF_Director_Dead1,
                PF_Director_Dead2
        }

        public List<Flags> m_flags = new List<Flags>();

        public bool HasFlag(Flags flag)
        {
                return m_flags.Contains(flag);
        }

        public void SetFlag(Flags flag)
        {
                if(!HasFlag(flag))
                        m_flags.Add(flag);
        }
}
