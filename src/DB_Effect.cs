/*
 * Maps card ids and caster passive ids to per-effect-type playback descriptions. DB_Effect keeps
 * both maps in static dictionaries filled from JSON, either one map from a file path or both from
 * Resources assets. Lookups return null when an id or type is absent. CustomizedBehaviour lets a
 * description defer to the attack effect of the single Card attached to the source.
 */
using System.IO;
using UnityEngine;
using Newtonsoft.Json;
using System.Collections.Generic;

public class EffectDesc
{
    public class CustomizedBehaviour
    {
        public CustomizedBehaviour()
        { ; }

        /// <summary>
        /// Only Card sources resolve: with exactly one attached Card it returns that card's
        /// ET_ToAttack description, logging when none exists. No attachments return null silently,
        /// and several log an error and return null.
        /// </summary>
        public EffectDesc GetContent(BattleObject source, BattleObject target)
        {
            if(source is Card)
            {
                List<Card> attachments = source.GetAttachments<Card>();
                if(attachments.Count == 1)
                {
                   Card c = attachments[0];
                   EffectDesc effect = DB_Effect.GetEffectDesc(c.GetProperty().m_id, EffectType.ET_ToAttack);
                   if (effect == null)
                       Debug.LogError("Effect CustomizedBehaviour can't find attack effect " + c.GetProperty().m_name);
                   return effect;
                }
                else if(attachments.Count > 1)
                {
                   Debug.LogError("Effect CustomizedBehaviour find multiple cards in attachments");
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Shallow copy: the clone shares the same CustomizedBehaviour instance.
    /// </summary>
    public EffectDesc Clone()
    {
        EffectDesc clone = new EffectDesc();
        clone.m_cusBehaviour = this.m_cusBehaviour;
        clone.m_freezeTime = this.m_freezeTime;
        clone.m_ranged = this.m_ranged;
        clone.m_resourceName = this.m_resourceName;
        clone.m_reverseTarget = this.m_reverseTarget;
        clone.m_style = this.m_style;
        clone.m_styleParam = this.m_styleParam;
        clone.m_targetType = this.m_targetType;

        return clone;
    }

    public EffectPlayStyle m_style;
    public float m_styleParam;
    public EffectTarget m_targetType;
    public bool m_reverseTarget;
    public float m_freezeTime;
    public string m_resourceName;
    public bool m_ranged;
    public CustomizedBehaviour m_cusBehaviour;
}

public class EffectDescMap
{
    public Dictionary<EffectType, EffectDesc> m_map = new Dictionary<EffectType, EffectDesc>();

    public bool IsContain(EffectType type)
    {
        return m_map.ContainsKey(type);
    }
}

public class DB_Effect
{
    /// <summary>
    /// Replaced rather than refilled by each load, and the properties below hand out the current
    /// instance, so a caller holding an old reference misses reloads.
    /// </summary>
    static Dictionary<int, EffectDescMap> m_effectMap = new Dictionary<int, EffectDescMap>();
    static Dictionary<short, EffectDescMap> m_passiveEffectMap = new Dictionary<short, EffectDescMap>();

    public static Dictionary<int, EffectDescMap> EffectMap
    {
        get { return m_effectMap; }
    }

    public static Dictionary<short, EffectDescMap> PassiveEffectMap
    {
        get { return m_passiveEffectMap; }
    }

    public enum InitType
    {
        Card,
        CasterPassive,
    }

    /// <summary>
    /// UninitializeDB clears only the card map, so loading CasterPassive also empties card effects.
    /// A missing file leaves the card map empty and the passive map untouched, and null JSON
    /// becomes an empty dictionary.
    /// </summary>
    public static void InitializeDB(string path, InitType type = InitType.Card)
    {
        UninitializeDB();
        if (File.Exists(path))
        {
            using FileStream fs = new FileStream(path, FileMode.Open);
            using StreamReader reader = new StreamReader(fs);
            string data = reader.ReadToEnd();

            switch (type)
            {
                case InitType.Card:
                    m_effectMap = JsonConvert.DeserializeObject<Dictionary<int, EffectDescMap>>(data) ?? new Dictionary<int, EffectDescMap>();
                    break;
                case InitType.CasterPassive:
                    m_passiveEffectMap = JsonConvert.DeserializeObject<Dictionary<short, EffectDescMap>>(data) ?? new Dictionary<short, EffectDescMap>();
                    break;
            }
        }
    }
    
	/// <summary>
	/// Missing assets become empty strings and null results become empty maps, so both maps are
	/// non-null after this call.
	/// </summary>
	public static void InitializeDB()
    {
        UninitializeDB();
        TextAsset text = Resources.Load("ClientData/CardEffect") as TextAsset;
        string data = text ? text.text : string.Empty;
        m_effectMap = JsonConvert.DeserializeObject<Dictionary<int, EffectDescMap>>(data) ?? new Dictionary<int, EffectDescMap>();

        text = Resources.Load("ClientData/CasterPassiveEffect") as TextAsset;
        data = text ? text.text : string.Empty;
        m_passiveEffectMap = JsonConvert.DeserializeObject<Dictionary<short, EffectDescMap>>(data);
        if (m_passiveEffectMap == null)
        {
            m_passiveEffectMap = new Dictionary<short, EffectDescMap>();
        }
    }

    /// <summary>
    /// The passive map is replaced by the loaders instead of being cleared here.
    /// </summary>
    public static void UninitializeDB()
    {
        m_effectMap.Clear();
    }
	
    /// <summary>
    /// Two-level lookup, first by card id and then by effect type, returning null if either is
    /// absent.
    /// </summary>
    public static EffectDesc GetEffectDesc(int cardID, EffectType type)
    {
        if (m_effectMap.ContainsKey(cardID))
        {
            EffectDescMap sub = m_effectMap[cardID];

            if(sub.IsContain(type))
            {
                return sub.m_map[type];
            }           
        }
        return null;
    }

    /// <summary>
    /// Same lookup against the passive map.
    /// </summary>
    public static EffectDesc GetCasterPassiveDesc(short id, EffectType type)
    {
        if (m_passiveEffectMap.ContainsKey(id))
        {
            EffectDescMap sub = m_passiveEffectMap[id];

            if(sub.IsContain(type))
            {
                return sub.m_map[type];
            }
        }

        return null;
    }
}
