using System.Text;
using UnityEngine;

/// <summary>
/// The fail screen a player sees while no stage is cleared yet: the same way back to the lobby or
/// into the stage again, for a first defeat.
/// </summary>
public class StageFirstFailInfo : MonoBehaviour
{
	public UILabel stageLabel;
	public UILabel getGoldLabel;

	private StringBuilder _sb = new StringBuilder();

	public void InitStageFirstFailInfo()
	{
		gameObject.SetActive(true);

		StageInfo stageInfo = StageTable.instance.GetStageInfoSimple(GameData.instance.userInfo.CurrStage);

		stageLabel.text = _sb.AppendFormat("{0}-{1}", stageInfo.Chapter, stageInfo.ChapterStageNum).ToString();
		_sb.Length = 0;
		getGoldLabel.text = PuzzleManager.instance.RealGetStageGoldValue.ToString();

		GameData.instance.userInfo.HaveCapsuleCnt = new HaveCapsuleCnt();

		Singleton<MyAnalytics>.Instance.StageClear(stageInfo, false);

		CommonData.SaveUserInfoInLocal();

		SoundManager.instance.PlayUISFX(UISoundType.sfx_battle_defeat);
	}

	public void OnGoMenuButtonClick()
	{
		SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

		gameObject.SetActive(false);

		PuzzleManager.instance.GoMenuFromStage();
	}

	public void OnRetryButtonClick()
	{
		SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

		gameObject.SetActive(false);

		PuzzleManager.instance.RestartStage();
	}
}
