using System.Text;
using UnityEngine;

/// <summary>
/// One legend research row: the legend hero it belongs to, the heroes needed to get that hero, the
/// level, effect and price. It can be bought only while the legend hero is owned; buying is
/// LaboratoryManager's.
/// </summary>
public class LaboratoryLegendMenuItem : MonoBehaviour
{
    public CharMiniItem legendCharMiniItem;
    public UILabel nameLabel;
    public UILabel conditionLabel;
    public UILabel valueLabel;
    public UILabel levelLabel;
    public UISprite moneySprite;
    public UILabel moneyLabel;
    public UISprite upgradeButtonBgSprite;
    public UILabel upgradeButtonLabel;
    public UILabel freeButtonLabel;

    private LabBuffInfo _labBuffInfo;
    public LabBuffInfo LabBuffInfo_r
    {
        get { return _labBuffInfo; }
        set { _labBuffInfo = value; }
    }

    private StringBuilder _sb = new StringBuilder();

    public void SetLaboratoryLegendMenuItem(LabBuffInfo info)
    {
        LabBuffInfo_r = info;

        string legendCharId = info.LegendCharId;
        if (IsHaveLegendChar())
        {
            legendCharMiniItem.SetCharMiniItem(GameData.instance.GetGDCharFromObjectId(legendCharId));
        }
        else
        {
            legendCharMiniItem.SetCharMiniItem(CharSettingManager.instance.DefaultSetGDChar(CharTable.instance.GetCharInfo(legendCharId), 0, true));
        }

        nameLabel.text = Language.Get(info.BuffId, "UILabBuff");
        upgradeButtonLabel.text = Language.Get(MyUIStrings.LABBUFF_BTN_Upgrade, "UILabBuff");
        freeButtonLabel.text = Language.Get(MyUIStrings.LABBUFF_BTN_Free, "UILabBuff");

        // The heroes that bring the legend hero: owned / needed.
        int haveCount = 0;
        for (int i = 0; i < info.LegendGetList.Count; i++)
        {
            if (GameData.instance.IsExistGDCharFromCharId(info.LegendGetList[i]))
            {
                haveCount++;
            }
        }
        conditionLabel.text = _sb.AppendFormat(Language.Get(MyUIStrings.LABBUFF_LEGEND_LBL_Condition, "UILabBuff"), haveCount, info.LegendGetList.Count).ToString();
        _sb.Length = 0;

        levelLabel.text = string.Format("Lv. {0}", GetBuffLv());
        moneyLabel.text = GetNeedMoney().ToString();

        UpdateLevelUpValue();
        SetUpgradeButton();
    }

    /// <summary>
    /// Owned heroes keep their base CharId as objectId, the same id as LegendCharId.
    /// </summary>
    bool IsHaveLegendChar()
    {
        string legendCharId = LabBuffInfo_r.LegendCharId;
        return GameData.instance.charList.Exists(x => x.objectId == legendCharId);
    }

    int GetBuffLv()
    {
        if (GameData.instance.IsExistLegendBuffFromBuffId(LabBuffInfo_r.BuffId))
        {
            return GameData.instance.GetLabLegendBuffFromBuffId(LabBuffInfo_r.BuffId).BuffLv;
        }
        return 0;
    }

    /// <summary>
    /// The price of the next level as LaboratoryManager charges it: InitUse for the first.
    /// </summary>
    int GetNeedMoney()
    {
        if (GameData.instance.IsExistLegendBuffFromBuffId(LabBuffInfo_r.BuffId))
        {
            return LaboratoryManager.instance.NeedMoney(GameData.instance.GetLabLegendBuffFromBuffId(LabBuffInfo_r.BuffId));
        }
        return (int)LabBuffInfo_r.InitUse;
    }

    /// <summary>
    /// The effect now and after the next level.
    /// </summary>
    public void UpdateLevelUpValue()
    {
        int buffLv = GetBuffLv();
        valueLabel.text = _sb.AppendFormat("{0} > {1}",
            LabBuffTable.instance.GetLabBuffValue(LabBuffInfo_r, buffLv),
            LabBuffTable.instance.GetLabBuffValue(LabBuffInfo_r, buffLv + 1)).ToString();
        _sb.Length = 0;
    }

    /// <summary>
    /// Looks only: the button shows enabled while the legend hero is owned and the player can pay
    /// the next level.
    /// </summary>
    public void SetUpgradeButton()
    {
        string moneyIcon = LabBuffInfo_r.PurchaseType == PurchaseType.Cash ? "ico_gem" : "ico_gold";
        if (IsHaveLegendChar() && GameData.instance.CheckMoney(LabBuffInfo_r.PurchaseType, GetNeedMoney()))
        {
            upgradeButtonBgSprite.spriteName = "btn_05_n";
            moneySprite.spriteName = _sb.AppendFormat("{0}_n", moneyIcon).ToString();
            _sb.Length = 0;
            CommonData.ChangeLabel(moneyLabel, LabelSize.Normal, LabelType.Normal, true);
            CommonData.ChangeLabel(upgradeButtonLabel, LabelSize.Small, LabelType.Normal, true);
        }
        else
        {
            upgradeButtonBgSprite.spriteName = "btn_04_d";
            moneySprite.spriteName = _sb.AppendFormat("{0}_d", moneyIcon).ToString();
            _sb.Length = 0;
            CommonData.ChangeLabel(moneyLabel, LabelSize.Normal, LabelType.Disable, true);
            CommonData.ChangeLabel(upgradeButtonLabel, LabelSize.Small, LabelType.Disable, true);
        }
    }

    /// <summary>
    /// With isFree the level is given without payment (after a rewarded ad).
    /// </summary>
    public void LevelUp(bool isFree)
    {
        LaboratoryManager.instance.LabLegendBuffLevelUp(LabBuffInfo_r, this, isFree);
    }

    /// <summary>
    /// Without the legend hero nothing is bought; the player is told what the research needs.
    /// </summary>
    void NoticeNeedLegendChar()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_cancel_btn);
        SimpleNotice.instance.AddNotice(Language.Get(MyUIStrings.MS_LEGENDBUFF_DESC, "UILabBuff"));
    }

    #region onButtonClick
    public void OnUpgradeButtonClick()
    {
        if (!IsHaveLegendChar())
        {
            NoticeNeedLegendChar();
            return;
        }

        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        LevelUp(false);
    }

    public void OnFreeButtonClick()
    {
        if (!IsHaveLegendChar())
        {
            NoticeNeedLegendChar();
            return;
        }

        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        PopupManager.instance.ShowPopupAdLabBuffLevelUpObj(gameObject, bRc => { });
    }
    #endregion
}
