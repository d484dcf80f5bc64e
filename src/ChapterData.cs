using System.Collections.Generic;
using Newtonsoft.Json;

public class ChapterData
{
    public int m_id;
    public List<StageData> m_stageList = new List<StageData>();

    /// <summary>
    /// The set this chapter belongs to; set by BuildRelation, not read from the JSON.
    /// </summary>
    [JsonIgnore]
    public CampaignData m_campaign;

    public void BuildRelation(CampaignData campaign)
    {
        m_campaign = campaign;
        foreach (var stage in m_stageList)
        {
            stage.m_chapter = this;
        }
    }
}
