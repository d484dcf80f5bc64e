using System.Collections.Generic;

/// <summary>
/// A side of the battle and its casters. A modifier targeted at it reaches the team's casters and
/// their cards.
/// </summary>
public class Team : BattleObject
{
    public enum TeamID
    {
        TID_Ally,
        TID_Enemy,
    }

    public TeamID m_teamID;
    public List<Caster> m_casters = new List<Caster>();

    public Team(Battle battle, TeamID teamID)
    {
        m_parent = battle;
        m_teamID = teamID;
    }

    public void AddCaster(Caster caster)
    {
        m_casters.Add(caster);
        caster._SetTeam(this);
    }

    /// <summary>
    /// True while a caster of the team lives.
    /// </summary>
    public bool IsAlive()
    {
        foreach (Caster caster in m_casters)
        {
            if (!caster.m_dead)
            {
                return true;
            }
        }
        return false;
    }

    public override IEnumerable<BattleObject> GetChildren()
    {
        foreach (Caster caster in m_casters)
        {
            yield return caster;
        }
    }
}
