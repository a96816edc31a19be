using System.Collections.Generic;
using System.Text;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The stage clear screen. It records the clear (stars, best stage, first-clear reward), opens the
/// capsules won in the stage, shows the gold won, and leads to the next stage or the menu.
/// </summary>
public class StageClearInfo : MonoBehaviour
{
	public static StageClearInfo instance;

	/// <summary>
	/// Heroes the player did not have before this clear; filled while the capsules are opened.
	/// </summary>
	public List<GD_Char> NewGetCharList = new List<GD_Char>();

	public GameObject clearInfoObj;
	public GameObject clearRewardObj;

	public UILabel stageLabel;
	public UISprite starSprite;
	public GetStageGold getStageGold;
	public UIGrid getStageCapsuleGrid;

	public GameObject spRewardObj;
	public UISprite spRewardSprite;
	public UILabel spRewardLabel;

	public UIGrid rewardGrid;

	private string _getStageCapsuleName = "GetStageCapsule";
	private string _getCapsuleCharItemName = "GetCapsuleCharItem";
	private string _getCapsuleMoneyItemName = "GetCapsuleMoneyItem";

	private StringBuilder _sb = new StringBuilder();

	private int _star;

	private bool _isMovedNextStage;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	/// <summary>
	/// Pays and saves the clear of the current stage. The capsules are shown first when there
	/// are any, then the clear info.
	/// </summary>
	public void InitStageClearInfo()
	{
		gameObject.SetActive(true);
		DestroyItems();
		NewGetCharList.Clear();
		_isMovedNextStage = false;

		GD_UserInfo userInfo = GameData.instance.userInfo;
		StageInfo stageInfo = StageTable.instance.GetStageInfoSimple(userInfo.CurrStage);

		// Stars and the first clear
		_star = GetClearStar();

		int clearIndex = userInfo.ClearStageInfoList.FindIndex(x => x.StageId == stageInfo.StageId);
		bool isFirstClear = clearIndex == -1;
		if (isFirstClear)
		{
			ClearStageInfo clearStageInfo = new ClearStageInfo();
			clearStageInfo.StageId = stageInfo.StageId;
			clearStageInfo.Star = _star;
			clearStageInfo.Chapter = stageInfo.Chapter;
			clearStageInfo.Difficulty = stageInfo.DifficultyType;
			userInfo.ClearStageInfoList.Add(clearStageInfo);
		}
		else if (userInfo.ClearStageInfoList[clearIndex].Star < _star)
		{
			ClearStageInfo clearStageInfo = userInfo.ClearStageInfoList[clearIndex];
			clearStageInfo.Star = _star;
			userInfo.ClearStageInfoList[clearIndex] = clearStageInfo;
		}

		// Clearing the furthest open stage opens the next one. Past a difficulty's last stage the
		// best stage is one past it, which StageTable reads as the next row (the next difficulty's
		// first) and the tabs as the whole difficulty cleared; the table's last row stays the best.
		if (stageInfo.StageNum >= GetBestStage(stageInfo.DifficultyType) && !StageTable.instance.IsLastStage(stageInfo.StageNum)
			&& stageInfo.StageNum < StageTable.instance.tableList[StageTable.instance.tableList.Count - 1].StageNum)
		{
			SetBestStage(stageInfo.DifficultyType, stageInfo.StageNum + 1);
		}

		spRewardObj.SetActive(false);
		if (isFirstClear)
		{
			GetSpReward(stageInfo);
		}

		// Labels
		stageLabel.text = _sb.AppendFormat("{0}-{1}", stageInfo.Chapter, stageInfo.ChapterStageNum).ToString();
		_sb.Length = 0;
		starSprite.spriteName = _sb.AppendFormat("img_starset_0{0}", _star).ToString();
		_sb.Length = 0;
		getStageGold.countLabel.text = PuzzleManager.instance.RealGetStageGoldValue.ToString();

		// Capsules
		int capsuleCount = OpenCapsules();

		// Missions, achievements, analytics
		CommonData.CheckClearDailyMission(MissionType.StageClear);
		CommonData.CheckClearAchieve(AchieveType.StageClearAccu);
		if (capsuleCount > 0)
		{
			CommonData.CheckClearAchieve(AchieveType.CapsuleAccu, capsuleCount);
		}
		Singleton<MyAnalytics>.Instance.StageClear(stageInfo, true);

		CommonData.SaveUserInfoInLocal();

		SoundManager.instance.PlayUISFX(UISoundType.sfx_battle_victory);

		if (capsuleCount > 0)
		{
			clearInfoObj.SetActive(false);
			clearRewardObj.SetActive(true);
		}
		else
		{
			clearRewardObj.SetActive(false);
			clearInfoObj.SetActive(true);
			ShowNewCharPopup(0);
		}
	}

	/// <summary>
	/// Three stars with more than two thirds of the camp's HP left, two with more than a third,
	/// one otherwise.
	/// </summary>
	int GetClearStar()
	{
		CharBase campCharBase = BattleManager.instance.GetMyCamp(true);
		double hpRate = campCharBase._currCharStat.Hp / campCharBase.GetOrgCharStat(CharStatType.Hp);

		if (hpRate > 2d / 3d)
		{
			return 3;
		}
		else if (hpRate > 1d / 3d)
		{
			return 2;
		}

		return 1;
	}

	int GetBestStage(DifficultyType type)
	{
		switch (type)
		{
			case DifficultyType.Hard:
				return GameData.instance.userInfo.BestStage_Hard;
			case DifficultyType.Hell:
				return GameData.instance.userInfo.BestStage_Hell;
		}
		return GameData.instance.userInfo.BestStage_Easy;
	}

	void SetBestStage(DifficultyType type, int stageNum)
	{
		switch (type)
		{
			case DifficultyType.Easy:
				GameData.instance.userInfo.BestStage_Easy = stageNum;
				break;
			case DifficultyType.Hard:
				GameData.instance.userInfo.BestStage_Hard = stageNum;
				break;
			case DifficultyType.Hell:
				GameData.instance.userInfo.BestStage_Hell = stageNum;
				break;
		}
	}

	/// <summary>
	/// The stage after this one in the table, of the same difficulty; none after the last stage.
	/// </summary>
	bool IsExistNextStage(StageInfo stageInfo)
	{
		if (StageTable.instance.IsLastStage(stageInfo.StageNum))
		{
			return false;
		}

		if (stageInfo.StageNum >= StageTable.instance.tableList[StageTable.instance.tableList.Count - 1].StageNum)
		{
			return false;
		}

		return StageTable.instance.GetStageInfoSimple(stageInfo.StageNum + 1).DifficultyType == stageInfo.DifficultyType;
	}

	/// <summary>
	/// The stage's special reward, given on its first clear.
	/// </summary>
	void GetSpReward(StageInfo stageInfo)
	{
		GD_UserInfo userInfo = GameData.instance.userInfo;
		string rewardValue = stageInfo.SpRewardValue;

		switch (stageInfo.SpRewardType)
		{
			case RewardType.None:
				return;
			case RewardType.Gold:
				userInfo.Gold += int.Parse(rewardValue);
				spRewardSprite.spriteName = "ico_gold_n";
				break;
			case RewardType.Cash:
				userInfo.FreeCash += int.Parse(rewardValue);
				spRewardSprite.spriteName = "ico_gem_n";
				break;
			case RewardType.NormalCharChest:
				userInfo.HaveChestCnt.NormalCharChestCnt += int.Parse(rewardValue);
				spRewardSprite.spriteName = "img_treasure_minibox_01";
				break;
			case RewardType.RareCharChest:
				userInfo.HaveChestCnt.RareCharChestCnt += int.Parse(rewardValue);
				spRewardSprite.spriteName = "img_treasure_minibox_02";
				break;
			case RewardType.EpicCharChest:
				userInfo.HaveChestCnt.EpicCharChestCnt += int.Parse(rewardValue);
				spRewardSprite.spriteName = "img_treasure_minibox_03";
				break;
			case RewardType.LegendCharChest:
				userInfo.HaveChestCnt.LegendCharChestCnt += int.Parse(rewardValue);
				spRewardSprite.spriteName = "img_treasure_minibox_04";
				break;
			case RewardType.CharId:
				{
					// A hero already owned gains the copies; a new one is stored with one less, as
					// the star rewards do.
					CharInfo charInfo = CharTable.instance.GetCharInfo(rewardValue);
					int rewardCount = stageInfo.SpRewardCount;
					GD_Char rewardChar = CharSettingManager.instance.DefaultSetGDChar(charInfo, rewardCount);
					if (GameData.instance.charList.Exists(x => x.objectId == rewardChar.objectId))
					{
						GD_Char gd_char = GameData.instance.GetGDCharFromObjectId(rewardChar.objectId);
						gd_char.Count += rewardCount;
						GameData.instance.SetGDChar(gd_char);
					}
					else
					{
						rewardChar.Count--;
						GameData.instance.charList.Add(rewardChar);
						NewGetCharList.Add(rewardChar);
					}
					CommonData.CheckClearAchieve(AchieveType.CharAccu, rewardCount);

					spRewardSprite.spriteName = _sb.AppendFormat("{0}_1", MyStrings.GetCharAtlasCharId(charInfo.CharId)).ToString();
					_sb.Length = 0;
					rewardValue = rewardCount.ToString();
				}
				break;
			default:
				return;
		}

		spRewardLabel.text = _sb.AppendFormat("x{0}", rewardValue).ToString();
		_sb.Length = 0;
		spRewardObj.SetActive(true);
	}

	/// <summary>
	/// Each capsule won holds gold, gems or a hero of its grade, drawn with even odds; the count
	/// per grade is shown on the clear info and the stage's capsules are then spent.
	/// </summary>
	int OpenCapsules()
	{
		HaveCapsuleCnt capsuleCnt = GameData.instance.userInfo.HaveCapsuleCnt;
		int[] counts = { capsuleCnt.NormalCapsuleCnt, capsuleCnt.RareCapsuleCnt, capsuleCnt.SRareCapsuleCnt, capsuleCnt.URareCapsuleCnt };

		int totalCount = 0;
		for (int i = 0; i < counts.Length; i++)
		{
			if (counts[i] <= 0)
			{
				continue;
			}

			CapsuleType_P capsuleType = (CapsuleType_P)(i + 1);
			ShowStageCapsule(capsuleType, counts[i]);

			for (int j = 0; j < counts[i]; j++)
			{
				CapsuleRewardType rewardType = (CapsuleRewardType)Random.Range((int)CapsuleRewardType.Gold, (int)CapsuleRewardType.Char + 1);
				if (rewardType == CapsuleRewardType.Char)
				{
					Transform itemTr = SpawnRewardItem(_getCapsuleCharItemName);
					itemTr.GetComponent<GetCapsuleCharItem>().SetGetCapsuleCharItem(capsuleType);
					CommonData.CheckClearAchieve(AchieveType.CharAccu, 1);
				}
				else
				{
					Transform itemTr = SpawnRewardItem(_getCapsuleMoneyItemName);
					itemTr.GetComponent<GetCapsuleMoneyItem>().SetGetCapsuleMoneyItem(rewardType == CapsuleRewardType.Gold ? RewardType.Gold : RewardType.Cash, (int)capsuleType);
				}
			}

			totalCount += counts[i];
		}

		getStageCapsuleGrid.Reposition();
		rewardGrid.Reposition();

		GameData.instance.userInfo.HaveCapsuleCnt = new HaveCapsuleCnt();

		return totalCount;
	}

	void ShowStageCapsule(CapsuleType_P type, int count)
	{
		Transform itemTr = PoolManager.Pools["UI"].Spawn(_getStageCapsuleName, getStageCapsuleGrid.transform);
		itemTr.localScale = Vector3.one;

		GetStageCapsule stageCapsule = itemTr.GetComponent<GetStageCapsule>();
		stageCapsule.capsuleSprite.spriteName = _sb.AppendFormat("img_capsule_0{0}_n", (int)type).ToString();
		_sb.Length = 0;
		stageCapsule.countLabel.text = _sb.AppendFormat("x{0}", count).ToString();
		_sb.Length = 0;
	}

	Transform SpawnRewardItem(string itemName)
	{
		Transform itemTr = PoolManager.Pools["UI"].Spawn(itemName, rewardGrid.transform);
		itemTr.localScale = Vector3.one;
		itemTr.localPosition = new Vector3(0f, 0f, -10f);
		return itemTr;
	}

	void DestroyItems()
	{
		List<Transform> items = getStageCapsuleGrid.GetChildList();
		for (int i = 0; i < items.Count; i++)
		{
			PoolManager.Pools["UI"].Despawn(items[i], Pool_UI.instance.transform);
		}

		items = rewardGrid.GetChildList();
		for (int i = 0; i < items.Count; i++)
		{
			PoolManager.Pools["UI"].Despawn(items[i], Pool_UI.instance.transform);
		}
	}

	/// <summary>
	/// Closes the opened capsules and shows the clear info.
	/// </summary>
	public void OnRewardOkButtonClick()
	{
		SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

		clearRewardObj.SetActive(false);
		clearInfoObj.SetActive(true);

		ShowNewCharPopup(0);
	}

	/// <summary>
	/// New heroes are shown one after another.
	/// </summary>
	void ShowNewCharPopup(int index)
	{
		if (index >= NewGetCharList.Count)
		{
			return;
		}

		GD_Char newChar = CharSettingManager.instance.DefaultSetGDChar(CharTable.instance.GetCharInfo(NewGetCharList[index].CharId), 0, true);
		PopupManager.instance.ShowPopupNewChar(newChar, (bool bRc) =>
		{
			ShowNewCharPopup(index + 1);
		});
	}

	/// <summary>
	/// Opens the team view of the stage to play next: after a clear the following stage, once;
	/// otherwise the stage just played.
	/// </summary>
	public void OnShowNextStageInfo()
	{
		SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

		GD_UserInfo userInfo = GameData.instance.userInfo;
		if (gameObject.activeSelf && !_isMovedNextStage)
		{
			StageInfo stageInfo = StageTable.instance.GetStageInfoSimple(userInfo.CurrStage);
			if (IsExistNextStage(stageInfo))
			{
				userInfo.CurrStage = stageInfo.StageNum + 1;
				switch (stageInfo.DifficultyType)
				{
					case DifficultyType.Easy:
						userInfo.CurrStage_Easy = userInfo.CurrStage;
						break;
					case DifficultyType.Hard:
						userInfo.CurrStage_Hard = userInfo.CurrStage;
						break;
					case DifficultyType.Hell:
						userInfo.CurrStage_Hell = userInfo.CurrStage;
						break;
				}
			}
			_isMovedNextStage = true;
		}

		PopupManager.instance.ShowStageCharInfoManager(delegate(bool bRc){});
	}

	/// <summary>
	/// Back to the lobby.
	/// </summary>
	public void GoMenu()
	{
		SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

		DestroyItems();
		clearRewardObj.SetActive(false);
		clearInfoObj.SetActive(false);
		gameObject.SetActive(false);

		PuzzleManager.instance.GoMenuFromStage();
	}
}
