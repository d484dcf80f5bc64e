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

    /// <summary>
    /// The chapter this stage belongs to; set by BuildRelation, not read from the JSON.
    /// </summary>
    [JsonIgnore]
    public ChapterData m_chapter;
}
