using System.Text;
using UnityEngine;

/// <summary>
/// One research row of the laboratory (Puzzle, Battle, Spell or Camp): its level, effect and the
/// price of the next level. Buying is LaboratoryManager's; the row forwards its buttons there, the
/// free one through a rewarded ad.
/// </summary>
public class LaboratoryMenuItem : MonoBehaviour
{
    public UISprite iconSprite;
    public UILabel nameLabel;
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

    public void SetLaboratoryMenuItem(LabBuffInfo info)
    {
        LabBuffInfo_r = info;

        iconSprite.spriteName = _sb.AppendFormat("ico_{0}", info.BuffId).ToString();
        _sb.Length = 0;
        nameLabel.text = Language.Get(info.BuffId, "UILabBuff");
        upgradeButtonLabel.text = Language.Get(MyUIStrings.LABBUFF_BTN_Upgrade, "UILabBuff");
        freeButtonLabel.text = Language.Get(MyUIStrings.LABBUFF_BTN_Free, "UILabBuff");

        levelLabel.text = string.Format("Lv. {0}", GetBuffLv());
        moneyLabel.text = GetNeedMoney().ToString();

        UpdateLevelUpValue();
        SetUpgradeButton();
    }

    /// <summary>
    /// The player's entry for this research, found by the row's category. False when it was never
    /// bought.
    /// </summary>
    bool GetUserBuff(out LabUserBuffInfo userBuff)
    {
        string buffId = LabBuffInfo_r.BuffId;
        userBuff = new LabUserBuffInfo();
        switch (LabBuffInfo_r.BuffCat)
        {
            case BuffCat.Puzzle:
                if (!GameData.instance.IsExistPuzzleBuffFromBuffId(buffId)) return false;
                userBuff = GameData.instance.GetLabPuzzleBuffFromBuffId(buffId);
                return true;
            case BuffCat.Battle:
                if (!GameData.instance.IsExistBattleBuffFromBuffId(buffId)) return false;
                userBuff = GameData.instance.GetLabBattleBuffFromBuffId(buffId);
                return true;
            case BuffCat.Spell:
                if (!GameData.instance.IsExistSpellBuffFromBuffId(buffId)) return false;
                userBuff = GameData.instance.GetLabSpellBuffFromBuffId(buffId);
                return true;
            case BuffCat.Camp:
                if (!GameData.instance.IsExistCampBuffFromBuffId(buffId)) return false;
                userBuff = GameData.instance.GetLabCampBuffFromBuffId(buffId);
                return true;
        }
        return false;
    }

    int GetBuffLv()
    {
        LabUserBuffInfo userBuff;
        return GetUserBuff(out userBuff) ? userBuff.BuffLv : 0;
    }

    /// <summary>
    /// The price of the next level as LaboratoryManager charges it: InitUse for the first.
    /// </summary>
    int GetNeedMoney()
    {
        LabUserBuffInfo userBuff;
        if (GetUserBuff(out userBuff))
        {
            return LaboratoryManager.instance.NeedMoney(userBuff);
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
    /// Looks only: the button shows enabled while the player can pay the next level.
    /// </summary>
    public void SetUpgradeButton()
    {
        string moneyIcon = LabBuffInfo_r.PurchaseType == PurchaseType.Cash ? "ico_gem" : "ico_gold";
        if (GameData.instance.CheckMoney(LabBuffInfo_r.PurchaseType, GetNeedMoney()))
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
        switch (LabBuffInfo_r.BuffCat)
        {
            case BuffCat.Puzzle:
                LaboratoryManager.instance.LabPuzzleBuffLevelUp(LabBuffInfo_r, this, isFree);
                break;
            case BuffCat.Battle:
                LaboratoryManager.instance.LabBattleBuffLevelUp(LabBuffInfo_r, this, isFree);
                break;
            case BuffCat.Spell:
                LaboratoryManager.instance.LabSpellLevelUp(LabBuffInfo_r, this, isFree);
                break;
            case BuffCat.Camp:
                LaboratoryManager.instance.LabCampBuffLevelUp(LabBuffInfo_r, this, isFree);
                break;
        }
    }

    #region onButtonClick
    public void OnUpgradeButtonClick()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        LevelUp(false);
    }

    public void OnFreeButtonClick()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        PopupManager.instance.ShowPopupAdLabBuffLevelUpObj(gameObject, bRc => { });
    }
    #endregion
}
