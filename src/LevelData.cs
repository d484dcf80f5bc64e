/// <summary>
/// All stages of the game in four sets. Each set exists from the start, so an empty LevelData
/// (DB_Level's fallback) still builds empty maps.
/// </summary>
public class LevelData
{
    public CampaignData m_campaignData = new CampaignData();
    public CampaignData m_activityData = new CampaignData();
    public CampaignData m_pvpData = new CampaignData();
    public CampaignData m_tutorial = new CampaignData();

    /// <summary>
    /// Links every chapter to its set and every stage to its chapter. The links are not part of
    /// the JSON, so they are rebuilt after each load.
    /// </summary>
    public void BuildRelation()
    {
        m_campaignData.BuildRelation();
        m_activityData.BuildRelation();
        m_pvpData.BuildRelation();
        m_tutorial.BuildRelation();
    }
}
