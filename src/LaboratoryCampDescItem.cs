using System.Text;
using UnityEngine;

/// <summary>
/// Head row of the laboratory's Camp tab: the camp's level with its preview, and the lab upgrades
/// still needed for the next step. Its info button opens the list of steps.
/// </summary>
public class LaboratoryCampDescItem : MonoBehaviour
{
    public UISprite campSprite;
    public UILabel campStepLabel;
    public UILabel descLabel;
    public UILabel needLabel;
    public UILabel infoButtonLabel;

    private StringBuilder _sb = new StringBuilder();

    /// <summary>
    /// The level is the number of steps whose threshold CampUpgradeCount has reached, as
    /// CampUpgradeTable counts it; the preview of level 0 is the first step's.
    /// </summary>
    public void SetLaboratoryCampDescItem()
    {
        int campLevel = CampUpgradeTable.instance.GetCurrentCampLevel();
        int campUpgradeCount = GameData.instance.userInfo.CampUpgradeCount;

        campSprite.spriteName = _sb.AppendFormat("img_camp_preview_0{0}", Mathf.Max(campLevel, 1)).ToString();
        _sb.Length = 0;
        campStepLabel.text = _sb.AppendFormat(Language.Get("LABBUFF_CAMP_CampStep", "UILabBuff"), campLevel).ToString();
        _sb.Length = 0;
        descLabel.text = Language.Get(MyUIStrings.LABBUFF_CAMP_CampDesc, "UILabBuff");
        infoButtonLabel.text = Language.Get(MyUIStrings.LABBUFF_CAMP_BTN_Info, "UILabBuff");

        // Past the last step nothing more is needed.
        if (campLevel < CampUpgradeTable.instance.campUpgradeList.Count)
        {
            int need = CampUpgradeTable.instance.campUpgradeList[campLevel].LabBuffUpgrade;
            needLabel.text = _sb.AppendFormat(Language.Get(MyUIStrings.LABBUFF_CAMP_Need, "UILabBuff"), campUpgradeCount, need).ToString();
            _sb.Length = 0;
        }
        else
        {
            needLabel.text = Language.Get(MyUIStrings.LABBUFF_BTN_Max, "UILabBuff");
        }
    }

    public void OnCampInfoButtonClick()
    {
        PopupManager.instance.ShowpopupCampLevelUpDescObj(bRc => { });
    }
}
