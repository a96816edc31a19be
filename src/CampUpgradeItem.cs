/*
 * Fills one camp-upgrade preview card for a given step from CampUpgradeTable and localized format
 * strings, reusing one StringBuilder that is cleared after each string it builds.
 */
using UnityEngine;

public class CampUpgradeItem : MonoBehaviour
{
	public UISprite campSprite;

	public UILabel campStepLabel;

	public UILabel prerequisiteLabel;

	public UILabel descLabel;

	private System.Text.StringBuilder _sb = new System.Text.StringBuilder();

	public void SetCampUpgradeItem(int step)
	{
		CampUpgradeInfo campUpgradeInfoByStep = CampUpgradeTable.instance.GetCampUpgradeInfoByStep(step);
		// Example: step 3 gives "img_camp_preview_03"; the "0" is literal, so step 10 gives
		// "img_camp_preview_010".
		this.campSprite.spriteName = this._sb.AppendFormat("img_camp_preview_0{0}", step).ToString();
		this._sb.Length = 0;
		this.campStepLabel.text = this._sb.AppendFormat(Language.Get("LABBUFF_CAMP_CampStep", "UILabBuff"), step).ToString();
		this._sb.Length = 0;
		this.prerequisiteLabel.text = this._sb.AppendFormat(Language.Get("LABBUFF_CAMPINFO_Upgrade", "UILabBuff"), campUpgradeInfoByStep.LabBuffUpgrade).ToString();
		this._sb.Length = 0;
		string text = this._sb.AppendFormat("LABBUFF_CAMPINFO_BuffDesc{0}", step).ToString();
		this._sb.Length = 0;
		// The details list is indexed at step - 1, so step must be between 1 and the list count,
		// otherwise an ArgumentOutOfRangeException is thrown.
		this.descLabel.text = this._sb.AppendFormat(Language.Get(text, "UILabBuff"), campUpgradeInfoByStep.CampUpgradeDetailsInfoList[step - 1].BuffValue).ToString();
		this._sb.Length = 0;
	}
}
