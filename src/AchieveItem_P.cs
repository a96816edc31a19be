/*
 * Shows one achievement row. SetAchieveItem reads the player's progress counter for the
 * achievement's type, fills the labels and slider, and picks one of three states: already claimed,
 * claimable, or in progress. Each state sets the button look, _isGetAble and SortOrder.
 * GetAchieveReward is the claim handler: it acts only when the last SetAchieveItem chose the
 * claimable state, credits the reward to GameData's user info and records the id as claimed. It
 * then either moves the row to the next achievement in the same group or leaves it in the done
 * look.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Text;
using UnityEngine;

public class AchieveItem_P : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel currentValueLabel;
	public GameObject getBtnObj;
	public UISprite achieveSprite;
	public UILabel descLabel;
	public UISprite rewardSprite;
	public UILabel rewardLabel;
	public UILabel getLabel;
	public UISlider countSlider;
	public UISprite disableSprite;
	public UIButton getButton;
	public UILabel getBtnBgLabel;

	/// <summary>
	/// Kept so GetAchieveReward can read the reward and group of the achievement last shown.
	/// </summary>
	AchieveInfo _achieveInfo;
	/// <summary>
	/// True only while the shown achievement is met and not yet claimed; it gates GetAchieveReward.
	/// </summary>
	bool _isGetAble = false;

	/// <summary>
	/// Set by SetAchieveItem: -1 when claimable, int.MaxValue once claimed, and otherwise the count
	/// still missing, so rows closer to their goal get lower values.
	/// </summary>
	int _sortOrder = 0;
	public int SortOrder
	{
		set
		{
			_sortOrder = value;
		}
		get
		{
			return _sortOrder;
		}
	}

	/// <summary>
	/// Current value over goal as a float; it is not clamped, so it goes above 1 when progress
	/// passes the goal.
	/// </summary>
	float _completeRate = 0f;
	public float CompleteRate
	{
		set
		{
			_completeRate = value;
		}
		get
		{
			return _completeRate;
		}
	}

	/// <summary>
	/// Reused for every formatted text, and each use sets Length back to 0. AppendFormat appends,
	/// so without the reset the next text would start with the previous one.
	/// </summary>
	StringBuilder _sb = new StringBuilder();
	public void SetAchieveItem(AchieveInfo info)
	{
		_achieveInfo = info;

		//<! sprite Render
		achieveSprite.spriteName = _sb.AppendFormat("img_Achieve_{0}_n", info.AchieveType.ToString()).ToString();
		_sb.Length = 0;

		//<! title
		nameLabel.text = _sb.AppendFormat(Language.Get(info.Group.ToString(), "AchieveName"), info.SubIndex).ToString();
		_sb.Length = 0;

		int currentValue = 0;
		int needValue = 0;

		needValue = (int)info.AchieveClearValue;

		// Stage clear progress is the count of cleared stages, while the other types read a
		// running counter; a type not in this switch leaves currentValue at 0.
		switch (info.AchieveType)
		{
		case AchieveType.StageClearAccu:
			currentValue = GameData.instance.userInfo.ClearStageInfoList.Count;
			break;

		case AchieveType.CharAccu:
			currentValue = GameData.instance.userInfo.CurrentAchieveValue.CharAccu;
			break;

		case AchieveType.CharLvUpAccu:
			currentValue = GameData.instance.userInfo.CurrentAchieveValue.CharLvUpAccu;
			break;

		case AchieveType.CharEnhanceAccu:
			currentValue = GameData.instance.userInfo.CurrentAchieveValue.CharEnhanceAccu;
			break;

		case AchieveType.CapsuleAccu:
			currentValue = GameData.instance.userInfo.CurrentAchieveValue.CapsuleAccu;
			break;
		}

		countSlider.value = (float)currentValue / (float)needValue;
		CompleteRate = (float)currentValue / (float)needValue;

		//<! get
		if (GameData.instance.userInfo.GetAchieveList.Exists(x => x == info.AchieveId.ToString()))
		{
			disableSprite.enabled = true;
			currentValueLabel.text = _sb.AppendFormat("{0}/{1}", currentValue, needValue).ToString();
			_sb.Length = 0;
			getBtnObj.SetActive(true);
			getLabel.text = Language.Get("MISSION_BTN_Done", "UIMission");
			getButton.normalSprite = "btn_04_d";
			CommonData.ChangeLabel(getBtnBgLabel, LabelSize.XLarge, LabelType.Disable, true);

			_isGetAble = false;
			SortOrder = int.MaxValue;
		}
		//<! active
		else if (currentValue >= needValue)
		{
			disableSprite.enabled = false;
			currentValueLabel.text = _sb.AppendFormat("{0} / {1}", currentValue, needValue).ToString();
			_sb.Length = 0;
			getBtnObj.SetActive(true);
			getLabel.text = Language.Get("MISSION_BTN_RewardGet", "UIMission");
			getButton.normalSprite = "btn_06_n";
			CommonData.ChangeLabel(getBtnBgLabel, LabelSize.XLarge, LabelType.Normal, true);

			_isGetAble = true;
			SortOrder = -1;
		}
		//<! inactive
		else
		{
			disableSprite.enabled = false;
			currentValueLabel.text = _sb.AppendFormat("{0} / {1}", currentValue, needValue).ToString();
			_sb.Length = 0;
			getBtnObj.SetActive(true);
			getLabel.text = Language.Get("MISSION_BTN_Done", "UIMission");
			getButton.normalSprite = "btn_04_d";
			CommonData.ChangeLabel(getBtnBgLabel, LabelSize.XLarge, LabelType.Disable, true);

			_isGetAble = false;
			SortOrder = needValue - currentValue;
		}

		//<! desc
		descLabel.text = _sb.AppendFormat(Language.Get(info.Group.ToString(), "AchieveDesc"), needValue).ToString();
		_sb.Length = 0;

		//<! reward
		switch(info.RewardType)
		{
		case RewardType.Gold:
			rewardSprite.spriteName = "ico_gold_n";
			break;

		case RewardType.Cash:
			rewardSprite.spriteName = "ico_gem_n";
			break;
		}

		rewardLabel.text = info.RewardValue.ToString();
	}

	public void GetAchieveReward()
	{
		// Returns unless the last SetAchieveItem chose the claimable state.
		if (!_isGetAble)
		{
			return;
		}

		switch (_achieveInfo.RewardType)
		{
		case RewardType.Gold:
			SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.GoldGet, _achieveInfo.RewardValue.ToString());
			GameData.instance.userInfo.Gold += _achieveInfo.RewardValue;
			break;
		case RewardType.Cash:
			SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.CashGet, _achieveInfo.RewardValue.ToString());
			GameData.instance.userInfo.FreeCash += _achieveInfo.RewardValue;
			break;
		
		case RewardType.NormalCharChest:
			SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.NormalCharChest);
			// Chest rewards cast RewardValue to int and add that many chests of the matching
			// grade.
			GameData.instance.userInfo.HaveChestCnt.NormalCharChestCnt += (int)_achieveInfo.RewardValue;
			break;

		case RewardType.RareCharChest:
			SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.RareCharChest);
			GameData.instance.userInfo.HaveChestCnt.RareCharChestCnt += (int)_achieveInfo.RewardValue;
			break;

		case RewardType.EpicCharChest:
			SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.EpicCharChest);
			GameData.instance.userInfo.HaveChestCnt.EpicCharChestCnt += (int)_achieveInfo.RewardValue;
			break;

		case RewardType.LegendCharChest:
			SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.LegendCharChest);
			GameData.instance.userInfo.HaveChestCnt.LegendCharChestCnt += (int)_achieveInfo.RewardValue;
			break;
		}

		// The id is recorded before the next SetAchieveItem, so showing this achievement again
		// gives the claimed state.
		GameData.instance.userInfo.GetAchieveList.Add(_achieveInfo.AchieveId.ToString());

		// Example: SubIndex 3 in a group of length 3 gives 4 > 3, so the row stays on this
		// achievement in the done look. SubIndex 2 loads sub-index 3 and recomputes every label,
		// the state and SortOrder.
		int nextSubIndex = (int)_achieveInfo.SubIndex + 1;
		if (nextSubIndex > AchieveTable.instance.GetGroupLength((int)_achieveInfo.Group))
		{
			disableSprite.enabled = true;
			_isGetAble = false;
			getLabel.text = Language.Get("MISSION_BTN_Done", "UIMission");
			getButton.normalSprite = "btn_04_d";
			CommonData.ChangeLabel(getBtnBgLabel, LabelSize.XLarge, LabelType.Disable, true);
		}
		else
		{
			SetAchieveItem(AchieveTable.instance.GetAchieveInfo((int)_achieveInfo.Group, nextSubIndex));
		}

		// Refreshes the money display, then lets the mission manager recheck achievements now that
		// user info has changed.
		MoneyManager.instance.UpdateMoney();

		MissionManager_P.instance.CheckAchieve();
	}
}
