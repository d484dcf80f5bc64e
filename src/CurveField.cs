/// <summary>
/// Tunable numbers of DB_Curve's formulas. The defaults are a complete working table, so every
/// formula gives a sensible result before (or without) a load; the loaded data overrides them.
/// Prefixes name the formula: lueg level-up energy gain, epr exp per run, gpr gold per run, me max
/// energy, ec energy cost (A, B) or exchange cost (by rarity), sp sell price, rc reset cost, icl
/// initial card limit, jlbl jewelry limit by level, bje base jewelry exp, fb friend bonus, reb
/// reinforce exp bonus, cr collected reward, rs rank score, hfs honor from score, hww honor when
/// win, rfem rank fight exp multiplier.
/// </summary>
public class CurveField
{
    // Energy gain per level up: base + level / perLevel. perLevel must not be 0.
    public int m_lueg_Base = 1;
    public int m_lueg_PerLevel = 10;

    // Exp per run: A * (level + C)^B.
    public float m_epr_A = 10.0f;
    public float m_epr_B = 1.2f;
    public float m_epr_C = 1.0f;

    // Gold per run: A * B^(level^C) + energy cost * D.
    public float m_gpr_A = 50.0f;
    public float m_gpr_B = 1.02f;
    public float m_gpr_C = 1.0f;
    public int m_gpr_D = 10;

    // Max energy: A + floor(level * B).
    public int m_me_A = 20;
    public float m_me_B = 0.5f;

    // Energy cost of a stage: round(A + B * level).
    public float m_ec_A = 3.0f;
    public float m_ec_B = 0.1f;

    public int m_sp_Common = 10;
    public int m_sp_Rare = 50;
    public int m_sp_Miracle = 200;
    public int m_sp_Legendary = 1000;

    // Resetting is free below this character level.
    public int m_rc_Level = 10;
    public int m_rc_Cost = 1000;

    public int m_icl_Number = 100;

    public int m_jlbl_Base = 20;
    public int m_jlbl_Grow = 1;

    // Base jewelry exp: (level^C * B + A) * D^(star - 1). Rises with the level, as
    // DB_Curve.GetLevelFromExp needs.
    public float m_bje_A = 10.0f;
    public float m_bje_B = 10.0f;
    public float m_bje_C = 2.0f;
    public float m_bje_D = 3.0f;

    public int m_fb_Amount = 10;
    public float m_reb_Mul = 1.5f;

    public int m_cr_Common = 5;
    public int m_cr_Rare = 20;
    public int m_cr_Miracle = 100;
    public int m_cr_Legendary = 500;

    public int m_arena_InitialScore = 1000;
    public int m_arena_StandardScore = 2000;
    // 0 resets every score to the initial one at a new season, 1 keeps it.
    public float m_arena_KeepRate = 0.5f;

    // Rank score: the gap is shaped by (|gap| / FixBase)^FixPow * FixBase, then mapped to 0..1 by
    // gap / (|gap| * RatePow + RateBase). FixBase and RateBase must not be 0; RatePow >= 1 keeps
    // the map inside 0..1. MaxAdj is the winner's gain multiplier at the lowest scores.
    public float m_rs_FixBase = 100.0f;
    public float m_rs_FixPow = 1.0f;
    public float m_rs_RatePow = 1.0f;
    public float m_rs_RateBase = 400.0f;
    public float m_rs_MaxAdj = 2.0f;

    // Honor from score: (rank / standard)^FixPow * FixBase, scaled by how far the fight count is
    // from MinFight to MaxFight. MaxFight must differ from MinFight.
    public float m_hfs_FixPow = 1.0f;
    public float m_hfs_FixBase = 100.0f;
    public int m_hfs_MinFight = 0;
    public int m_hfs_MaxFight = 10;

    // A win above these scores gives 2 or 3 honor instead of 1.
    public int m_hww_2 = 1500;
    public int m_hww_3 = 2500;

    public float m_rfem_Win = 1.0f;
    public float m_rfem_Lose = 0.5f;

    public int m_ec_Common = 20;
    public int m_ec_Rare = 100;
    public int m_ec_Miracle = 400;
    public int m_ec_Legendary = 2000;
}
