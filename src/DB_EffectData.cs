/*
 * Builds a registry of effect display data in code and indexes each entry by both name and id.
 * InitializeDB clears both dictionaries and re-registers every entry through JoinData, so it must
 * run before any lookup. GetFieldById and GetFieldByName return null for unknown keys. Names come
 * from effect class names via typeof, except the frozen caster status, whose name is an enum
 * member's string.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Immutable after construction: every property has a private setter, and only the constructor
/// assigns them.
/// </summary>
public class EffectField
{
    public EffectField(short id, string name, string showName, string explain, string resource, bool limitIcon)
    {
        m_id = id;
        m_name = name;
        m_showName = showName;
        m_explain = explain;
        m_resourceName = resource;
        m_limitIcon = limitIcon;
    }

    // 效果ID
    public short m_id { get; private set; }
    // 效果Asset名称, 注意! 当更改了Effect类名后, 必须修改这里名称
    public string m_name { get; private set; }
    // 拼写
    public string m_showName { get; private set; }
    // 解释
    public string m_explain { get; private set; }
    // 图标资源
    public string m_resourceName { get; private set; }
    // 是否限制
    public bool m_limitIcon { get; private set; }
}

/// <summary>
/// Entries persist in static storage until UninitializeDB or the next InitializeDB.
/// </summary>
public static class DB_EffectData
{
    /// <summary>
    /// Both dictionaries hold the same EffectField instances, one keyed by name and one by id.
    /// </summary>
    static private Dictionary<string, EffectField> s_fieldNameDic = new Dictionary<string, EffectField>(); 
    static private Dictionary<short, EffectField> s_fieldIdDic = new Dictionary<short, EffectField>();

    public static Dictionary<string, EffectField> EffectNameData
    {
        get { return s_fieldNameDic; }
    }

    public static Dictionary<short, EffectField> EffectIdData
    {
        get { return s_fieldIdDic; }
    }

    /// <summary>
    /// Clearing first matters, because JoinData adds names with Dictionary.Add and a second call
    /// without the clear would throw on the first duplicate name. Ids fall into three groups: 1–26
    /// for card effects, 101 for the caster freeze status (the only entry with limitIcon true), and
    /// 1001–1002 for hero effects.
    /// </summary>
    public static void InitializeDB() 
    {
        UninitializeDB();

        // typeof(...).Name yields the simple class name without namespace, and that string is the
        // key GetFieldByName and HasEffectName expect.
        JoinData(1,
            typeof(PlainFaerieEffect).Name,
            "Speed of Faerie",
            "Increase your action recovery by 10.",
            "Icon_PlainFaerie",
            false);

        JoinData(2,
            typeof(AccelerationEffect).Name,
            "Acceleration",
            "Increase your action recovery by 100.",
            "Icon_Acceleration",
            false);

        JoinData(3,
            typeof(CursedDishBuffEffect).Name,
            "Favor of Curse",
            "Reduce damage dealt to you by 50.",
            "Icon_CursedDishBuff",
            false);

        JoinData(4,
            typeof(CursedDishNerfEffect).Name,
            "Corroding of Curse",
            "At beginning of your turns, you lose [life] 100.",
            "Icon_CursedDishNerf",
            false);

        JoinData(5,
            typeof(ProtectionOfChigiEffect).Name,
            "Protection of Leywood",
            "Reduce damage dealt to you by 20.",
            "Icon_ProtectionOfChigi",
            false);

        JoinData(6,
            typeof(ShadowvinesBreathEffect).Name,
            "Tied by Shadowvine",
            "Reduce action recovery by 50.",
            "Icon_ShadowvinesBreath",
            false);

        JoinData(7,
            typeof(AntiMagicShieldEffect).Name,
            "Anti-Magic Shield",
            "Prevent the next damage dealt to you and heal you for the same amount.",
            "Icon_AntiMagicShield",
            false);

        JoinData(8,
            typeof(WeaknessEffect).Name,
            "Weakness",
            "Reduce action recovery by 20.",
            "Icon_Weakness",
            false);

        JoinData(9,
            typeof(DarkHealEffect).Name,
            "Dark Heal",
            "Transfer [life]50 to your target at beginning of your turns.",
            "Icon_DarkHeal",
            false);

        JoinData(10,
            typeof(EnergyBurstEffect).Name,
            "Power Amplification",
            "Next time you use a spell, if it is sorcery, double its [attack].",
            "Icon_EnergyBurst",
            false);

        JoinData(11,
            typeof(ShadowErodingEffect).Name,
            "Shadow Eroding",
            "At beginning of your turns, transfer [life]1 to your target for each stack of it.",
            "Icon_Eroding",
            false);

        JoinData(12,
            typeof(PoseidonEffect).Name,
            "Blessing of False God",
            "Cannot cast.",
            "Icon_Poseidon",
            false);

        JoinData(13,
            typeof(UnequalledEffect).Name,
            "Incarnation",
            "Immune to all damage.",
            "Icon_Unequalled",
            false);

        JoinData(14,
           typeof(IgniteEffect).Name,
           "Ignite",
           "At beginning of all casters' turns, [b]Ignite[/b] deal [life]50 damage to that permanent.",
           "Icon_Ignite",
           false);

        JoinData(15,
           typeof(LowerInjuryEffect).Name,
           "Stone Skin",
           "Reduce damage dealt to you by 50%",
           "Icon_LowerInjury",
           false);

        // Explanations containing {0} are composite format templates that need a value substituted
        // for display, unlike fixed-number texts such as entry 1.
        JoinData(16,
            typeof(CircleOfLifeEffect).Name,
            "Life circle",
            "Increase your action recovery by {0}.",
            "Icon_CircleOfLife",
            false);

        JoinData(17,
            typeof(CallOfNatureEffect).Name,
            "Call of Nature",
            "Reduce mana cost of your next creature spell by 150.",
            "Icon_CallOfNature",
            false);

        JoinData(18,
            typeof(DestructionAndRebornEffect).Name,
            "Reborn",
            "Increase your action recovery by {0}.",
            "Icon_DestructionAndReborn",
            false);
        
        JoinData(19,
            typeof(IgniteFireEffect).Name,
            "Fire source",
            "Sorceries +[attack]50",
            "Icon_IgniteFire",
            false);

        JoinData(20,
            typeof(RevengeEffect).Name,
            "Revenge",
            "Your next attackable spell +[attack]{0}.",
            "Icon_Revenge",
            false);

        JoinData(21,
            typeof(BlessingOfLightEffect).Name,
            "Blessing of Light",
            "Reduce mana cost of your next attackable sorcery and it gains +[attack]100.",
            "Icon_BlessingOfLight",
            false);

        // Both {0} slots refer to the same format argument, so the attack percentage and the life
        // loss show the same number.
        JoinData(22,
            typeof(PowerOfDemonEffect).Name,
            "Demon Power",
            "Increase [attack] of your spells by {0}%. Whenever you cast a spell, you lose [life]{0}.",
            "Icon_PowerOfDemon",
            false);

        JoinData(23,
            typeof(LowerManaEffect).Name,
            "Meditation",
            "Reduce mana cost of your next spell by {0}.",
            "Icon_LowerMana",
            false);

        JoinData(24,
            typeof(KimensCodeDragonEffect).Name,
            "馭龍之力",
            "你的[b]龍脈[/b]咒語法力消耗降低{0}%。",
            "Icon_KimensCodeDragon",
            false);

        JoinData(25,
            typeof(CurseOfFlameEffect).Name,
            "烈焰詛咒",
            "你受到的所有傷害提高{0}%。",
            "Icon_CurseOfFlame",
            false);

        JoinData(26,
            typeof(ShieldEffect).Name,
            "護盾",
            "每一層護盾可使你免疫一次來自任何咒語的傷害。",
            "Icon_Shield",
            false);

        ////////////////Caster

        JoinData(101,
            CasterStatus.CS_FREEZE.ToString(),
            "Frozen",
            "Halve your action recovery.",
            "Icon_Freeze",
            true);

        //////////////////还有一些挂在英雄上的Effect
        JoinData(1001,
            typeof(WoundedEffect).Name,
            "Wounded",
            "Increase damage taken by {0}%.",
            "Icon_Wounded",
            false);

        JoinData(1002,
           typeof(EnrageEffect).Name,
           "Enrage",
           "Increase all damage by {0} %.",
           "Icon_Enrage",
           false);
    }

    /// <summary>
    /// Leaves both dictionaries empty, so every lookup returns null until InitializeDB runs again.
    /// </summary>
    public static void UninitializeDB()
    {
        s_fieldIdDic.Clear();
        s_fieldNameDic.Clear();
    }

    /// <summary>
    /// A duplicate name throws ArgumentException from Add, while a duplicate id silently overwrites
    /// the id entry, leaving the name dictionary with one more entry than the id dictionary.
    /// </summary>
    static void JoinData(short id, string name, string showName, string explain, string resource, bool limitIcon)
    {
        EffectField field = new EffectField(id, name, showName, explain, resource, limitIcon);
        s_fieldNameDic.Add(name, field);
        s_fieldIdDic[id] = field;
    }
    
    /// <summary>
    /// Exact, case-sensitive match against the registered names.
    /// </summary>
    public static bool HasEffectName(string name)
    {
        return s_fieldNameDic.ContainsKey(name);
    }

    /// <summary>
    /// Returns null instead of throwing for an unregistered id, including any lookup made before
    /// InitializeDB.
    /// </summary>
    public static EffectField GetFieldById(short id)
    {
        return s_fieldIdDic.ContainsKey(id) ? s_fieldIdDic[id] : null;
    }

    /// <summary>
    /// Same null fallback for names.
    /// </summary>
    public static EffectField GetFieldByName(string name)
    {
        return s_fieldNameDic.ContainsKey(name) ? s_fieldNameDic[name] : null;
    }
}
