using System.Collections.Generic;

/// <summary>
/// Facts fixed when the game is built, and battle helpers: response and numeric-type tests, and
/// walking the casters.
/// </summary>
public static class Macro
{
    /// <summary>
    /// The platform this build is made for: a desktop build.
    /// </summary>
    public static PlatformInfo.Platform GetPlatformType()
    {
        return PlatformInfo.Platform.Standalone;
    }

    public const int OK_RESULT = (int)Response.R_OK;

    public static bool IsResponseOK(Response response)
    {
        return response == Response.R_OK;
    }

    /// <summary>
    /// A process goes on unless it was interrupted or failed outright; an unavailable part does
    /// not stop it.
    /// </summary>
    public static bool IsProcessContinue(Response response)
    {
        return (response & (Response.R_FAILED | Response.R_INTERRUPTTED)) == 0;
    }

    public static bool IsNumericType(NumericType value, NumericType test)
    {
        return (value & test) != 0;
    }

    public static bool IsAttackType(NumericType value)
    {
        return (value & NumericType.NT_Attack) != 0;
    }

    /// <summary>
    /// Every caster of the battle, dead ones too, starting with start and going on in battle order.
    /// </summary>
    public static IEnumerable<Caster> TraverseCaster(BattleHandler handler, Caster start)
    {
        List<Caster> all = new List<Caster>();
        foreach (Team team in handler.m_battle.m_teams)
        {
            all.AddRange(team.m_casters);
        }
        int first = (start != null) ? all.IndexOf(start) : 0;
        if (first < 0)
        {
            first = 0;
        }
        for (int i = 0; i < all.Count; ++i)
        {
            yield return all[(first + i) % all.Count];
        }
    }
}
