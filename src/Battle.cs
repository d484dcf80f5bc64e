using System.Collections.Generic;

/// <summary>
/// The root of the battle tree: the teams. A modifier targeted at it reaches every card.
/// </summary>
public class Battle : BattleObject
{
    public List<Team> m_teams = new List<Team>();

    public Battle(BattleHandler handler)
    {
        m_handler = handler;
    }

    public Team AddTeam(Team.TeamID teamID)
    {
        Team team = new Team(this, teamID);
        m_teams.Add(team);
        return team;
    }

    public override IEnumerable<BattleObject> GetChildren()
    {
        foreach (Team team in m_teams)
        {
            yield return team;
        }
    }
}
