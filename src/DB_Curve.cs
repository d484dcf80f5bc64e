/*
 * Computes the game's balance values: level-up experience, energy, run rewards, card rarity limits
 * and prices, jewelry levels, and arena score and honor. Tunable coefficients sit in the shared
 * static s_field, which either InitializeDB overload replaces with freshly deserialized JSON,
 * while other values are hardcoded. GetGoldPerRun builds on GetEnergyCost, and the two jewelry
 * level functions walk the thresholds from GetBaseJewelryExp.
 */
using System.IO;
using UnityEngine;
using Newtonsoft.Json;
using System;

public static class DB_Curve
{
    /// <summary>
    /// Replaced wholesale on a successful load, so JSON keys absent from the data take CurveField's
    /// defaults, not earlier values.
    /// </summary>
    public static CurveField s_field = new CurveField();
    /// <summary>
    /// Returns the parsed text, decrypted when decode is true, or an empty string when the file is
    /// missing; in that case, and when the JSON yields null, s_field is left unchanged.
    /// </summary>
    public static string InitializeDB(string path, bool decode = false)
    {
        UninitializeDB();

        if (File.Exists(path))
        {
            using FileStream fs = new FileStream(path, FileMode.Open);
            using StreamReader reader = new StreamReader(fs);
            string data = reader.ReadToEnd();

            if(decode)
                data = DataPackage.DeCryptData(data);
            CurveField field = JsonConvert.DeserializeObject<CurveField>(data);
            if (field != null)
            {
                s_field = field;
            }
            return data;
        }
        return string.Empty;
    }

    public static void InitializeDB()
    {
        UninitializeDB();
        TextAsset text = Resources.Load("Data/CurveData") as TextAsset;
        // A missing asset becomes an empty string, and a null deserialization result keeps the
        // current s_field.
        string data = text ? text.text : string.Empty;
        CurveField field = JsonConvert.DeserializeObject<CurveField>(data);
        if (field != null)
        {
            s_field = field;
        }
    }

    public static void UninitializeDB()
    {
    }

    /// <summary>
    /// Piecewise a * b^((level + c)^d) + e * level², truncated, with one coefficient set per band
    /// (below 10, 10–29, 30–99, 100–199) and the initial values for 200 and up, the only band with
    /// a quadratic term. Example: level 1 gives 13 * 1.45 = 18.85, so 18.
    /// </summary>
    public static int GetLevelUpExp(int level)
    {
        float lv = level;
        float a = 59.0f;
        float b = 1.04f;
        float c = -30.0f;
        float d = 1.0f;
        float e = 1.0f;

        if (level < 10)
        {
            a = 13.0f;
            b = 1.45f;
            c = 0.0f;
            d = 0.7f;
            e = 0;
        }
        else if (level < 30)
        {
            a = 50.0f;
            b = 1.06f;
            c = 0;
            d = 0.9f;
            e = 0;
        }
        else if (level < 100)
        {
            a = 174.0f;
            b = 1.04f;
            // c = -30 makes this band start at exponent 0, so level 30 costs exactly 174.
            c = -30.0f;
            d = 1.084f;
            e = 0;
        }
        else if (level < 200)
        {
            a = 8300;
            b = 1.06f;
            c = -99.0f;
            d = 0.8f;
            e = 0;
        }

        return (int)((a * Math.Pow(b, Math.Pow((lv + c), d)) + (e * lv * lv)));
    }

    /// <summary>
    /// Integer division adds one point per m_lueg_PerLevel levels: base 5, step 10 and level 25
    /// give 5 + 2 = 7. A zero step throws DivideByZeroException.
    /// </summary>
    public static int GetLevelUpEnergyGain(int level)
    {
        return s_field.m_lueg_Base + level / s_field.m_lueg_PerLevel;
    }

    public static int GetExpPerRun(int level)
    {
        if (level == 0)
            return 0;
       
        float lv = level;
        return (int)(s_field.m_epr_A * Math.Pow(lv + s_field.m_epr_C, s_field.m_epr_B));
    }

    /// <summary>
    /// Also adds m_gpr_D times GetEnergyCost(level), so the energy coefficients change gold rewards
    /// too.
    /// </summary>
    public static int GetGoldPerRun(int level)
    {
        float lv = level;
        return (int)(s_field.m_gpr_A * Math.Pow(s_field.m_gpr_B, Math.Pow(lv, s_field.m_gpr_C))) + GetEnergyCost(level) * s_field.m_gpr_D;
    }

    public static short GetUnlockLevel(short slot)
    {
        switch (slot)
        {
            case 2:
                return 10;
            case 3:
                return 25;
            case 4:
                return 50;
            case 5:
                return 100;
        }
        return 0;
    }

    public static int GetMaxEnergy(int level)
    {
        return s_field.m_me_A + Utils.FloorToInt(level * s_field.m_me_B);
    }

    public static int GetEnergyCost(int level)
    {
        return Utils.RoundToInt(s_field.m_ec_A + s_field.m_ec_B * level);
    }

    public static int GetPointGainPerLevel()
    {
        return 1;
    }

    /// <summary>
    /// Capacity rises with rarity while GetLimit falls; unlisted rarities get 0 here and in every
    /// rarity switch below.
    /// </summary>
    public static short GetCapacity(CardRarity rarity)
    {
        switch (rarity)
        {
            case CardRarity.CR_Legendary:
                return 4;
            case CardRarity.CR_Miracle:
                return 3;
            case CardRarity.CR_Rare:
                return 2;
            case CardRarity.CR_Common:
                return 1;
        }
        return 0;
    }

    public static int GetLimit(CardRarity rarity)
    {
        switch (rarity)
        {
            case CardRarity.CR_Legendary:
                return 3;
            case CardRarity.CR_Miracle:
                return 4;
            case CardRarity.CR_Rare:
                return 5;
            case CardRarity.CR_Common:
                return 6;
        }
        return 0;
    }

    public static int GetSellPrice(CardRarity rarity)
    {
        switch (rarity)
        {
            case CardRarity.CR_Legendary:
                return s_field.m_sp_Legendary;
            case CardRarity.CR_Miracle:
                return s_field.m_sp_Miracle;
            case CardRarity.CR_Rare:
                return s_field.m_sp_Rare;
            case CardRarity.CR_Common:
                return s_field.m_sp_Common;
        }
        return 0;
    }
	
    /// <summary>
    /// Level 500, multiplier 2 and power 0.5 give (500 * 2 / 1000)^0.5 = 1.
    /// </summary>
    public static float GetPassiveMultiplierByLevel(int level, float multiplier, float power)
    {
        return (float)Math.Pow((double)level * multiplier / 1000, power);
    }

    public static int GetResetCost(int charLv)
    {
        return charLv < s_field.m_rc_Level ? 0 : s_field.m_rc_Cost;
    }

    public static int GetInitCardLimit()
    {
        return s_field.m_icl_Number;
    }

    public static int GetJewelryLimitByLevel(int level)
    {
        return s_field.m_jlbl_Base + level * s_field.m_jlbl_Grow;
    }

    /// <summary>
    /// Example: star 3, level 5 gives 60 + 4 * 5 = 80; stars other than 2 and 3 give just the
    /// level.
    /// </summary>
    public static int GetPassiveLevelFromJewelry(short jewelryLevel, short jewelryStar)
    {
        int myBase = 0;
        int multiplier = 1;

        if (jewelryStar == 2)
        {
            myBase = 20;
            multiplier = 3;
        }
        else if (jewelryStar == 3)
        {
            myBase = 60;
            multiplier = 4;
        }

        return myBase + multiplier * jewelryLevel;
    }

    public static float GetBaseJewelryExp(short level, short star)
    {
        return (float)((Math.Pow(level, s_field.m_bje_C) * s_field.m_bje_B + s_field.m_bje_A) * Math.Pow(s_field.m_bje_D, star-1));
    }

    /// <summary>
    /// Finds the first of levels 1–10 whose threshold exceeds exp and rounds up with probability
    /// equal to the progress from the previous threshold (0 before level 1). Thresholds 100 and 250
    /// with exp 175 give 0.5, so randomNumber 0.3 returns 2 and 0.7 returns 1. Reaching the
    /// level-10 threshold returns 10.
    /// </summary>
    public static short GetLevelFromExp(short star, float exp, float randomNumber)
    {
        float lastExp = 0.0f;
        float thisExp = 0.0f;

        for (short l = 1; l <= 10; l++)
        {
            lastExp = thisExp;
            thisExp = DB_Curve.GetBaseJewelryExp(l, star);
            if (thisExp > exp)
            {
                float prob = (exp - lastExp) / (thisExp - lastExp);
                if (prob > randomNumber)
                    return l;
                else
                    return (short)(l - 1);
            }
        }
        return 10;
    }

    /// <summary>
    /// Same walk as GetLevelFromExp but returns the fractional level; its example gives 1 + 0.5 =
    /// 1.5.
    /// </summary>
    public static float GetLevelUpProbability(short star, float exp)
    {
        float lastExp = 0.0f;
        float thisExp = 0.0f;

        for (short l = 1; l <= 10; l++)
        {
            lastExp = thisExp;
            thisExp = DB_Curve.GetBaseJewelryExp(l, star);
            if (thisExp > exp)
            {
                float prob = (exp - lastExp) / (thisExp - lastExp);
                return (l - 1) + prob;
            }
        }
        return 10.0f;
    }

    public static void GetBag1Price(out int diamondSpend, out int spaceGain)
    {
        diamondSpend = 1;
        spaceGain = 5;
    }

    public static void GetBag10Price(out int diamondSpend, out int spaceGain)
    {
        diamondSpend = 7;
        spaceGain = 50;
    }

    public static int GetFriendLimitSpacePerDiamond()
    {
        return 5;
    }

    public static int GetFriendBonus()
    {
        return s_field.m_fb_Amount;
    }

    public static float GetReinforceExpBonus()
    {
        return s_field.m_reb_Mul;
    }

    public static int GetCollectedReward(CardRarity rarity)
    {
        switch (rarity)
        {
            case CardRarity.CR_Common:
                return s_field.m_cr_Common;
            case CardRarity.CR_Rare:
                return s_field.m_cr_Rare;
            case CardRarity.CR_Miracle:
                return s_field.m_cr_Miracle;
            case CardRarity.CR_Legendary:
                return s_field.m_cr_Legendary;
        }
        return 0;
    }

    public static int GetInitialScore()
    {
        return s_field.m_arena_InitialScore;
    }

    public static int GetStandardScore()
    {
        return s_field.m_arena_StandardScore;
    }

    public static int GetScoreOfNextSeason(int previousScore)
    { 
        int init = GetInitialScore();
        return Utils.RoundToInt(Utils.Lerp(init, previousScore, s_field.m_arena_KeepRate));
    }

    /// <summary>
    /// The signed gap is powered relative to m_rs_FixBase, squashed through x / (|x| * RatePow +
    /// RateBase) around 0.5, and the base gain is 100 times one minus that rate, so upsets pay
    /// more; an even match gives 50.
    /// </summary>
    public static void GetRankScore(int winnerScore, int loserScore, out int winnerGain, out int loserLose)
    {
        float scoreGap = winnerScore - loserScore;
        float scoreGapPowered = (float)Math.Pow(Math.Abs(scoreGap) / s_field.m_rs_FixBase, s_field.m_rs_FixPow) * s_field.m_rs_FixBase * (scoreGap < 0 ? -1.0f : 1.0f);
        float rateFixed = Utils.Saturate(scoreGapPowered / (Math.Abs(scoreGapPowered) * s_field.m_rs_RatePow + s_field.m_rs_RateBase) * 0.5f + 0.5f);

        float scoreGain = Utils.RoundToInt((1.0f - rateFixed) * 100);
        // Integer division, so an odd standard score drops its half before conversion to float.
        float standard = GetStandardScore() / 2;

        // Low-scored winners get up to m_rs_MaxAdj times the base gain, falling to 1 times as the
        // smoothed ratio saturates; losers lose in proportion to their own score.
        winnerGain = Utils.RoundToInt(scoreGain * (s_field.m_rs_MaxAdj - Utils.Saturate(Utils.SmoothStep(winnerScore / standard)) * (s_field.m_rs_MaxAdj - 1.0f)));
        loserLose = Utils.RoundToInt(scoreGain * Utils.Saturate(loserScore / standard));
    }

    public static int GetHonorFromScore(int rank, int fightCount)
    {
        // rank is treated as a score relative to the standard score; LinearStep then scales it by
        // where fightCount lies between the min and max fight counts.
        float tRank = (float)Math.Pow((float)rank / GetStandardScore(), s_field.m_hfs_FixPow) * s_field.m_hfs_FixBase;
        float tFight = Utils.LinearStep(fightCount, s_field.m_hfs_MinFight, s_field.m_hfs_MaxFight);

        return Utils.RoundToInt(tRank * tFight);
    }

    public static int GetHonorWhenWin(int rank)
    {
        // Checks m_hww_3 first, so it must be the higher threshold for tier 2 to be reachable.
        return rank > s_field.m_hww_3 ? 3 : rank > s_field.m_hww_2 ? 2 : 1;
    }

    public static float GetRankFightExpMultiplier(bool win)
    {
        return win ? s_field.m_rfem_Win : s_field.m_rfem_Lose;
    }

    public static void GetTutorialReward(out int gold, out int stone)
    {
        gold = 20000;
        stone = 15;
    }

    public static int GetExchangeCost(CardRarity cr)
    {
        switch (cr)
        {
            case CardRarity.CR_Common:
                return s_field.m_ec_Common;
            case CardRarity.CR_Rare:
                return s_field.m_ec_Rare;
            case CardRarity.CR_Miracle:
                return s_field.m_ec_Miracle;
            case CardRarity.CR_Legendary:
                return s_field.m_ec_Legendary;
        }
        return 0;
    }
}
