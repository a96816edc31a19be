/*
 * Draws one day's cell of the daily reward list and handles claiming it. SetDailyRewardItem fills
 * the day label and reward picture from the first entry of the reward list, saving a normal and a
 * grayed sprite name. It then picks the claimed or unclaimed look by looking up the reward id in
 * the player's claimed list. For unclaimed rewards, the available list decides whether the get
 * button shows. OnGetButtonClick switches the cell to the claimed look at once, hands the info to
 * DailyRewardManager and queues a staggered notice per reward, while the two info handlers open a
 * character or chest popup.
 */
using UnityEngine;
using System.Text;					//! StringBuilder를 사용하기 위함


public class DailyRewardItem : MonoBehaviour
{
    //! 여러 Object

    public UILabel dayLabel;				//! 일 

    public UILabel rewardValueLabel;		//! 보상 수치

    public UISprite bgSprite;				//! 배경 스프라이트

    public UISprite checkSprite;			//! 받아간 날짜 체크 스프라이트

    public UISprite rewardSprite;			//! 보상 아이템 스프라이트

    public UISprite todaySprite;			//! 오늘~ 스프라이트

    public GameObject getButtonObj;			//! 받기버튼 GO

    //! 데일리 보상 목록 데이터.
    private DailyRewardInfo _dailyRewardInfo;
    /// <summary>
    /// Set by SetDailyRewardItem and read by OnGetButtonClick, so SetDailyRewardItem must run
    /// first.
    /// </summary>
    public DailyRewardInfo DailyRewardInfo
    {
        get { return _dailyRewardInfo; }
        set { _dailyRewardInfo = value; }
    }

    public GameObject genericRewardObj;

    public GameObject charRewardObj;

    public CharMiniItem charMiniItem;

    //! StringBuilder 
    private StringBuilder _sb = new StringBuilder();

    //! 보상 타입
    private RewardType _rewardType;
    /// <summary>
    /// Holds the first reward's type; OnShowChestBoxInfo maps it to a chest popup.
    /// </summary>
    public RewardType RewardType
    {
        get
        {
            return _rewardType;
        }

        set
        {
            _rewardType = value;
        }
    }

    //! 보상 스프라이트 이름
    private string _rewardSpriteName = "None";
    /// <summary>
    /// "None" here means there is no grayed sprite, so the claimed look tints the current sprite
    /// gray instead of swapping it. These names are rewritten only for the reward types listed in
    /// the switch; any other type keeps the names from the previous call.
    /// </summary>
    private string _disableRewardSpriteName = "None";

    //! HelpIcon Item.
    public HelpIconItem helpIconItem;

    //! 데일리 보상 아이템을 설정합니다.
    public void SetDailyRewardItem(DailyRewardInfo info)
    {
        _dailyRewardInfo = info;

        // The localized day text is a format string with the day number as {0}. The StringBuilder
        // is emptied after each use so the next append starts clean.
        dayLabel.text = _sb.AppendFormat(Language.Get("DAILYREWARD_LBL_Day", "UIDailyReward"),
            info.Day).ToString();
        _sb.Length = 0;

        //! 당일 스프라이트 설정
        todaySprite.enabled = false;

        //! 데일리 보상 타입 설정.
        this.RewardType = info.RewardList[0].RewardType;

        // Only RewardList[0] drives the picture and count. Gold and Cash show the plain value,
        // while chests show it with an x prefix, such as x3.
        switch (info.RewardList[0].RewardType)
        {

            case RewardType.Gold:

                rewardSprite.spriteName = _sb.Append("ico_gold_02").ToString();

                _sb.Length = 0;

                _rewardSpriteName = "ico_gold_02";

                _disableRewardSpriteName = "ico_gold_d";

                rewardValueLabel.text = info.RewardList[0].RewardValue.ToString();

                genericRewardObj.SetActive(true);
                charRewardObj.SetActive(false);

                break;

            case RewardType.Cash:

                rewardSprite.spriteName = _sb.Append("ico_gem_02").ToString();

                _sb.Length = 0;

                _rewardSpriteName = "ico_gem_02";

                _disableRewardSpriteName = "ico_gem_d";

                rewardValueLabel.text = info.RewardList[0].RewardValue.ToString();

                genericRewardObj.SetActive(true);
                charRewardObj.SetActive(false);

                break;

            case RewardType.NormalCharChest:

                rewardSprite.spriteName = _sb.Append("img_treasure_minibox_01").ToString();

                _sb.Length = 0;

                _rewardSpriteName = "img_treasure_minibox_01";

                // Chests have no grayed sprite, so a claimed chest keeps its picture and is tinted
                // 7C7C7C instead.
                _disableRewardSpriteName = "None";

                rewardValueLabel.text = _sb.AppendFormat("x{0}", info.RewardList[0].RewardValue).ToString();
                _sb.Length = 0;

                genericRewardObj.SetActive(true);
                charRewardObj.SetActive(false);

                break;

            case RewardType.RareCharChest:

                rewardSprite.spriteName = _sb.Append("img_treasure_minibox_02").ToString();

                _sb.Length = 0;

                _rewardSpriteName = "img_treasure_minibox_02";

                _disableRewardSpriteName = "None";

                rewardValueLabel.text = _sb.AppendFormat("x{0}", info.RewardList[0].RewardValue).ToString();
                _sb.Length = 0;

                genericRewardObj.SetActive(true);
                charRewardObj.SetActive(false);

                break;

            case RewardType.EpicCharChest:

                rewardSprite.spriteName = _sb.Append("img_treasure_minibox_03").ToString();

                _sb.Length = 0;

                _rewardSpriteName = "img_treasure_minibox_03";

                _disableRewardSpriteName = "None";

                rewardValueLabel.text = _sb.AppendFormat("x{0}", info.RewardList[0].RewardValue).ToString();
                _sb.Length = 0;

                genericRewardObj.SetActive(true);
                charRewardObj.SetActive(false);

                break;

            case RewardType.LegendCharChest:

                rewardSprite.spriteName = _sb.Append("img_treasure_minibox_04").ToString();

                _sb.Length = 0;

                _rewardSpriteName = "img_treasure_minibox_04";

                _disableRewardSpriteName = "None";

                rewardValueLabel.text = _sb.AppendFormat("x{0}", info.RewardList[0].RewardValue).ToString();
                _sb.Length = 0;

                genericRewardObj.SetActive(true);
                charRewardObj.SetActive(false);

                break;

            case RewardType.CharId:

                // For a character reward, RewardValue holds the character id as a string and
                // RewardCount holds the amount. The other types read RewardValue as the amount.
                CharInfo charInfo = CharTable.instance.GetCharInfo((string)info.RewardList[0].RewardValue);

                GD_Char gdChar = CharSettingManager.instance.DefaultSetGDChar(CharTable.instance.GetCharInfo(charInfo.CharId), 0, true);

                // The mini item keeps the built GD_Char, which OnShowCharInfo later passes to the
                // popup.
                charMiniItem.SetCharMiniItem(gdChar);

                _rewardSpriteName = "None";
                _disableRewardSpriteName = "None";

                // The face is tinted here because the claimed branch below grays only
                // rewardSprite, which is hidden for a character reward.
                if (GameData.instance.userInfo.GetDailyRewardItemList.Exists(x => x == info.DailyRewardId) == false)
                {
                    charMiniItem.faceSprite.color = MySprites.HexToColor("FFFFFFFF");
                }
                else
                {
                    charMiniItem.faceSprite.color = MySprites.HexToColor("7C7C7CFF");
                }

                rewardValueLabel.text = _sb.AppendFormat("x{0}", info.RewardList[0].RewardCount).ToString();
                _sb.Length = 0;

                genericRewardObj.SetActive(false);
                charRewardObj.SetActive(true);

                break;
        }

        // The tint is reset to white on every call, so a gray tint from an earlier claimed state
        // does not carry over when the cell is set again.
        rewardSprite.color = MySprites.HexToColor("FFFFFFFF");

        //! 해당 보상 아이템을 받은 적이 없다면...
        if (GameData.instance.userInfo.GetDailyRewardItemList.Exists(x => x == info.DailyRewardId) == false)
        {
            checkSprite.enabled = false;

            bgSprite.spriteName = "img_bg_05_n";
            CommonData.ChangeLabel(dayLabel, LabelSize.Normal, LabelType.Cost, true);
            CommonData.ChangeLabel(rewardValueLabel, LabelSize.Large, LabelType.Normal, true);
            // Restores the normal sprite name saved in the switch, undoing a grayed sprite from an
            // earlier call.
            rewardSprite.spriteName = _rewardSpriteName;

            //! 사용가능한 보상을 가지고 있다면
            if (GameData.instance.userInfo.AvailableDailyRewardItemList.Exists(x => x == info.DailyRewardId) == true)
            {

                // The get button appears only when the id is in the available list and not already
                // in the claimed list.
                getButtonObj.SetActive(true);
            }

            else
            {
                getButtonObj.SetActive(false);
            }
        }
        //! 해당 보상 아이템을 받은 적이 있다면...
        else
        {
            checkSprite.enabled = true;

            bgSprite.spriteName = "img_bg_05_d";
            CommonData.ChangeLabel(dayLabel, LabelSize.Normal, LabelType.Disable, true);
            CommonData.ChangeLabel(rewardValueLabel, LabelSize.Large, LabelType.Disable, true);

            // With no grayed sprite the picture is tinted; otherwise the gray version replaces it,
            // e.g. ico_gold_d for gold.
            if (_disableRewardSpriteName == "None")
            {
                rewardSprite.color = MySprites.HexToColor("7C7C7CFF");
            }

            else
            {
                rewardSprite.spriteName = _disableRewardSpriteName;
            }

            getButtonObj.SetActive(false);
        }
    }

    //! 보상 받기 버튼
    public void OnGetButtonClick()
    {
        // The cell switches to the claimed look before the manager is told, matching what
        // SetDailyRewardItem draws for a claimed reward.
        checkSprite.enabled = true;
        bgSprite.spriteName = "img_bg_05_d";

        CommonData.ChangeLabel(dayLabel, LabelSize.Normal, LabelType.Disable, true);
        CommonData.ChangeLabel(rewardValueLabel, LabelSize.Large, LabelType.Disable, true);

        if (_disableRewardSpriteName == "None")
        {
            rewardSprite.color = MySprites.HexToColor("7C7C7CFF");
            // The face is grayed as well, because "None" also covers character rewards.
            charMiniItem.faceSprite.color = MySprites.HexToColor("7C7C7CFF");
        }

        else
        {
            rewardSprite.spriteName = _disableRewardSpriteName;
        }

        // Hiding the button right away stops further clicks on this cell.
        getButtonObj.SetActive(false);

        DailyRewardManager.instance.GetDailyRewardItem(_dailyRewardInfo);

        float delayValue = 0;

        //! 출석 보상 아이템 체크
        for (int i = 0; i < _dailyRewardInfo.RewardList.Count; i++)
        {
            // Each notice waits 0.3 seconds longer than the one before: the first at 0, the third
            // at 0.6.
            delayValue = i * 0.3f;

            if (_dailyRewardInfo.RewardList[i].RewardType != RewardType.None)
            {
                // Unlike the picture, every reward in the list gets a notice, except those of type
                // None. The value and the count are passed as separate texts.
                SimpleNotice.instance.DelayedAddSimpleNoticeWithRewardType(_dailyRewardInfo.RewardList[i].RewardType,
                    (string)_dailyRewardInfo.RewardList[i].RewardValue,
                    _dailyRewardInfo.RewardList[i].RewardCount.ToString(),
                    true, delayValue);
            }
        }
    }

    //! 캐릭터 정보 클릭 (최초등장 캐릭터 인포)
    public void OnShowCharInfo()
    {
        // Uses the GD_Char stored by the CharId case of SetDailyRewardItem; the callback does
        // nothing.
        PopupManager.instance.ShowCharInfoManager(PopupCharInfoType.DummyChar, charMiniItem.GD_Char,
         bRc =>
         {
         });
    }
    //! 상자 정보 클릭
    public void OnShowChestBoxInfo()
    {
        // Only the four chest types map to a popup. Any other reward type leaves None, so the
        // click plays no sound and opens nothing.
        ChestBoxInfoType chestBoxInfo = ChestBoxInfoType.None;

        switch (RewardType)
        {
            case RewardType.NormalCharChest:
                chestBoxInfo = ChestBoxInfoType.Normal;
                break;

            case RewardType.RareCharChest:
                chestBoxInfo = ChestBoxInfoType.Rare;
                break;

            case RewardType.EpicCharChest:
                chestBoxInfo = ChestBoxInfoType.Epic;
                break;

            case RewardType.LegendCharChest:
                chestBoxInfo = ChestBoxInfoType.Legend;
                break;
        }

        if (chestBoxInfo != ChestBoxInfoType.None)
        {
            SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
            PopupManager.instance.ShowpopupChestBoxDescObj(bRc =>
            {
            }, chestBoxInfo);
        }

    }
}
