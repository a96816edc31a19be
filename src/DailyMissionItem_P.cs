/*
 * Shows one daily mission row and pays out its reward. SetDailyMissionItem_P reads the player's
 * progress for the mission type from GameData and picks one of three states: claimable, already
 * claimed, or in progress. It also stores a SortOrder and CompleteRate, which
 * DailyMissionManager.CustomSort uses to order the rows. GetDailyMissionReward credits every
 * reward and writes -1 as the mission's progress to mark it claimed. It then calls
 * SetDailyMissionItem_P again so the row redraws in its claimed state.
 */
using UnityEngine;
using System.Text;				//! StringBuilder 사용.

public class DailyMissionItem_P : MonoBehaviour {

	//! Label
	public UILabel nameLabel;
	public UILabel currentValueLabel;
	public GameObject getBtnObj;

	//! Sprite
	public UISprite missionSprite;
	public UILabel descLabel;
	public UISprite rewardSprite;
	public UILabel rewardLabel;

	//! Get 버튼 라벨
	public UILabel getLabel;

	//! Slider
	public UISlider countSlider;

	//! Disable Sprite
	public UISprite disableSprite;

	//! Get Button
	public UIButton getButton;
	public UILabel getBtnBgLabel;

	//! String Builder
	private StringBuilder _sb = new StringBuilder();

	//! Mission Info
	private DailyMissionInfo_P _dailyMissionInfo;


	//! Is Get Able
	private bool _isGetAble = false;


	//! Sort Order
	private int _sortOrder = 0;
	/// <summary>
	/// CustomSort orders rows by this value, lowest first: -1 when claimable, goal minus current
	/// while in progress, and int.MaxValue once claimed.
	/// </summary>
	public int SortOrder
	{
		get { return _sortOrder; }
		set { _sortOrder = value; }
	}

	//! Complete Rate
	private float _completeRate = 0;
	/// <summary>
	/// Progress as current divided by goal; among rows with equal SortOrder, CustomSort puts the
	/// higher rate first. For a claimed row current is -1, so with a goal of 5 this holds -0.2.
	/// </summary>
	public float CompleteRate
	{
		get { return _completeRate; }
		set { _completeRate = value; }
	}


	//! Daily Mission Item P를 설정합니다.
	public void SetDailyMissionItem_P(DailyMissionInfo_P info)
	{
		// The shared StringBuilder is emptied by setting Length to 0 after every use, so each
		// AppendFormat starts from an empty buffer.
		missionSprite.spriteName = _sb.AppendFormat ("img_DailyMission_{0}_n", info.MissionType.ToString ()).ToString();
		_sb.Length = 0;

		nameLabel.text = Language.Get (info.MissionId.ToString (), "DailyMissionName");


		int current = 0;
		int goal = 0;

		goal = (int)info.MissionClearValue;

		_dailyMissionInfo = info;
			
		// A mission type not listed here leaves current at 0, so the row shows as in progress with
		// nothing done.
		switch (info.MissionType) {

		case MissionType.AllClear:
			current = GameData.instance.userInfo.CurrentDailyMissionValue.AllClear;
			break;

		case MissionType.StageClear:
			current = GameData.instance.userInfo.CurrentDailyMissionValue.StageClear;
			break;

		case MissionType.CharLvUp:
			current = GameData.instance.userInfo.CurrentDailyMissionValue.CharLvUp;
			break;

		case MissionType.CharEnhance:
			current = GameData.instance.userInfo.CurrentDailyMissionValue.CharEnhance;
			break;

		case MissionType.ChestOpen:
			current = GameData.instance.userInfo.CurrentDailyMissionValue.ChestOpen;
			break;

		case MissionType.MasteryLvUp:
			current = GameData.instance.userInfo.CurrentDailyMissionValue.MasteryLvUp;
			break;

		case MissionType.CampUpgrade:
			current = GameData.instance.userInfo.CurrentDailyMissionValue.CampUpgrade;
			break;

		case MissionType.LabBuffUpgrade:
			current = GameData.instance.userInfo.CurrentDailyMissionValue.LabBuffUpgrade;
			break;
		}

		//! 슬라이더 백분율 설정
		countSlider.value = (float)current / (float)goal;
		// Example: 3 of 5 done gives 0.6 for both the slider and CompleteRate.
		CompleteRate = (float)current / (float)goal;

		//! current count가 goal count보다 크거나 같은 경우
		if (current >= goal) {					
			
			//! disable sprite를 비활성화합니다.
			disableSprite.enabled = false;

			currentValueLabel.text = _sb.AppendFormat ("{0}/{1}", current, goal).ToString ();
			_sb.Length = 0;

			getBtnObj.SetActive (true);
			getLabel.text = Language.Get ("MISSION_BTN_RewardGet", "UIMission");
			getButton.normalSprite = "btn_06_n";
			CommonData.ChangeLabel (getBtnBgLabel, LabelSize.XLarge, LabelType.Normal, true);
			// _isGetAble gates GetDailyMissionReward, and only this branch sets it true.
			_isGetAble = true;
			_sortOrder = -1;
		} 
			
		else if (current == -1) {
			// -1 is the marker GetDailyMissionReward writes after payout, so the slider is forced
			// full and the label shows goal/goal, e.g. 5/5, instead of the stored -1. This test
			// comes after current >= goal, so it is reached only when goal is above -1.
			countSlider.value = 1;

			//! disable sprite를 활성화합니다.
			disableSprite.enabled = true;

			currentValueLabel.text = _sb.AppendFormat ("{0}/{1}", goal, goal).ToString ();
			_sb.Length = 0;

			getBtnObj.SetActive (true);
			getLabel.text = Language.Get ("MISSION_BTN_Done", "UIMission");
			getButton.normalSprite = "btn_04_d";
			CommonData.ChangeLabel (getBtnBgLabel, LabelSize.XLarge, LabelType.Normal, true);
			_isGetAble = false;
			// int.MaxValue sends claimed rows to the end of the grid.
			_sortOrder = int.MaxValue;
		}

		else {
			//! disable sprite를 비활성화합니다.
			disableSprite.enabled = false;

			currentValueLabel.text = _sb.AppendFormat ("{0}/{1}", current, goal).ToString ();
			_sb.Length = 0;

			getBtnObj.SetActive (true);
			getLabel.text = Language.Get ("MISSION_BTN_RewardGet", "UIMission");
			getButton.normalSprite = "btn_04_d";
			CommonData.ChangeLabel (getBtnBgLabel, LabelSize.XLarge, LabelType.Disable, true);
			_isGetAble = false;
			// Fewer steps left sorts earlier: goal 10 with 7 done gives 3, which sorts ahead of
			// goal 5 with 1 done at 4.
			_sortOrder = goal - current;
		}

		// The localized description is used as a format string, with the goal as {0}.
		descLabel.text = _sb.AppendFormat (Language.Get (info.MissionId.ToString (), "DailyMissionDesc"), goal).ToString ();
		_sb.Length = 0;

		// Only the first reward is shown, so the list is expected to hold at least one entry.
		// Types other than Gold and Cash leave the icon's previous sprite name unchanged.
		switch (info.RewardList [0].RewardType) {
		
		case RewardType.Gold:
			rewardSprite.spriteName = "ico_gold_n";
			break;

		case RewardType.Cash:
			rewardSprite.spriteName = "ico_gem_n";
			break;
		}

		rewardLabel.text = info.RewardList[0].RewardValue.ToString();
	}

	//! Get Daily Mission Reward 버튼 클릭
	public void GetDailyMissionReward()
	{
		// Blocks payout unless the last SetDailyMissionItem_P call found the mission complete and
		// not yet claimed.
		if (!_isGetAble) {
			return;
		}

		// Every reward in the list is credited, unlike the row, which shows only the first. A type
		// without a case here adds nothing, but it still gets a notice unless it is None.
		for(int i=0; i<_dailyMissionInfo.RewardList.Count; i++) {
			switch (_dailyMissionInfo.RewardList [i].RewardType) {

			case RewardType.Gold:
				GameData.instance.userInfo.Gold += (int)_dailyMissionInfo.RewardList [i].RewardValue;
				break;

			case RewardType.Cash:
				GameData.instance.userInfo.FreeCash += (int)_dailyMissionInfo.RewardList [i].RewardValue;
				break;

			case RewardType.NormalCharChest:
				GameData.instance.userInfo.HaveChestCnt.NormalCharChestCnt += (int)_dailyMissionInfo.RewardList [i].RewardValue;
				break;

			case RewardType.RareCharChest:
				GameData.instance.userInfo.HaveChestCnt.RareCharChestCnt += (int)_dailyMissionInfo.RewardList [i].RewardValue;
				break;

			case RewardType.EpicCharChest:
				GameData.instance.userInfo.HaveChestCnt.EpicCharChestCnt += (int)_dailyMissionInfo.RewardList [i].RewardValue;
				break;

			case RewardType.LegendCharChest:
				GameData.instance.userInfo.HaveChestCnt.LegendCharChestCnt += (int)_dailyMissionInfo.RewardList [i].RewardValue;
				break;
			}

			if (_dailyMissionInfo.RewardList [i].RewardType != RewardType.None) {
				SimpleNotice.instance.AddSimpleNoticeWithRewardType (_dailyMissionInfo.RewardList [i].RewardType, 
					_dailyMissionInfo.RewardList [i].RewardValue.ToString (), null, true);
			}
		}
			
		// Writing -1 marks the mission claimed. The redraw below then takes the claimed branch,
		// which clears _isGetAble so a second click pays nothing.
		switch (_dailyMissionInfo.MissionType) {

		case MissionType.AllClear:
			GameData.instance.userInfo.CurrentDailyMissionValue.AllClear = -1;
			break;

		case MissionType.StageClear:
			GameData.instance.userInfo.CurrentDailyMissionValue.StageClear = -1;
			break;

		case MissionType.CharLvUp:
			GameData.instance.userInfo.CurrentDailyMissionValue.CharLvUp = -1;
			break;

		case MissionType.CharEnhance:
			GameData.instance.userInfo.CurrentDailyMissionValue.CharEnhance = -1;
			break;

		case MissionType.ChestOpen:
			GameData.instance.userInfo.CurrentDailyMissionValue.ChestOpen = -1;
			break;

		case MissionType.MasteryLvUp:
			GameData.instance.userInfo.CurrentDailyMissionValue.MasteryLvUp = -1;
			break;

		case MissionType.CampUpgrade:
			GameData.instance.userInfo.CurrentDailyMissionValue.CampUpgrade = -1;
			break;

		case MissionType.LabBuffUpgrade:
			GameData.instance.userInfo.CurrentDailyMissionValue.LabBuffUpgrade = -1;
			break;
		}

		MoneyManager.instance.UpdateMoney ();
		// The money display is refreshed before the row redraws in its claimed state.
		// CheckDailyMission runs last, after the progress value is already -1.
		SetDailyMissionItem_P (_dailyMissionInfo);
		MissionManager_P.instance.CheckDailyMission ();
	}
}
