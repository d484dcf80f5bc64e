using System.Collections.Generic;
using Newtonsoft.Json;

public class StageData
{
    /// <summary>
    /// The strongest foe of a stage: a Chief or Boss stage marks the enemy slots with its effect.
    /// </summary>
    public enum EnemyType
    {
        Normal,
        Chief,
        Boss,
    }

    public int m_id;
    public EnemyType m_enemyType;
    // The casters of the stage's battle, the player's slot among them.
    public List<StageCasterData> m_casters = new List<StageCasterData>();
    // The class of the story dialog or lesson the stage plays in its battle scene, if any.
    public string m_scriptName = "";
    // The decks are dealt in their order, not shuffled (a lesson points at cards by hand index).
    public bool m_fixedDeal = false;
    // The stage's level: its energy cost and the run's rewards (DB_Curve) go by it.
    public int m_level = 1;

    /// <summary>
    /// The chapter this stage belongs to; set by BuildRelation, not read from the JSON.
    /// </summary>
    [JsonIgnore]
    public ChapterData m_chapter;

    /// <summary>
    /// Has the player won this stage. With orLater, a won later stage of its chapter counts
    /// too, since the stages of a chapter are played in order.
    /// </summary>
    public bool GetCompleted(PlayerData player, bool orLater)
    {
        if (player == null)
        {
            return false;
        }
        if (player.m_completedStages.Contains(m_id))
        {
            return true;
        }
        if (!orLater || m_chapter == null)
        {
            return false;
        }
        for (int i = m_chapter.m_stageList.IndexOf(this) + 1; i < m_chapter.m_stageList.Count; i++)
        {
            if (player.m_completedStages.Contains(m_chapter.m_stageList[i].m_id))
            {
                return true;
            }
        }
        return false;
    }
}
