/*
 * Drives one row of a character's upgrade panel, either the evolve step or one transcend step. It
 * shows the character before (charA) and after (charB), the extra max level, the buff lines, the
 * gem cost and whether the step can be bought. Each Set method first clears the buff labels and
 * stores the character, its table info and the upgrade type. UpgradeChar later reads that stored
 * type to run either the evolve or the transcend action through CharSettingManager, then asks
 * CharInfoManager to recheck upgradeability. Completion, affordability and button visibility are
 * all decided when the row is set, so a Set call must come before any upgrade call.
 */
using System.Text;
using UnityEngine;

public class CharUpgradeItem : MonoBehaviour
{
	public UILabel typeLabel;

	public CharItem charA;

	public CharItem charB;

	public UILabel levelMaxUpLabel;

	public UILabel[] buffLabel;

	public UISprite bgSprite;

	public UISprite moneySprit;

	public UILabel moneyLabel;

	public UILabel prerequisiteLabel;

	public UISprite valueSprite;

	public UILabel valueLabel;

	public GameObject upgradeEndObj;

	public UILabel upgradeCompleteLabel;

	public UILabel upgradeAbilityLabel;

	public GameObject upgradeButton;

	public UISprite upgradeButtonBgSprite;

	public UILabel upgradeButtonLabel;

	/// <summary>
	/// Character this row was built for. UpgradeTranscendChar replaces it with CharInfoManager's
	/// current character before checking its level.
	/// </summary>
	private GD_Char _gd_char;

	private CharInfo _charInfo;

	/// <summary>
	/// Chosen by the Set call. UpgradeChar runs evolve for Evolve and transcend for every other
	/// value.
	/// </summary>
	private UpgradeType _upgradeType;

	/// <summary>
	/// Zero-based transcend step this row shows: the row offers the step up to Transcend level
	/// _transcendGrade + 1.
	/// </summary>
	private int _transcendGrade;

	private bool _isEvolve;

	/// <summary>
	/// Set to true only by the transcend setup; Update_AB_Char does nothing unless it is true.
	/// </summary>
	private bool _isTranscend;

	public GameObject upgradeInfoObj;

	public StringBuilder _sb = new StringBuilder();

	public void SetCharUpgradeEvolveItem(GD_Char gd_char, UpgradeType type)
	{
		_isEvolve = true;
		_isTranscend = false;
		levelMaxUpLabel.text = string.Empty;
		for (int i = 0; i < buffLabel.Length; i++)
		{
			buffLabel[i].text = _sb.Append(string.Empty).ToString();
			_sb.Length = 0;
		}
		_gd_char = gd_char;
		_charInfo = CharTable.instance.GetCharInfo(gd_char.CharId);
		_upgradeType = type;
		// Two separate copies let charA and charB be changed for display without touching gd_char
		// itself.
		GD_Char gD_Char = CommonData.CopyGDChar(gd_char);
		GD_Char gD_Char2 = CommonData.CopyGDChar(gd_char);
		// An objectId other than the "None" marker replaces the shown id, and the before card then
		// shows no transcend level.
		if (gD_Char.objectId != "None")
		{
			gD_Char.CharId = gD_Char.objectId;
			gD_Char.Transcend = 0;
		}
		gD_Char.Count = 1;
		charA.SetHaveCharItem(gD_Char, false);
		// The after card uses the "Ev_" form of the id; CharId "A" with objectId "None" becomes
		// "Ev_A".
		if (gD_Char2.objectId != "None")
		{
			gD_Char2.CharId = "Ev_" + gD_Char2.objectId;
		}
		else
		{
			gD_Char2.CharId = "Ev_" + gD_Char2.CharId;
			gD_Char2.Transcend = 0;
		}
		gD_Char2.IsEvolve = true;
		gD_Char2.Count = 1;
		charB.SetHaveCharItem(gD_Char2, false);
		CharStat charStat = GameMaster.instance.statUtils.GetBattleCharStat(StatUseType.CharDetails, GameData.instance.userInfo.UserId, _charInfo, gd_char);
		charStat = CampUpgradeTable.instance.AddCampCharBuff(charStat);
		// Power is (2 × Atk + Hp) / AtkSpeed, truncated to int; Atk 100, Hp 500 and AtkSpeed 1.0
		// give 700. Both cards show this same current value.
		int power = (int)((charStat.Atk * 2.0 + charStat.Hp) / charStat.AtkSpeed);
		UILabel uILabel = charA.powerLabel;
		string text = power.ToString();
		charB.powerLabel.text = text;
		uILabel.text = text;
		typeLabel.text = Language.Get("UNIT_INFO_LBL_Evolve", "UIUnit");
		CharInfo charInfo = new CharInfo();
		// Buff lines come from the evolved form's info: the table entry for "Ev_" + id when the
		// character is not yet evolved, otherwise its own info.
		charInfo = ((!_gd_char.IsEvolve) ? CharTable.instance.GetCharInfo("Ev_" + gd_char.CharId) : _charInfo);
		int buffLineCount = charInfo.AbilityBuffInfoList.Count;
		// At most three buff lines are written, so buffLabel needs at least as many entries as the
		// lines shown.
		if (buffLineCount >= 3)
		{
			buffLineCount = 3;
		}
		// Indexed by Grade - 1, so grade 1 reads entry 0. The grade must be at least 1 and within
		// the table.
		int grade = CommonTable.instance.EvolveMaxLvGrade[_charInfo.Grade - 1];
		levelMaxUpLabel.text = _sb.AppendFormat(Language.Get("UNIT_INFO_LBL_MaxLvUp", "UIUnit"), grade).ToString();
		_sb.Length = 0;
		for (int j = 0; j < buffLineCount; j++)
		{
			buffLabel[j].text = CharTable.instance.GetCharAbilityString(charInfo.AbilityBuffInfoList[j]);
		}
		// An evolved character shows the completed state, hides the cost panel and greys the
		// button sprite.
		if (gd_char.IsEvolve)
		{
			upgradeEndObj.SetActive(true);
			upgradeCompleteLabel.text = Language.Get("BTN_Done", "UICommon");
			upgradeInfoObj.SetActive(false);
			upgradeButtonBgSprite.spriteName = "btn_04_d";
		}
		else
		{
			upgradeEndObj.SetActive(false);
			upgradeCompleteLabel.text = Language.Get("BTN_Done", "UICommon");
			int evolveCash = CharSettingManager.instance.EvolveCachByGrade(_charInfo.Grade);
			upgradeInfoObj.SetActive(true);
			// Both conditions must hold to get the active button and normal labels. Total gems
			// must be at least the cost (cash 50 against cost 50 passes), and Enhance must reach
			// the grade's required level.
			if (GameData.instance.GetTotalCash() - evolveCash >= 0 && gd_char.Enhance >= CharSettingManager.instance.EvolveEnhanceByGrade(_charInfo.Grade))
			{
				upgradeButtonBgSprite.spriteName = "btn_05_n";
				moneySprit.spriteName = _sb.Append("ico_gem_n").ToString();
				_sb.Length = 0;
				CommonData.ChangeLabel(moneyLabel, LabelSize.Normal, LabelType.Normal, true);
				CommonData.ChangeLabel(upgradeButtonLabel, LabelSize.Small, LabelType.Normal, true);
			}
			else
			{
				upgradeButtonBgSprite.spriteName = "btn_04_d";
				moneySprit.spriteName = _sb.Append("ico_gem_d").ToString();
				_sb.Length = 0;
				CommonData.ChangeLabel(moneyLabel, LabelSize.Normal, LabelType.Disable, true);
				CommonData.ChangeLabel(upgradeButtonLabel, LabelSize.Small, LabelType.Disable, true);
			}
		}
		moneyLabel.text = CharSettingManager.instance.EvolveCachByGrade(_charInfo.Grade).ToString();
		valueSprite.spriteName = _sb.Append("ico_gem_n").ToString();
		_sb.Length = 0;
		valueLabel.text = CharSettingManager.instance.EvolveCachByGrade(_charInfo.Grade).ToString();
		prerequisiteLabel.text = _sb.AppendFormat(Language.Get("UNIT_INFO_LBL_EnhancePlus", "UIUnit"), CharSettingManager.instance.EvolveEnhanceByGrade(_charInfo.Grade)).ToString();
		_sb.Length = 0;
		upgradeAbilityLabel.text = Language.Get("UNIT_INFO_LBL_EvolveStats", "UIUnit");
		upgradeButtonLabel.text = Language.Get("UNIT_INFO_BTN_Evolve", "UIUnit");
		// The button shows only for a character with a real objectId, and only when the popup is
		// in Upgrade or BattleChar mode.
		if (gd_char.objectId != "None" && (CharInfoManager.instance.Type == PopupCharInfoType.Upgrade || CharInfoManager.instance.Type == PopupCharInfoType.BattleChar))
		{
			upgradeButton.SetActive(true);
		}
		else
		{
			upgradeButton.SetActive(false);
		}
	}

	public void SetCharUpgradeTranscendItem(GD_Char gd_char, UpgradeType type, int transcendGrade)
	{
		_isEvolve = false;
		_isTranscend = true;
		_transcendGrade = transcendGrade;
		levelMaxUpLabel.text = string.Empty;
		for (int i = 0; i < buffLabel.Length; i++)
		{
			buffLabel[i].text = _sb.Append(string.Empty).ToString();
			_sb.Length = 0;
		}
		_gd_char = gd_char;
		_charInfo = CharTable.instance.GetCharInfo(gd_char.CharId);
		_upgradeType = type;
		GD_Char gD_Char = CommonData.CopyGDChar(gd_char);
		GD_Char gD_Char2 = CommonData.CopyGDChar(gd_char);
		// Both cards are forced to the evolved id. charA shows level transcendGrade and charB one
		// level higher.
		gD_Char.Count = 1;
		gD_Char.Transcend = transcendGrade;
		if (!gD_Char.IsEvolve)
		{
			gD_Char.IsEvolve = true;
			gD_Char.CharId = "Ev_" + gD_Char.CharId;
		}
		charA.SetHaveCharItem(gD_Char, false);
		gD_Char2.Count = 1;
		gD_Char2.Transcend = transcendGrade + 1;
		if (!gD_Char2.IsEvolve)
		{
			gD_Char2.IsEvolve = true;
			gD_Char2.CharId = "Ev_" + gD_Char2.CharId;
		}
		charB.SetHaveCharItem(gD_Char2, false);
		CharStat charStat = GameMaster.instance.statUtils.GetBattleCharStat(StatUseType.CharDetails, GameData.instance.userInfo.UserId, _charInfo, gd_char);
		charStat = CampUpgradeTable.instance.AddCampCharBuff(charStat);
		int power = (int)((charStat.Atk * 2.0 + charStat.Hp) / charStat.AtkSpeed);
		UILabel uILabel = charA.powerLabel;
		string text = power.ToString();
		charB.powerLabel.text = text;
		uILabel.text = text;
		int grade = 0;
		// Cases cover next levels 1 to 3: transcendGrade 0 picks the Transcend1 text and
		// TranscendMaxLvGrade1. Any other value leaves typeLabel as it was and grade at 0.
		switch (transcendGrade + 1)
		{
		case 1:
			typeLabel.text = Language.Get("UNIT_INFO_LBL_Transcend1", "UIUnit");
			grade = CommonTable.instance.TranscendMaxLvGrade1[_charInfo.Grade - 1];
			break;
		case 2:
			typeLabel.text = Language.Get("UNIT_INFO_LBL_Transcend2", "UIUnit");
			grade = CommonTable.instance.TranscendMaxLvGrade2[_charInfo.Grade - 1];
			break;
		case 3:
			typeLabel.text = Language.Get("UNIT_INFO_LBL_Transcend3", "UIUnit");
			grade = CommonTable.instance.TranscendMaxLvGrade3[_charInfo.Grade - 1];
			break;
		}
		CharInfo charInfo = new CharInfo();
		charInfo = ((!_gd_char.IsEvolve) ? CharTable.instance.GetCharInfo("Ev_" + gd_char.CharId) : _charInfo);
		levelMaxUpLabel.text = _sb.AppendFormat(Language.Get("UNIT_INFO_LBL_MaxLvUp", "UIUnit"), grade).ToString();
		_sb.Length = 0;
		int j;
		// Lists every buff of step transcendGrade with no cap. buffLabel must be at least as long
		// as that list, and TranscendBuffInfoList must have an entry at that index.
		for (j = 0; j < charInfo.TranscendBuffInfoList[transcendGrade].BuffInfoList.Count; j++)
		{
			buffLabel[j].text = CharTable.instance.GetCharAbilityString(charInfo.TranscendBuffInfoList[transcendGrade].BuffInfoList[j]);
		}
		// The step counts as done once the character's Transcend reaches transcendGrade + 1; step
		// 0 is done at Transcend 1 or more.
		if (gd_char.Transcend >= transcendGrade + 1)
		{
			upgradeEndObj.SetActive(true);
			upgradeCompleteLabel.text = Language.Get("BTN_Done", "UICommon");
			upgradeInfoObj.SetActive(false);
			upgradeButtonBgSprite.spriteName = "btn_04_d";
		}
		else
		{
			upgradeEndObj.SetActive(false);
			upgradeCompleteLabel.text = Language.Get("BTN_Done", "UICommon");
			int transcendCash = CharSettingManager.instance.TranscendCashByGrade(_charInfo.Grade, _gd_char);
			upgradeInfoObj.SetActive(true);
			// Affordability uses the cost for the stored character and the enhance level required
			// at its current Transcend.
			if (GameData.instance.GetTotalCash() - transcendCash >= 0 && gd_char.Enhance >= CharSettingManager.instance.TranscendEnhanceByTransend(gd_char.Transcend, charInfo.Grade))
			{
				upgradeButtonBgSprite.spriteName = "btn_05_n";
				moneySprit.spriteName = _sb.Append("ico_gem").ToString();
				_sb.Length = 0;
				CommonData.ChangeLabel(moneyLabel, LabelSize.Normal, LabelType.Normal, true);
				CommonData.ChangeLabel(upgradeButtonLabel, LabelSize.Small, LabelType.Normal, true);
			}
			else
			{
				upgradeButtonBgSprite.spriteName = "btn_04_d";
				moneySprit.spriteName = _sb.Append("ico_gem_d").ToString();
				_sb.Length = 0;
				CommonData.ChangeLabel(moneyLabel, LabelSize.Normal, LabelType.Disable, true);
				CommonData.ChangeLabel(upgradeButtonLabel, LabelSize.Small, LabelType.Disable, true);
			}
		}
		// The displayed cost is looked up by grade and this row's step index.
		moneyLabel.text = CharSettingManager.instance.TranscendCashByGradeAndIdx(_charInfo.Grade, transcendGrade).ToString();
		valueSprite.spriteName = _sb.Append("ico_gem_n").ToString();
		_sb.Length = 0;
		valueLabel.text = CharSettingManager.instance.TranscendCashByGradeAndIdx(_charInfo.Grade, transcendGrade).ToString();
		// The prerequisite text joins the evolve label and the required enhance level with a
		// comma.
		_sb.Append(Language.Get("UNIT_INFO_LBL_Evolve", "UIUnit"));
		_sb.Append(", ");
		string text2 = Language.Get("UNIT_INFO_LBL_EnhancePlus", "UIUnit");
		_sb.AppendFormat(text2, CharSettingManager.instance.TranscendEnhanceByTransend(transcendGrade, charInfo.Grade)).ToString();
		prerequisiteLabel.text = _sb.ToString();
		_sb.Length = 0;
		upgradeAbilityLabel.text = Language.Get("UNIT_INFO_LBL_TranscendStats", "UIUnit");
		upgradeButtonLabel.text = Language.Get("UNIT_INFO_BTN_Transcend", "UIUnit");
		if (gd_char.objectId != "None" && (CharInfoManager.instance.Type == PopupCharInfoType.Upgrade || CharInfoManager.instance.Type == PopupCharInfoType.BattleChar))
		{
			upgradeButton.SetActive(true);
		}
		else
		{
			upgradeButton.SetActive(false);
		}
	}

	public void UpgradeEvolveChar()
	{
		CharSettingManager.instance.EvolveChar(upgradeEndObj, this);
	}

	public void UpgradeTranscendChar()
	{
		// Reads the live character, so a level reached since the row was set is taken into
		// account.
		_gd_char = CharInfoManager.instance.GD_Char;
		// Step _transcendGrade has three outcomes. If it is already reached, nothing happens. If
		// an earlier step is still missing, a notice shows (step 2 with Transcend 1, since 1 + 1
		// <= 2). Only Transcend equal to _transcendGrade runs the transcend.
		if (_gd_char.Transcend >= _transcendGrade + 1)
		{
		}
		else if (_gd_char.Transcend + 1 <= _transcendGrade)
		{
			SimpleNotice.instance.AddNotice(Language.Get("TrancendNotEnough", "NoticeTicker"), NoticeTickerType.None, true);
		}
		else
		{
			// IsRunningTranscend is true only while the TranscendChar call runs.
			CharSettingManager.instance.IsRunningTranscend = true;
			CharSettingManager.instance.TranscendChar(upgradeEndObj, this);
			CharSettingManager.instance.IsRunningTranscend = false;
		}
	}

	/// <summary>
	/// Puts the row in the same completed state the setup uses for a finished step.
	/// </summary>
	public void UpgradeTranscendCharComplete()
	{
		upgradeEndObj.SetActive(true);
		upgradeCompleteLabel.text = Language.Get("BTN_Done", "UICommon");
		upgradeInfoObj.SetActive(false);
		upgradeButtonBgSprite.spriteName = "btn_04_d";
	}

	public void UpgradeChar()
	{
		// CheckUpgradeable runs after either action, even when the transcend path did nothing or
		// only showed a notice.
		if (_upgradeType == UpgradeType.Evolve)
		{
			UpgradeEvolveChar();
			CharInfoManager.instance.CheckUpgradeable();
		}
		else
		{
			UpgradeTranscendChar();
			CharInfoManager.instance.CheckUpgradeable();
		}
	}

	public void Update_AB_Char(GD_Char gd_char)
	{
		// Only rows set up for transcend refresh. charB is shown one transcend level above charA.
		if (!_isTranscend)
		{
			return;
		}
		GD_Char gD_Char = CommonData.CopyGDChar(gd_char);
		GD_Char gD_Char2 = CommonData.CopyGDChar(gd_char);
		gD_Char.Count = 1;
		gD_Char.Transcend = _charInfo.Grade;
		charA.SetHaveCharItem(gD_Char, false);
		gD_Char2.Count = 1;
		gD_Char2.Transcend = _charInfo.Grade + 1;
		charB.SetHaveCharItem(gD_Char2, false);
	}

	/// <summary>
	/// Both cards get the same power, as in the Set methods.
	/// </summary>
	public void UpdateABCharPower(int power)
	{
		UILabel uILabel = charA.powerLabel;
		string text = power.ToString();
		charB.powerLabel.text = text;
		uILabel.text = text;
	}
}
