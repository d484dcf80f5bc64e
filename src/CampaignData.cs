using System.Collections.Generic;

/// <summary>
/// One set of chapters (campaign, activity, PvP or tutorial).
/// </summary>
public class CampaignData
{
    public List<ChapterData> m_chapterList = new List<ChapterData>();

    public void BuildRelation()
    {
        foreach (var chapter in m_chapterList)
        {
            chapter.BuildRelation(this);
        }
    }
}
