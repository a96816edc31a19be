/*
 * Builds one stage button in a chapter map from a StageInfo and the player's progress on the
 * current difficulty. SetChapterItem must run first: it stores the stage and the best stage
 * reached, and SelectChapterItem and the reward popup methods read both later. It chooses the
 * cleared, open or locked look, marks boss stages, and shows a special reward until the stage is
 * passed. Selection is shared through stageInfoManager.CurrentSeletChapterItem, so each item that
 * becomes selected turns off the previous item's highlight and then registers itself.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Text;
using System.Globalization;
using UnityEngine;

public class ChapterItem : MonoBehaviour
{
	public UILabel bossLabel;

	public UILabel stageLabel;

	public UISprite rewardBgSprite;

	public UISprite starSprite;

	public UISprite rewardSprite;

	public UISprite bgSprite;

	public UISprite nextSprite;

	public UISprite selectSprite;

	public UISprite bossSprite;

	public GameObject stageRewardObj;

	/// <summary>
	/// Set only by SetChapterItem; every other method reads it and assumes it is already assigned.
	/// </summary>
	private StageInfo _stageInfo;

	/// <summary>
	/// Best stage for the difficulty that was current when SetChapterItem ran. It stays 0 if that
	/// difficulty is not Easy, Hard or Hell.
	/// </summary>
	private int _bestStage;

	public GameObject genericRewardObj;

	public GameObject charRewardObj;

	public CharMiniItem charMiniItem;

	public UILabel rewardValueLabel;

	/// <summary>
	/// Shared buffer: each use sets Length to 0 right after ToString, so the next append starts
	/// empty.
	/// </summary>
	private StringBuilder _sb = new StringBuilder();

	public void SetChapterItem(StageInfo info)
	{
		this._stageInfo = info;
		this.stageLabel.text = info.ChapterStageNum.ToString();
		this._bestStage = 0;
		switch (StageInfoManager.instance.CurrDifficultyType)
		{
		case DifficultyType.Easy:
			this._bestStage = GameData.instance.userInfo.BestStage_Easy;
			break;
		case DifficultyType.Hard:
			this._bestStage = GameData.instance.userInfo.BestStage_Hard;
			break;
		case DifficultyType.Hell:
			this._bestStage = GameData.instance.userInfo.BestStage_Hell;
			break;
		}
		// The stage counts as cleared when any ClearStageInfo has its StageId. A star count of 0
		// or 1 uses the one-star set, and any count above 3 keeps the previous sprite name.
		if (GameData.instance.userInfo.ClearStageInfoList.Exists((ClearStageInfo x) => x.StageId == info.StageId))
		{
			this.starSprite.enabled = true;
			switch (GameData.instance.userInfo.ClearStageInfoList.Find((ClearStageInfo x) => x.StageId == info.StageId).Star)
			{
			case 0:
			case 1:
				this.starSprite.spriteName = this._sb.Append("img_starset_01").ToString();
				this._sb.Length = 0;
				break;
			case 2:
				this.starSprite.spriteName = this._sb.Append("img_starset_02").ToString();
				this._sb.Length = 0;
				break;
			case 3:
				this.starSprite.spriteName = this._sb.Append("img_starset_03").ToString();
				this._sb.Length = 0;
				break;
			}
			this.bgSprite.spriteName = "btn_stage_clear";
			CommonData.ChangeLabel(this.stageLabel, LabelSize.Large, LabelType.Normal, true);
			this.nextSprite.spriteName = "img_railroad_a";
		}
		else if ((int)info.StageNum == this._bestStage)
		{
			this.starSprite.enabled = false;
			this.bgSprite.spriteName = "btn_stage_release";
			CommonData.ChangeLabel(this.stageLabel, LabelSize.Large, LabelType.Point, true);
			this.nextSprite.spriteName = "img_railroad_n";
		}
		else
		{
			this.starSprite.enabled = false;
			this.bgSprite.spriteName = "btn_stage_lock";
			CommonData.ChangeLabel(this.stageLabel, LabelSize.Large, LabelType.Disable, true);
			this.nextSprite.spriteName = "img_railroad_n";
		}
		// Every tenth stage in a chapter (10, 20, …) is a boss stage. It shows the boss mark and
		// hides the connector to the next stage.
		if (info.ChapterStageNum % 10 == 0)
		{
			this.bossSprite.enabled = true;
			this.nextSprite.enabled = false;
		}
		else
		{
			this.bossSprite.enabled = false;
			this.nextSprite.enabled = true;
		}
		// The item for the current stage highlights itself and shows its enemies, so building the
		// list restores the saved selection.
		if (GameData.instance.userInfo.CurrStage == info.StageNum)
		{
			this.selectSprite.enabled = true;
			MenuManager.instance.stageInfoManager.CurrentSeletChapterItem = base.gameObject;
			StageInfoManager.instance.ShowStageEnemy(info.EnemySpawnInfoList);
		}
		else
		{
			this.selectSprite.enabled = false;
		}
		// Rewards are hidden once the best stage is past this one. For example, with best 12,
		// stage 11 hides its reward while stage 12 still shows it.
		if (this._bestStage > (int)this._stageInfo.StageNum)
		{
			this.stageRewardObj.SetActive(false);
			return;
		}
		// Chapter 10 stage 20 also hides its reward once it is cleared, even though it was not
		// hidden by the check above.
		if (this._stageInfo.Chapter == 10 && this._stageInfo.ChapterStageNum == 20 && GameData.instance.userInfo.ClearStageInfoList.Exists((ClearStageInfo x) => x.StageId == info.StageId))
		{
			this.stageRewardObj.SetActive(false);
			return;
		}
		// Shown by default; the None case turns it back off.
		this.stageRewardObj.SetActive(true);
		float num = 0f;
		switch (info.SpRewardType)
		{
		case RewardType.None:
			this.stageRewardObj.SetActive(false);
			break;
		case RewardType.Gold:
			this.rewardSprite.spriteName = this._sb.Append("ico_gold_n").ToString();
			this._sb.Length = 0;
			this.rewardBgSprite.spriteName = "img_message_n";
			this.genericRewardObj.SetActive(true);
			this.charRewardObj.SetActive(false);
			// The value is parsed with the invariant culture. Amounts of 10000 or more are
			// shortened: "25400" becomes 25.4 and then "25K", while "9500" is shown unchanged.
			num = float.Parse(info.SpRewardValue, CultureInfo.InvariantCulture);
			if (num >= 10000f)
			{
				num /= 1000f;
				this.rewardValueLabel.text = this._sb.AppendFormat("{0}K", string.Format("{0:f0}", num)).ToString();
				this._sb.Length = 0;
			}
			else
			{
				this.rewardValueLabel.text = info.SpRewardValue;
			}
			break;
		// Gems use the same shortening rule as gold.
		case RewardType.Cash:
			this.rewardSprite.spriteName = this._sb.Append("ico_gem_n").ToString();
			this._sb.Length = 0;
			this.rewardBgSprite.spriteName = "img_message_n";
			this.genericRewardObj.SetActive(true);
			this.charRewardObj.SetActive(false);
			num = float.Parse(info.SpRewardValue, CultureInfo.InvariantCulture);
			if (num >= 10000f)
			{
				num /= 1000f;
				this.rewardValueLabel.text = this._sb.AppendFormat("{0}K", string.Format("{0:f0}", num)).ToString();
				this._sb.Length = 0;
			}
			else
			{
				this.rewardValueLabel.text = info.SpRewardValue;
			}
			break;
		// Chest rewards show their value as a count, for example "x2".
		case RewardType.NormalCharChest:
			this.rewardSprite.spriteName = this._sb.Append("img_treasure_minibox_01").ToString();
			this._sb.Length = 0;
			this.rewardBgSprite.spriteName = "img_message_n";
			this.genericRewardObj.SetActive(true);
			this.charRewardObj.SetActive(false);
			this.rewardValueLabel.text = this._sb.AppendFormat("x{0}", info.SpRewardValue).ToString();
			this._sb.Length = 0;
			break;
		case RewardType.RareCharChest:
			this.rewardSprite.spriteName = this._sb.Append("img_treasure_minibox_02").ToString();
			this._sb.Length = 0;
			this.rewardBgSprite.spriteName = "img_message_n";
			this.genericRewardObj.SetActive(true);
			this.charRewardObj.SetActive(false);
			this.rewardValueLabel.text = this._sb.AppendFormat("x{0}", info.SpRewardValue).ToString();
			this._sb.Length = 0;
			break;
		case RewardType.EpicCharChest:
			this.rewardSprite.spriteName = this._sb.Append("img_treasure_minibox_03").ToString();
			this._sb.Length = 0;
			this.rewardBgSprite.spriteName = "img_message_n";
			this.genericRewardObj.SetActive(true);
			this.charRewardObj.SetActive(false);
			this.rewardValueLabel.text = this._sb.AppendFormat("x{0}", info.SpRewardValue).ToString();
			this._sb.Length = 0;
			break;
		case RewardType.LegendCharChest:
			this.rewardSprite.spriteName = this._sb.Append("img_treasure_minibox_04").ToString();
			this._sb.Length = 0;
			this.rewardBgSprite.spriteName = "img_message_n";
			this.genericRewardObj.SetActive(true);
			this.charRewardObj.SetActive(false);
			this.rewardValueLabel.text = this._sb.AppendFormat("x{0}", info.SpRewardValue).ToString();
			this._sb.Length = 0;
			break;
		// SpRewardValue holds a character id here. A default GD_Char built from it goes into
		// charMiniItem, and OnShowCharInfo later reads it from there. The count comes from
		// SpRewardCount instead.
		case RewardType.CharId:
		{
			CharInfo charInfo = CharTable.instance.GetCharInfo(info.SpRewardValue);
			GD_Char gD_Char = CharSettingManager.instance.DefaultSetGDChar(CharTable.instance.GetCharInfo(charInfo.CharId), 0, true);
			this.charMiniItem.SetCharMiniItem(gD_Char);
			this.rewardBgSprite.spriteName = "img_message_a";
			this.genericRewardObj.SetActive(false);
			this.charRewardObj.SetActive(true);
			this.rewardValueLabel.text = this._sb.AppendFormat("x{0}", info.SpRewardCount).ToString();
			this._sb.Length = 0;
			break;
		}
		}
	}

	public void SelectChapterItem()
	{
		// A stage above the best stage is locked and only plays the cancel sound, unless admin
		// mode is on. The best stage itself can be selected.
		if (this._bestStage < (int)this._stageInfo.StageNum && !MenuManager.instance.IsAdmin)
		{
			SoundManager.instance.PlayUISFX(UISoundType.sfx_cancel_btn);
			return;
		}
		SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
		// Clears the old highlight before this item takes over the selection.
		if (MenuManager.instance.stageInfoManager.CurrentSeletChapterItem != null)
		{
			MenuManager.instance.stageInfoManager.CurrentSeletChapterItem.GetComponent<ChapterItem>().selectSprite.enabled = false;
		}
		// Writes the general current stage first, then copies it into the slot for the active
		// difficulty.
		GameData.instance.userInfo.CurrStage = this._stageInfo.StageNum;
		switch (StageInfoManager.instance.CurrDifficultyType)
		{
		case DifficultyType.Easy:
			GameData.instance.userInfo.CurrStage_Easy = GameData.instance.userInfo.CurrStage;
			break;
		case DifficultyType.Hard:
			GameData.instance.userInfo.CurrStage_Hard = GameData.instance.userInfo.CurrStage;
			break;
		case DifficultyType.Hell:
			GameData.instance.userInfo.CurrStage_Hell = GameData.instance.userInfo.CurrStage;
			break;
		}
		MenuManager.instance.stageInfoManager.CurrentSeletChapterItem = base.gameObject;
		this.selectSprite.enabled = true;
		StageInfoManager.instance.ShowStageEnemy(this._stageInfo.EnemySpawnInfoList);
	}

	/// <summary>
	/// Character rewards open the character popup; all other types go to the chest path, which
	/// ignores non-chest types.
	/// </summary>
	public void OnShowRewardInfo()
	{
		if (this._stageInfo.SpRewardType == RewardType.CharId)
		{
			this.OnShowCharInfo();
		}
		else
		{
			this.OnShowChestBoxInfo();
		}
	}

	public void OnShowCharInfo()
	{
		if (this._stageInfo.SpRewardType != RewardType.CharId)
		{
			return;
		}
		// Uses the GD_Char that SetChapterItem's CharId branch stored in charMiniItem. The
		// callback ignores its result.
		PopupManager.instance.ShowCharInfoManager(PopupCharInfoType.DummyChar, this.charMiniItem.GD_Char, delegate(bool bRc)
		{
		});
	}

	public void OnShowChestBoxInfo()
	{
		// Only the four chest reward types map to a popup type; gold, gems and None leave it at
		// None, so nothing opens.
		ChestBoxInfoType chestBoxInfoType = ChestBoxInfoType.None;
		switch (this._stageInfo.SpRewardType)
		{
		case RewardType.NormalCharChest:
			chestBoxInfoType = ChestBoxInfoType.Normal;
			break;
		case RewardType.RareCharChest:
			chestBoxInfoType = ChestBoxInfoType.Rare;
			break;
		case RewardType.EpicCharChest:
			chestBoxInfoType = ChestBoxInfoType.Epic;
			break;
		case RewardType.LegendCharChest:
			chestBoxInfoType = ChestBoxInfoType.Legend;
			break;
		}
		if (chestBoxInfoType != ChestBoxInfoType.None)
		{
			SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
			PopupManager.instance.ShowpopupChestBoxDescObj(delegate(bool bRc)
			{
			}, chestBoxInfoType);
		}
	}
}
