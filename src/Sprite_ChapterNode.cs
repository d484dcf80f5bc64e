using System;
using UnityEngine;

/// <summary>
/// A chapter's row in a chapter list; a click opens the chapter.
/// </summary>
public class Sprite_ChapterNode : MonoBehaviour {
	public ChapterData m_chapterData;
	DataNodeChapter m_node;
	Action<DataNodeChapter> m_onClicked;

	public void SetInfo(DataNodeChapter node, Action<DataNodeChapter> onClicked) {
		m_node = node;
		m_chapterData = node.m_chapterData;
		m_onClicked = onClicked;
		transform.Find("Title").GetComponent<UILabel>().text = "Chapter " + m_chapterData.m_id + " (" + m_chapterData.m_stageList.Count + " stages)";
	}

	void OnClick() {
		if(m_onClicked != null)
			m_onClicked(m_node);
	}
}
