/*
 * Button that forwards its configured direction to the stage menu's MoveChapter.
 */
using UnityEngine;

public class ChapterMoveBtn : MonoBehaviour
{
	public MoveChapterType type;

	public void MoveChapter()
	{
		MenuManager.instance.stageInfoManager.MoveChapter(this.type);
	}
}
