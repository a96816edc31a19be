/*
 * Builds colored ticker messages and hands them to a HUDText. Callers pass a NoticeTickerType, or
 * a RewardType that is first mapped to one. AddSimpleNotice looks up localized text through
 * Language.Get and wraps it in a bracketed eight-digit hex color tag closed by [-]. It then
 * forwards the result to AddNotice, which drops the message when no HUDText has been found. The
 * HUDText reference is static and is filled in Start. The delayed variants schedule the same calls
 * through MyUtils.WaitOneFrame, and one StringBuilder is reused for all formatting.
 */
using UnityEngine;

using System.Text;

public class SimpleNotice : MonoBehaviour
{
	//--------------------------------------------------------------------------------
	// static
	//--------------------------------------------------------------------------------
    public static SimpleNotice instance = null;
    /// <summary>
    /// This field is static, so it is shared by every instance and set by the first Start that
    /// finds a child HUDText.
    /// </summary>
    private static HUDText hudText;


    //--------------------------------------------------------------------------------
    // const
    //--------------------------------------------------------------------------------  

	//--------------------------------------------------------------------------------
	// private
	//--------------------------------------------------------------------------------
    private StringBuilder _sb = new StringBuilder();


	//--------------------------------------------------------------------------------
	// public
	//--------------------------------------------------------------------------------

	//--------------------------------------------------------------------------------
	// field
	//--------------------------------------------------------------------------------

	void Awake()
	{
        if(instance == null)
        {
            instance = this;
        }
	}

    void Start()
    {
        // The search runs only while nothing is stored, so later instances reuse the first HUDText
        // found.
        if ((null == hudText))
        {
            InitHudText();
        }
    }

    private void InitHudText()
    {
        HUDText _hudText = null;
        // GetComponentInChildren also checks this GameObject itself, and a null result leaves the
        // static field as it was.
        _hudText = GetComponentInChildren<HUDText>();
        if (null != _hudText)
        {
            hudText = _hudText;
        }       
    }
    
    //--------------------------------------------------------------------------------
    // InGame
    //--------------------------------------------------------------------------------

    public void DelayedAddSimpleNotice(NoticeTickerType type, string param1 = null, bool isWithSound = true)
    {
        // This path always passes null for param2, so a CharId notice sent this way shows an empty
        // count.
        MyUtils.WaitOneFrame( ()=>AddSimpleNotice(type, param1, null, isWithSound), 0.3f );
    }

    public void DelayedAddSimpleNoticeWithRewardType(RewardType type, string param1, string param2 = null, bool isWithSound = true, float delay = 0.3f)
    {
        // Unlike the method above, the delay is a parameter here, with a default of 0.3f.
        MyUtils.WaitOneFrame( ()=> AddSimpleNoticeWithRewardType(type, param1, param2, isWithSound), delay );
    }

    public void AddSimpleNoticeWithRewardType(RewardType type,  string param1, string param2 = null, bool isWithSound = true)
    {
        // Reward types with no case keep RewardGet, which AddSimpleNotice also has no case for, so
        // they fall to its default branch and show the text found under "RewardGet".
        NoticeTickerType findType = NoticeTickerType.RewardGet;
        switch(type)
        {
            case RewardType.Cash:
                findType = NoticeTickerType.CashGet;
                break;
            case RewardType.Gold:
                findType = NoticeTickerType.GoldGet;
                break;
            case RewardType.NormalCharChest:
                findType = NoticeTickerType.NormalCharChest;
                break;
            case RewardType.RareCharChest:
                findType = NoticeTickerType.RareCharChest;
                break;
            case RewardType.EpicCharChest:
                findType = NoticeTickerType.EpicCharChest;
                break;
            case RewardType.LegendCharChest:
                findType = NoticeTickerType.LegendCharChest;
                break;
            // For CharId, param1 carries the character key and param2 the count, matching the
            // CharId branch of AddSimpleNotice.
            case RewardType.CharId:
                findType = NoticeTickerType.CharId;
                break;
            default:
                break;
        }
        AddSimpleNotice(findType, param1, param2, isWithSound);
    }

    public void AddSimpleNotice(NoticeTickerType type, string param1 = null, string param2 = null, bool isWithSound = true)
    {
        string tickerMessage = string.Empty;
        switch(type)
        {
            // The localized text is itself a format string filled with param1, and the result is
            // wrapped in the white tag in a second pass. If the localized text has unmatched
            // braces, AppendFormat throws a FormatException.
            case NoticeTickerType.CashUse:
                string useCashFormat = Language.Get(type.ToString(), "NoticeTicker");
                tickerMessage = _sb.AppendFormat(useCashFormat, param1).ToString();
                _sb.Length = 0;
                tickerMessage = _sb.AppendFormat("[FFFFFFFF]{0}[-]",tickerMessage).ToString();
                _sb.Length = 0;
                break;
            // The label and the amount are joined by a space, so label "Gold" and param1 "100"
            // give "[FFCA3BFF]Gold 100[-]".
            case NoticeTickerType.GoldGet:
                string goldLbl = Language.Get("LBL_Gold", "UICommon");
                tickerMessage = _sb.AppendFormat("[FFCA3BFF]{0} {1}[-]", goldLbl, param1).ToString();
                _sb.Length = 0;
                break;
            case NoticeTickerType.CashGet:
                string cashLbl = Language.Get("LBL_Cash", "UICommon");
                tickerMessage = _sb.AppendFormat("[00BAFFFF]{0} {1}[-]", cashLbl, param1).ToString();
                _sb.Length = 0;
                break;
            // Chest and capsule cases put "x" before the count, so param1 "3" shows as "x3". Each
            // chest tier shares its tag with the capsule tier of the same name.
            case NoticeTickerType.NormalCharChest:
                string normalCharChestLbl = Language.Get("LBL_NormalCharChest", "UICommon");
                tickerMessage = _sb.AppendFormat("[E89F57FF]{0} x{1}[-]", normalCharChestLbl, param1).ToString();
                _sb.Length = 0;
                break;
            case NoticeTickerType.RareCharChest:
                string rareCharChestLbl = Language.Get("LBL_RareCharChest", "UICommon");
                tickerMessage = _sb.AppendFormat("[3385FFFF]{0} x{1}[-]", rareCharChestLbl, param1).ToString();
                _sb.Length = 0;
                break;
            case NoticeTickerType.EpicCharChest:
                string epicCharChestLbl = Language.Get("LBL_EpicCharChest", "UICommon");
                tickerMessage = _sb.AppendFormat("[C757D4FF]{0} x{1}[-]", epicCharChestLbl, param1).ToString();
                _sb.Length = 0;
                break;
            case NoticeTickerType.LegendCharChest:
                string legendCharChestLbl = Language.Get("LBL_LegendCharChest", "UICommon");
                tickerMessage = _sb.AppendFormat("[FF9B0DFF]{0} x{1}[-]", legendCharChestLbl, param1).ToString();
                _sb.Length = 0;
                break;
            case NoticeTickerType.NormalCapsule:
                string normalCapsuleLbl = Language.Get("LBL_NormalCapsule", "UICommon");
                tickerMessage = _sb.AppendFormat("[E89F57FF]{0} x{1}[-]", normalCapsuleLbl, param1).ToString();
                _sb.Length = 0;
                break;
            case NoticeTickerType.RareCapsule:
                string rareCapsuleLbl = Language.Get("LBL_RareCapsule", "UICommon");
                tickerMessage = _sb.AppendFormat("[3385FFFF]{0} x{1}[-]", rareCapsuleLbl, param1).ToString();
                _sb.Length = 0;
                break;
            case NoticeTickerType.EpicCapsule:
                string epicCapsuleLbl = Language.Get("LBL_EpicCapsule", "UICommon");
                tickerMessage = _sb.AppendFormat("[C757D4FF]{0} x{1}[-]", epicCapsuleLbl, param1).ToString();
                _sb.Length = 0;
                break;
            case NoticeTickerType.LegendCapsule:
                string legendCapsuleLbl = Language.Get("LBL_LegendCapsule", "UICommon");
                tickerMessage = _sb.AppendFormat("[FF9B0DFF]{0} x{1}[-]", legendCapsuleLbl, param1).ToString();
                _sb.Length = 0;
                break;
            case NoticeTickerType.CharId:
                // param1 is used as a key in the CharName table, not shown directly.
                string _charName = Language.Get(param1, "CharName");
                tickerMessage = _sb.AppendFormat("[FFFFFFFF]{0} x{1}[-]", _charName, param2).ToString();
                _sb.Length = 0;
                break;
            default:
                // The text is looked up by the enum's name and passed as an argument, not used as
                // the format, so its braces are not interpreted and both params are ignored.
                string useFormat = Language.Get(type.ToString(), "NoticeTicker");
                tickerMessage = _sb.AppendFormat("[FFFFFFFF]{0}[-]",useFormat).ToString();
                _sb.Length = 0;
                break;
        }
        AddNotice(tickerMessage, type, isWithSound);
    }
    public void AddNotice(string message, NoticeTickerType type = NoticeTickerType.None, bool isWithSound = true)
    {
        // Before Start runs, or when no HUDText was found, messages are dropped silently.
        if(null == hudText)
        {
            return;
        }
        // Every message is passed white and 0.3f; its visible color comes from the tag inside the
        // message text.
        hudText.Add(message, Color.white, 0.3f, type, isWithSound);
    }
    
    /// <summary>
    /// Purchase types other than Gold and Cash produce no notice.
    /// </summary>
    public void AddNotEnoughMoneyWithPurchaseType(PurchaseType purchaseType)
    {
        if(purchaseType == PurchaseType.Gold)
        {
            AddSimpleNotice(NoticeTickerType.GoldNotEnough, null, null, true); 
        }
        else if(purchaseType == PurchaseType.Cash)
        { 
            AddSimpleNotice(NoticeTickerType.CashNotEnough, null, null, true); 
        }
    }
}
