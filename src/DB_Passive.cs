/*
 * Loads passive definitions from JSON into a map keyed by short id, from a file (optionally
 * decrypted through DataPackage) or from a bundled resource. GetPassiveByID turns a definition
 * into a live CasterPassive: it creates the class named in m_className through reflection and
 * hands it the definition.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;
using Newtonsoft.Json;

public class PassiveField
{
	public short m_id;
    public string m_name;
    public CardElement m_element;
    public PassiveSlot m_slot;
    public float m_multiplier;
    public float m_decrementPower;
    
    public string m_className;
    public string m_resourceName;
    public string m_explain;

    public PassiveField() { }
}

public class DB_Passive {

    public DB_Passive() { }
    
    private static Dictionary<short, PassiveField> s_passiveMap = new Dictionary<short, PassiveField>();
    public static Dictionary<short, PassiveField> PassiveMap
    {
        get { return s_passiveMap; }
    }

    public static string InitializeDB(string path, bool decode = false)
    {
        // The map is cleared before the file check, so a missing file leaves it empty.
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
            Dictionary<short, PassiveField> map = JsonConvert.DeserializeObject<Dictionary<short, PassiveField>>(text);

            if (map != null)
                s_passiveMap = map;

            return text;
        }

        return string.Empty;
    }

    public static void InitializeDB()
    {
        UninitializeDB();

        // Load file from Assets//Resources//Data//PassiveData.json
        TextAsset rawData = Resources.Load("Data/PassiveData") as TextAsset;
        var content = (rawData != null) ? rawData.text : string.Empty;

        s_passiveMap = JsonConvert.DeserializeObject<Dictionary<short, PassiveField>>(content);
    }

    public static void UninitializeDB()
    {
        s_passiveMap.Clear();
    }

    public static CasterPassive GetPassiveByID(short id)
    {
        CasterPassive output = null;

        if (s_passiveMap.ContainsKey(id))
        {
            PassiveField passive = s_passiveMap[id];

            // Type.GetType with a name that is not assembly-qualified searches only the calling
            // assembly and mscorlib.
            System.Type type = System.Type.GetType(passive.m_className);
            // A definition whose slot is NULL yields no passive, even if its class exists.
            if ((type == null) || (passive.m_slot == PassiveSlot.NULL))
                return null;

            // Any failure gives null. A type that is not a CasterPassive makes the as cast return
            // null, so Initialize throws and the exception is caught. Exceptions from the
            // constructor or from Initialize are caught the same way.
            try
            {
                output = System.Activator.CreateInstance(type) as CasterPassive;
                output.Initialize(passive);
            }
            catch
            {
                output = null;
            }
        }

        return output;
    }

    public static PassiveField GetFieldByName(string name)
    {
        foreach (var keyvalue in s_passiveMap)
        {
            if (keyvalue.Value.m_name == name)
            {
                return keyvalue.Value;
            }
        }

        return null;
    }
}
