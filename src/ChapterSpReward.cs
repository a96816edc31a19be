/*
 * Holds a mini character item and a generic reward object; its setter has an empty body.
 */
using UnityEngine;

public class ChapterSpReward : MonoBehaviour
{
	public CharMiniItem charMiniItem;

	public GameObject genericReward;

	public void SetChapterSpReward()
	{
	}
}
