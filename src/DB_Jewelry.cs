/*
 * Loads jewelry definitions from JSON into a map keyed by short id, from a file (optionally
 * decrypted through DataPackage) or from a bundled resource. After each load it builds a
 * JewelryDrawer over all loaded fields. JewelryField holds the stats and rules for one piece,
 * including a race bitmask and element-based feeding. Lookups go by name or by an integer seed
 * reduced to a key index.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Newtonsoft.Json;

public class JewelryField
{
    public short          m_id;
    public string         m_name;
    public short          m_group;
    public short          m_raceID;
    public string         m_description;
    public CardElement    m_element;
    public CardRarity     m_rarity;
    public short          m_star;
    public bool           m_levelable;
    public bool           m_upgradeable;
    public List<short>    m_upgradeItem       = new List<short>();
    public short          m_upgradeID;
    /// <summary>
    /// One bit per race id. The int.MaxValue default sets bits 0 to 30, so every race id in that
    /// range matches.
    /// </summary>
    public int            m_raceMask          = int.MaxValue;
    public short          m_probability       = 100;
    public float          m_expMul;

    public PassiveSlot    m_equipSlot;

    public List<Attribute> m_attrList = new List<Attribute>();

    public string         m_resourceName;

    public JewelryField () { }

    /// <summary>
    /// Copies everything except m_id and m_probability, which keep this instance's values. The
    /// lists are new, and Attribute is a struct, so its entries copy by value. string.Copy throws
    /// if any of the three copied strings is null.
    /// </summary>
    public void CloneDataFrom(JewelryField field)
    {
        m_name              = string.Copy(field.m_name);
        m_element           = field.m_element;
        m_group             = field.m_group;
        m_raceID            = field.m_raceID;
        m_description       = string.Copy(field.m_description);
        m_rarity            = field.m_rarity;
        m_star              = field.m_star;
        m_levelable         = field.m_levelable;
        m_upgradeable       = field.m_upgradeable;
        m_upgradeID         = field.m_upgradeID;
        m_expMul            = field.m_expMul;
        m_equipSlot         = field.m_equipSlot;
        m_upgradeItem       = new List<short>(field.m_upgradeItem);
        m_raceMask          = field.m_raceMask;
        m_attrList          = new List<JewelryField.Attribute>(field.m_attrList);
        m_resourceName      = string.Copy(field.m_resourceName);
    }

    public static short GetJewelryRaceCount()
    {
        return 7;
    }

    public static string ConvertJewelryIDToString(short id)
    {
        switch (id)
        {
            case 1: return "Ring";
            case 2: return "Bracer";
            case 3: return "Necklace";
            case 4: return "Combination";
            case 5: return "Upgrade";
            case 6: return "Emblem";
            default: return string.Empty;
        }
    }

    /// <summary>
    /// raceID 3 tests bit 1 &lt;&lt; 3, which is 8. C# masks a 32-bit shift count to its low five
    /// bits, so raceID 32 tests bit 0 again.
    /// </summary>
    public bool CheckRaceMatching(short raceID)
    {
        return ((m_raceMask & (1 << raceID)) != 0);
    }

    public bool CanConsume(JewelryField feed)
    {
        // A feed with group 0 is always accepted. Otherwise the two CardElement values must share
        // at least one bit.
        return (feed.m_group == 0) || ((m_element & feed.m_element) != 0);
    }

    public struct Attribute
    {
        public short m_passiveID;
        public float m_mul;
    }
}



public static class DB_Jewelry {

    private static Dictionary<short, JewelryField> s_jewelryMap = new Dictionary<short, JewelryField>();
    public static Dictionary<short, JewelryField> JewelryMap
    {
        get { return s_jewelryMap; }
    }

    private static JewelryDrawer s_cardDrawer = null;
    public static JewelryDrawer CardDrawer
    {
        get { return s_cardDrawer; }
    }

    public static string InitializeDB(string path, bool decode = false) 
	{
        // The map is cleared before the file check, so a missing file leaves it empty and the
        // previous drawer in place.
        UninitializeDB();

        if (File.Exists(path))
        {
            // Open the stream and read it.
            using FileStream fs = new FileStream(path, FileMode.Open);
            
            using StreamReader sr = new StreamReader(fs);
            string text = sr.ReadToEnd();
            if (decode)
            {
                text = DataPackage.DeCryptData(text);
            }
            Dictionary<short, JewelryField> map = JsonConvert.DeserializeObject<Dictionary<short, JewelryField>>(text);

            if (map != null)
                s_jewelryMap = map;

            // The drawer gets a list of the values as they are now. Fields added to or removed
            // from the map later are not in that list.
            s_cardDrawer = new JewelryDrawer(new List<JewelryField>(s_jewelryMap.Values));
            return text;
        }
        return string.Empty;
	}
    
    public static void InitializeDB() 
    {
        UninitializeDB();

        // Load file from Assets//Resources//Data//JewelryData.json
        TextAsset rawData = Resources.Load("Data/JewelryData") as TextAsset;
        var content = (rawData != null) ? rawData.text : string.Empty;

        s_jewelryMap = JsonConvert.DeserializeObject<Dictionary<short, JewelryField>>(content);
        s_cardDrawer = new JewelryDrawer(new List<JewelryField>(s_jewelryMap.Values));
    }

    public static void UninitializeDB()
    {
        s_jewelryMap.Clear();
    }

    /// <summary>
    /// Returns the first field with that exact name, in the dictionary's enumeration order.
    /// </summary>
    public static JewelryField GetFieldByName(string name)
    {
        foreach (var keyvalue in s_jewelryMap)
        {
            if (keyvalue.Value.m_name == name)
            {
                return keyvalue.Value;
            }
        }

        return null;
    }

    /// <summary>
    /// Needs a non-empty map and a non-negative seed, since the C# remainder keeps the sign of the
    /// dividend. With three keys, seed 7 picks the key at index 1.
    /// </summary>
    public static JewelryField GetFieldBySeed(int seed)
    {
        List<short> keys = new List<short>(s_jewelryMap.Keys);

        return s_jewelryMap[keys[seed % keys.Count]];
    }
}
