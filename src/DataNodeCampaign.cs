/// <summary>
/// A set of chapters (the campaign or the activities): one chapter node per chapter.
/// </summary>
public class DataNodeCampaign : DataNodeBase {
	public CampaignData m_campaignData;

	public DataNodeCampaign(CampaignData campaignData) : base("Prefabs/Main/Level/Campaign") {
		m_campaignData = campaignData;
		foreach(ChapterData l_chapter in campaignData.m_chapterList)
			AddChild(new DataNodeChapter(l_chapter));
	}
}
