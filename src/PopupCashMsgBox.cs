/*
 * Fills a confirmation dialog for an action with a cash cost. Init picks the title, description
 * and button texts for the given CashMsgBoxType, writes needCash into okValueLabel and activates
 * the object. The OK, cancel and close handlers record the choice, hide the object and then pass
 * true or false to the callback given to Init. Each Init replaces the stored callback. The static
 * instance refers to the first component whose Awake runs, and GameMaster is fetched on the first
 * Init.
 */
using System;
using System.Text;

using UnityEngine;
using Stopwatch = System.Diagnostics.Stopwatch;

public class PopupCashMsgBox : MonoBehaviour 
{
    public static PopupCashMsgBox instance;

    System.Action<bool> _callbackFunc;

    public UILabel titleLabel;
    public UILabel descLabel1;
    public UILabel descLabel2;
    public UILabel descLabelLarge;
    public UILabel okLabel;
    public UILabel okValueLabel;
    public UILabel cancelLabel;

    StringBuilder _sb;

    CashMsgBoxType _msgboxType;
    GameMaster _gm;
    /// <summary>
    /// This is the choice passed to the callback, set by the OK or cancel handler just before
    /// DestroyMe.
    /// </summary>
    bool _isOk = true;

	void Awake ()
	{
	    if (instance == null)
	    {
	        instance = this;
	    }
	}
	
	/// <summary>
	/// plusCount is used only by the two inventory kinds, as the format argument of their sub text,
	/// while needCash is shown for every kind. Kinds without a branch keep the title and OK text
	/// from the previous Init, with the description lines cleared and the cancel text reset.
	/// </summary>
	public void Init (CashMsgBoxType msgboxType, int plusCount, int needCash, System.Action<bool> callback)
	{
        if (_gm == null)
        {
            _gm = GameMaster.instance;
        }

	    _msgboxType = msgboxType;
	    _callbackFunc = callback;
	    // Reset on every call because the EliteContinue branch overwrites the cancel text.
	    cancelLabel.text = Language.Get("BTN_Cancel", "UICommon");

	    // All description lines start empty so text from an earlier kind never carries over.
	    // Branches that use the large label leave the two small ones empty, and the reverse.
	    descLabel1.text = string.Empty;
	    descLabel2.text = string.Empty;
	    descLabelLarge.text = string.Empty;

        if (_sb == null)
        {
            _sb = new StringBuilder();
        }

        // The builder is reused across calls, so it is emptied before and after each formatted
        // line.
        _sb.Length = 0;

	    if (_msgboxType == CashMsgBoxType.ExtendTeam)
        {
            titleLabel.text = Language.Get("MyUIStrings.PU_CM_TO_TITLE", "UIUnit");

	        // The main line is shown only while OpenTeam[1] is false. Otherwise it stays empty
	        // from the reset above.
	        if (GameMaster.instance.gameData.userInfo.OpenTeam[1] == false)
                descLabel1.text = Language.Get("MyUIStrings.PU_CM_TO_DESC_Main", "UIUnit");
            descLabel2.text = Language.Get("MyUIStrings.PU_CM_TO_DESC_Sub", "UIUnit");
            okLabel.text = Language.Get("MyUIStrings.PU_CM_TO_BTN_Open", "UIUnit");
        }

        else if (_msgboxType == CashMsgBoxType.ExtendTeamSlot)
        {
            titleLabel.text = Language.Get("MyUIStrings.PU_CM_SO_TITLE", "UIUnit");
            descLabel1.text = Language.Get("MyUIStrings.PU_CM_SO_DESC_Main", "UIUnit");
            // The table's maximum team slot count fills the localized format's placeholder, so a
            // value of 5 puts 5 into the sub text.
            descLabel2.text = _sb.AppendFormat(Language.Get("MyUIStrings.PU_CM_SO_DESC_Sub", "UIUnit"), _gm.commonTable.MaxTeamCharSlotCount).ToString();
            _sb.Length = 0;

            okLabel.text = Language.Get("MyUIStrings.PU_CM_SO_BTN_Open", "UIUnit");
        }

        else if (_msgboxType == CashMsgBoxType.ExtendCharInven)
        {
            titleLabel.text = Language.Get("MyUIStrings.PU_CM_IV_TITLE", "UIUnit");
                
            descLabel1.text = Language.Get("MyUIStrings.PU_CM_IV_DESC_Main", "UIUnit");

            // plusCount fills the placeholder, so a call with 10 shows the localized sub text with
            // 10 in it.
            descLabel2.text = _sb.AppendFormat(Language.Get("MyUIStrings.PU_CM_IV_DESC_Sub", "UIUnit"), plusCount).ToString();
            _sb.Length = 0;

            okLabel.text = Language.Get("MyUIStrings.PU_CM_IV_BTN_Add", "UIUnit");
        }

        else if (_msgboxType == CashMsgBoxType.ExtendEquipInven)
        {
            titleLabel.text = Language.Get("MyUIStrings.PU_EM_IV_TITLE", "UIUnit");

            descLabel1.text = Language.Get("MyUIStrings.PU_EM_IV_DESC_Main", "UIUnit");

            descLabel2.text = _sb.AppendFormat(Language.Get("MyUIStrings.PU_EM_IV_DESC_Sub", "UIUnit"), plusCount).ToString();
            _sb.Length = 0;

            okLabel.text = Language.Get("MyUIStrings.PU_EM_IV_BTN_Add", "UIUnit");
        }

        else if (_msgboxType == CashMsgBoxType.ExtendDungeonTeamSlot)
        {
            titleLabel.text = Language.Get("MyUIStrings.PU_DG_TO_TITLE", "UIDungeon");
            descLabel1.text = Language.Get("MyUIStrings.PU_DG_TO_DESC_Main", "UIDungeon");
            // The maximum dungeon team count from the common table fills this format's
            // placeholder.
            descLabel2.text = _sb.AppendFormat(Language.Get("MyUIStrings.PU_DG_TO_DESC_Sub", "UIDungeon"), _gm.commonTable.MaxDungeonTeamCount).ToString();
            _sb.Length = 0;

            okLabel.text = Language.Get("MyUIStrings.PU_DG_TO_BTN_Open", "UIDungeon");
        }

        else if (_msgboxType == CashMsgBoxType.UnitPieceReset)
        {
            titleLabel.text = Language.Get("MyUIStrings.PU_CD_PR_TITLE", "UIUnit");
            descLabel1.text = Language.Get("MyUIStrings.PU_CD_PR_DESC_Main", "UIUnit");
            descLabel2.text = Language.Get("MyUIStrings.PU_CD_PR_DESC_Sub", "UIUnit");
            okLabel.text = Language.Get("MyUIStrings.PU_CD_PR_BTN_Reset", "UIUnit");
        }

        else if (_msgboxType == CashMsgBoxType.CampMasteryReset)
        {
            titleLabel.text = Language.Get("PU_MSGBOX_TITLE_Notice", "UICommon");
            descLabel1.text = Language.Get("PU_CAMP_RESET_DESC", "UIUser");
            descLabel2.text = string.Empty;
            okLabel.text = Language.Get("MyUIStrings.PU_CD_PR_BTN_Reset", "UIUnit");
        }

        else if (_msgboxType == CashMsgBoxType.EliteContinue)
        {
            titleLabel.text = Language.Get("MyUIStrings.PU_MSG_DB_BATTLE_REVIVE_TITLE", "UIDungeonBoss");
            descLabel1.text = Language.Get("MyUIStrings.PU_MSG_DB_BATTLE_REVIVE_DESC", "UIDungeonBoss");
            descLabel2.text = string.Empty;
            // Only this kind relabels the cancel button, and the reset at the top restores it for
            // later kinds.
            cancelLabel.text = Language.Get("MyUIStrings.PU_MSG_DB_BATTLE_REVIVE_BTN_End", "UIDungeonBoss");
            okLabel.text = Language.Get("MyUIStrings.PU_MSG_DB_BATTLE_REVIVE_BTN_Revive", "UIDungeonBoss");
        }

        else if (_msgboxType == CashMsgBoxType.RefreshRoulette)
        {
            titleLabel.text = Language.Get("MyUIStrings.PU_MSGBOX_TITLE_Notice", "UICommon");
            descLabel1.text = string.Empty;
            descLabel2.text = string.Empty;
            // This kind and the ones after it show one large text instead of the two small lines.
            descLabelLarge.text = Language.Get("MyUIStrings.PU_SHOP_MS_Refill_DESC", "UIShop");
            okLabel.text = Language.Get("BTN_Ok", "UICommon");
        }

        else if (_msgboxType == CashMsgBoxType.DoRoulette)
        {
            titleLabel.text = Language.Get("MyUIStrings.PU_MSGBOX_TITLE_Notice", "UICommon");
            descLabel1.text = string.Empty;
            descLabel2.text = string.Empty;
            descLabelLarge.text = Language.Get("MyUIStrings.PU_SHOP_MS_LBL_GEM", "UIShop");
            okLabel.text = Language.Get("BTN_Ok", "UICommon");
        }
        else if (_msgboxType == CashMsgBoxType.DoRebirth)
        {
            titleLabel.text = Language.Get("MyUIStrings.PU_MSGBOX_TITLE_Notice", "UICommon");
            descLabel1.text = string.Empty;
            descLabel2.text = string.Empty;
            descLabelLarge.text = Language.Get("MyUIStrings.PU_Warp_DESC", "UICommon");
            okLabel.text = Language.Get("BTN_Ok", "UICommon");
        }
        else if(_msgboxType == CashMsgBoxType.DoUnitToSoul)
        {
            titleLabel.text = Language.Get("MyUIStrings.PU_MSGBOX_TITLE_Notice", "UICommon");
            descLabel1.text = string.Empty;
            descLabel2.text = string.Empty;
            descLabelLarge.text = Language.Get("MyUIStrings.PU_CD_SoulDESC", "UIUnit");
            okLabel.text = Language.Get("MyUIStrings.PU_CD_BTN_Soul", "UIUnit");
        }
        else if (_msgboxType == CashMsgBoxType.GetDoubleMatExplore)
        {
            titleLabel.text = Language.Get("MyUIStrings.PU_MSGBOX_TITLE_Notice", "UICommon");
            descLabel1.text = string.Empty;
            descLabel2.text = string.Empty;
            descLabelLarge.text = Language.Get("MyUIStrings.PU_dropx2_DESC", "UICommon");
            okLabel.text = Language.Get("BTN_Ok", "UICommon");
        }
        else if (_msgboxType == CashMsgBoxType.CommonCashBuy)
        {
            titleLabel.text = Language.Get("MyUIStrings.PU_MSGBOX_TITLE_Notice", "UICommon");
            descLabel1.text = string.Empty;
            descLabel2.text = string.Empty;
            descLabelLarge.text = Language.Get("MyUIStrings.PU_purchase_cheak", "UICommon");
            okLabel.text = Language.Get("BTN_Ok", "UICommon");
        }
		// Set after the branches for every kind, including ones no branch lists.
		okValueLabel.text = needCash.ToString();

        // The dialog becomes visible only once all labels are filled.
        gameObject.SetActive(true);
    }
	
    /// <summary>
    /// Closing counts as cancel, so the callback gets false.
    /// </summary>
    public void OnCloseButtonClick()
    {
        OnCancelButtonClick();
    }

    public void OnOkButtonClick()
    {
        _isOk = true;
        DestroyMe();
    }

    public void OnCancelButtonClick()
    {
        _isOk = false;
        DestroyMe();
    }

    void DestroyMe()
    {
        // The object is hidden before the callback runs, so a callback that shows the next message
        // in this box keeps it shown.
        this.gameObject.SetActive(false);
        if (_callbackFunc != null)
        {
            _callbackFunc.Invoke(_isOk);
        }
    }
}
