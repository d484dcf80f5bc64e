/*
 * Keeps the shop's goods in four static lists, one per GoodsType. They are filled from JSON,
 * either from a file on disk (optionally passed through DataPackage.DeCryptData) or from a bundled
 * resource. Each GoodsField holds an item, prices in several currencies, an image and time rules:
 * IsAvailable checks its time windows and then its RegularTime, and GetDiscount picks the first
 * discount whose window holds the time. Lookups scan a list for a matching m_id, and GenerateID
 * keeps drawing random ids until one is free in the chosen list. The lists start empty, so load
 * them before any lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;
using Newtonsoft.Json;

public class ImageObject
{
    public string m_spriteName;
    public float m_positionX;
    public float m_positionY;
    public int m_width;
    public int m_height;

    public ImageObject() { }

    /// <summary>
    /// string.Copy throws ArgumentNullException on a null m_spriteName. The other fields are value
    /// types and copy directly.
    /// </summary>
    public ImageObject Clone()
    {
        ImageObject clone = new ImageObject();

        clone.m_spriteName  = string.Copy(m_spriteName);
        clone.m_positionX   = m_positionX;
        clone.m_positionY   = m_positionY;
        clone.m_width       = m_width;
        clone.m_height      = m_height;

        return clone;
    }
}

public class GoodsField
{
    public int m_id;

    public Attachment   m_item;

    public int          m_priceGold;
    public int          m_priceStone;
    public int          m_priceHonor;
    public float        m_priceMoney;
    public ActivityCoin m_activityCoin;

    public ImageObject  m_imageObject;

    public RegularTime m_regularTime;

    /// <summary>
    /// Stays -1 until something sets it; ServerReplace never changes it.
    /// </summary>
    public int m_serverDefinedIndex = -1;

    /// <summary>
    /// A half-open window: IsAvailable accepts begin &lt;= time &lt; end. Because both defaults are
    /// equal, an unset window holds no time at all.
    /// </summary>
    public class TimeLimit
    {
        public DateTime m_beginTime = TimeUtility.StandardDateTime;
        public DateTime m_endTime = TimeUtility.StandardDateTime;
    }

    public List<TimeLimit> m_timeLimitList = new List<TimeLimit>();

    /// <summary>
    /// Discount and bonus are absolute amounts, not rates. With m_discount 20,
    /// GetDiscountValue(100f) gives 80. The int overload truncates first, so m_discount 2.7 turns
    /// 100 into 98. Bonus is added the same way.
    /// </summary>
    public class DiscountDefinition
    {
        public float m_discount;
        public float m_bonus;

        public DateTime m_beginTime = TimeUtility.StandardDateTime;
        public DateTime m_endTime = TimeUtility.FinalDateTime;

        public float GetDiscountValue(float val)
        {
            return (val - m_discount);
        }

        public int GetDiscountValue(int val)
        {
            return (val - (int)m_discount);
        }

        public float GetBonusValue(float val)
        {
            return (val + m_bonus);
        }

        public int GetBonusValue(int val)
        {
            return (val + (int)m_bonus);
        }
    }

    public List<DiscountDefinition> m_discountList = new List<DiscountDefinition>();
    
    public GoodsField() { }
    /// <summary>
    /// Uses UtcNow, so stored windows are compared as UTC times.
    /// </summary>
    public bool IsAvailable() { return IsAvailable(DateTime.UtcNow); }
    public bool IsAvailable(DateTime time)
    {
        // An empty window list means no time limit. Otherwise the time must fall inside at least
        // one window.
        bool result = (m_timeLimitList.Count == 0);
        foreach (TimeLimit limit in m_timeLimitList)
        {
            if (time >= limit.m_beginTime && time < limit.m_endTime)
            {
                result = true;
                break;
            }
        }

        if (!result)
            return false;

        // Passing the windows is not enough: if a RegularTime is present, it must also allow the
        // time.
        if (m_regularTime != null && !m_regularTime.IsAvailable(time))
        {
            return false;
        }

        return result;
    }

    public DiscountDefinition GetDiscount() { return GetDiscount(DateTime.UtcNow); }
    public DiscountDefinition GetDiscount(DateTime time)
    {
        // List order decides overlaps: the first entry whose window contains the time wins. Null
        // means no discount applies.
        foreach (var discount in m_discountList)
        {
            if (TimeUtility.IsContain(time, discount.m_beginTime, discount.m_endTime))
            {
                return discount;
            }
        }

        return null;
    }

    // This interface maintains <m_serverDefinedIndex>
    public void ServerReplace(GoodsField newField)
    {
        // Only the item, prices, coin, image and discounts are taken over. m_id,
        // m_serverDefinedIndex, m_timeLimitList and m_regularTime keep this instance's values.
        // Reference fields such as m_discountList now share newField's objects.
        m_item              = newField.m_item;
        m_priceGold         = newField.m_priceGold;
        m_priceStone        = newField.m_priceStone;
        m_priceHonor        = newField.m_priceHonor;
        m_priceMoney        = newField.m_priceMoney;
        m_activityCoin      = newField.m_activityCoin;
        m_imageObject       = newField.m_imageObject;
        m_discountList      = newField.m_discountList;
    }
}

public class DB_Goods {
    
    public DB_Goods() { }

    /// <summary>
    /// Shape of the goods JSON. A key missing from the text leaves its list null, and the loaders
    /// then keep the cleared list.
    /// </summary>
    public class GoodsLists
    {
        public List<GoodsField> m_stone;
        public List<GoodsField> m_general;
        public List<GoodsField> m_honor;
        public List<GoodsField> m_activity;
    }

    public enum GoodsType
    {
        Stone,
        General,
        Honor,
        Activity
    }

    #region All Goods
        private static List<GoodsField> s_goodsListStone = new List<GoodsField>();
        private static List<GoodsField> s_goodsListGeneral = new List<GoodsField>();
        private static List<GoodsField> s_goodsListHonor = new List<GoodsField>();
        private static List<GoodsField> s_goodsListActivity = new List<GoodsField>();

        public static List<GoodsField> GoodsListStone
        {
            get { return s_goodsListStone; }
        }

        public static List<GoodsField> GoodsListGeneral
        {
            get { return s_goodsListGeneral; }
        }

        public static List<GoodsField> GoodsListHonor
        {
            get { return s_goodsListHonor; }
        }

        public static List<GoodsField> GoodsListActivity
        {
            get { return s_goodsListActivity; }
        }
    #endregion

        public static int GenerateID(GoodsType type)
        {
            // Random.Next returns a non-negative int below int.MaxValue. The id is only checked,
            // not reserved; it counts as taken once a field carrying it is in the list.
            System.Random rng = new System.Random();
            int id = rng.Next();

            var list = GetGoodsList(type);
            // Returns -1 for a value outside the four GoodsType members.
            if (list == null)
                return (-1);

            while (true)
            {
                if (GetGoodsField(list, id) == null)
                {
                    return id;
                }
                else
                {
                    id = rng.Next();
                }
            }
        }

    // Support Data
        public static List<GoodsField> GetGoodsList(GoodsType type)
        {
            switch (type)
            {
                case GoodsType.Stone:
                    return s_goodsListStone;
                case GoodsType.General:
                    return s_goodsListGeneral;
                case GoodsType.Honor:
                    return s_goodsListHonor;
                case GoodsType.Activity:
                    return s_goodsListActivity;
                default:
                    break;
            }

            return null;
        }

    // Normal Data
        public static GoodsData GetGoodsData(GoodsType type, int id)
        {
            var field = GetGoodsField(type, id);
            return (field == null) ? null : GoodsData.BuildGoodsData(field);
        }

        public static GoodsField GetGoodsField(GoodsType type, int id)
        {
            List<GoodsField> list = GetGoodsList(type);

            if (list != null)
                return GetGoodsField(list, id);

            return null;
        }

        /// <summary>
        /// Linear scan that returns the first match, so with duplicate ids the later fields are
        /// unreachable. goodsList must be non-null.
        /// </summary>
        public static GoodsField GetGoodsField(List<GoodsField> goodsList, int id)
        {
            foreach (GoodsField field in goodsList)
            {
                if (field.m_id == id)
                    return field;
            }

            return null;
        }

    #region Initialize DB
        public static string InitializeDB(string path, bool decode = false)
        {
            // When the file is missing, the existing lists are kept and an empty string is
            // returned. Otherwise the returned text is the decrypted JSON when decode is set.
            if (File.Exists(path))
            {
                // Open the stream and read it.
                using FileStream fs = new FileStream(path, FileMode.Open);

                // Clearing happens after the file opens, so a failed open leaves the old data in
                // place. Clear empties the old list objects in place, so lists that callers
                // obtained from the GoodsList properties become empty even when new lists replace
                // the fields.
                UninitializeDB();

                using StreamReader sr = new StreamReader(fs);
                string text = sr.ReadToEnd();
                if (decode)
                {
                    text = DataPackage.DeCryptData(text);
                }
                GoodsLists lists = JsonConvert.DeserializeObject<GoodsLists>(text) ?? new GoodsLists();

                if (lists.m_stone != null)
                    s_goodsListStone = lists.m_stone;

                if (lists.m_general != null)
                    s_goodsListGeneral = lists.m_general;

                if (lists.m_honor != null)
                    s_goodsListHonor = lists.m_honor;

                if (lists.m_activity != null)
                    s_goodsListActivity = lists.m_activity;

                return text;
            }

            return string.Empty;
        }
        
        /// <summary>
        /// Bundled resource load. A missing asset gives an empty string, which deserializes to
        /// null and leaves every list empty. A list absent from the JSON keeps the cleared old
        /// list, as in the file overload.
        /// </summary>
        public static void InitializeDB()
        {
            UninitializeDB();

            // Load file from Assets//Resources//Data//GoodsList.json
            TextAsset rawData = Resources.Load("Data/GoodsList") as TextAsset;
            // Resources.Load takes a path relative to a Resources folder, without the file
            // extension.
            var content = (rawData != null) ? rawData.text : string.Empty;

            GoodsLists lists = JsonConvert.DeserializeObject<GoodsLists>(content) ?? new GoodsLists();

            s_goodsListStone = lists.m_stone ?? s_goodsListStone;
            s_goodsListGeneral = lists.m_general ?? s_goodsListGeneral;
            s_goodsListHonor = lists.m_honor ?? s_goodsListHonor;
            s_goodsListActivity = lists.m_activity ?? s_goodsListActivity;
        }

        public static void UninitializeDB()
        {
            s_goodsListActivity.Clear();
            s_goodsListGeneral.Clear();
            s_goodsListHonor.Clear();
            s_goodsListStone.Clear();
        }

        /// <summary>
        /// Renumbers by position starting at 1: three fields get ids 1, 2 and 3. This replaces any
        /// earlier ids, including random ones from GenerateID.
        /// </summary>
        public static void RenewID(List<GoodsField> list)
        {
            for (int i=0; i<list.Count; i++)
            {
                list[i].m_id = i + 1;
            }
        }
    #endregion
}
