/// <summary>
/// A chapter: one stage node per stage.
/// </summary>
public class DataNodeChapter : DataNodeBase {
	public ChapterData m_chapterData;

	public DataNodeChapter(ChapterData chapterData) : base("Prefabs/Main/Level/Chapter") {
		m_chapterData = chapterData;
		foreach(StageData l_stage in chapterData.m_stageList)
			AddChild(new DataNodeStage(l_stage));
	}
}
