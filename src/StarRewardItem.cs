/*
 * Shows one chapter star-reward row and lets the player claim it. SetStarReward stores the reward
 * info and picks one of three states: already claimed (dimmed with a check), claimable, or locked.
 * It then draws the reward as a sprite for gold, gems and chests, or as a character mini card.
 * GetStarReward uses the stored info and the claimable flag set there. It credits the reward to
 * the user's data, records the reward id as claimed and refreshes money and notices. The two info
 * handlers open a popup only for chest or character rewards.
 */
using System.Text;
using UnityEngine;

public class StarRewardItem : MonoBehaviour
{
    public UISprite rewardSprite;
    public CharMiniItem charMiniItem;
    public UILabel starCntLabel;
    public UILabel rewardValueLabel;
    public UISprite getBtnBgSprite;
    public UILabel getBtnLabel;
    public GameObject getBtnObj;
    public UISprite checkSprite;

    /// <summary>
    /// Set by SetStarReward and read by every handler below, so SetStarReward must run before any
    /// of its buttons are used.
    /// </summary>
    private ChapterRewardInfo _chapterRewardInfo;
    /// <summary>
    /// Set to true only when SetStarReward finds enough stars for a reward that is not yet claimed.
    /// GetStarReward clears it after paying out, so a second click does nothing.
    /// </summary>
    private bool _isGetAble;

    private readonly StringBuilder _sb = new StringBuilder();

    public UISprite charCover;

    public void SetStarReward(ChapterRewardInfo info, int userStarCnt = 10)
    {
        // The visual state is reset first because the same item can be set up again with different
        // info. The branches below change only what differs from this unclaimed look.
        rewardSprite.alpha = 1;
        charCover.enabled = false;
        checkSprite.enabled = false;
        getBtnObj.SetActive(true);

        _chapterRewardInfo = info;
        
        starCntLabel.text = info.StarCount.ToString();

        // A reward counts as claimed if its id is in the user's claimed list, and this check wins
        // over the star count.
        if(GameData.instance.userInfo.GetChapterRewardList.Exists(x => x == info.ChapterRewardId))
        {
            getBtnObj.SetActive(false);
            checkSprite.enabled = true;
            rewardSprite.alpha = 0.6f;
            charCover.enabled = true;
        }
        else if(userStarCnt >= info.StarCount)
        {
            // Claimable when the user's stars meet or exceed the requirement; for example, 12
            // stars against a requirement of 10.
            _isGetAble = true;
                        
            getBtnBgSprite.spriteName = _sb.Append("btn_05_n").ToString();
            _sb.Length = 0;
            CommonData.ChangeLabel(getBtnLabel, LabelSize.Small, LabelType.Point);
        }
        else
        {
            _isGetAble = false;

            getBtnBgSprite.spriteName = _sb.Append("btn_05_d").ToString();
            _sb.Length = 0;
            CommonData.ChangeLabel(getBtnLabel, LabelSize.Small, LabelType.Disable);
        }

        // Gold and gems use the common atlas at 217x217. Chests use the large atlas at 259x238 and
        // show their value with an "x" prefix. Soul changes nothing here.
        switch (info.RewardType)
        {
            case RewardType.Gold:
                rewardSprite.gameObject.SetActive(true);
                charMiniItem.gameObject.SetActive(false);

                rewardSprite.atlas = MenuManager.instance.uiCommonAtlas;
                rewardSprite.spriteName = "ico_gold_02";
                rewardSprite.width = 217;
                rewardSprite.height = 217;
                // Gold and gem amounts are shown as the raw RewardValue string, with no prefix.
                rewardValueLabel.text = info.RewardValue;
                break;

            case RewardType.Cash:
                rewardSprite.gameObject.SetActive(true);
                charMiniItem.gameObject.SetActive(false);

                rewardSprite.atlas = MenuManager.instance.uiCommonAtlas;
                rewardSprite.spriteName = "ico_gem_02";
                rewardSprite.width = 217;
                rewardSprite.height = 217;
                rewardValueLabel.text = info.RewardValue;
                break;

            case RewardType.Soul:
                break;

            case RewardType.NormalCharChest:
                rewardSprite.gameObject.SetActive(true);
                charMiniItem.gameObject.SetActive(false);

                rewardSprite.atlas = MenuManager.instance.uiLargeCommonAtlas;
                rewardSprite.spriteName = "img_treasure_box_01";
                rewardSprite.width = 259;
                rewardSprite.height = 238;
                rewardValueLabel.text = _sb.AppendFormat("x{0}", info.RewardValue).ToString();
                _sb.Length = 0;
                _sb.Length = 0;
                break;

            case RewardType.RareCharChest:
                rewardSprite.gameObject.SetActive(true);
                charMiniItem.gameObject.SetActive(false);

                rewardSprite.atlas = MenuManager.instance.uiLargeCommonAtlas;
                rewardSprite.spriteName = "img_treasure_box_02";
                rewardSprite.width = 259;
                rewardSprite.height = 238;
                rewardValueLabel.text = _sb.AppendFormat("x{0}", info.RewardValue).ToString();
                _sb.Length = 0;
                _sb.Length = 0;
                break;

            case RewardType.EpicCharChest:
                rewardSprite.gameObject.SetActive(true);
                charMiniItem.gameObject.SetActive(false);

                rewardSprite.atlas = MenuManager.instance.uiLargeCommonAtlas;
                rewardSprite.spriteName = "img_treasure_box_03";
                rewardSprite.width = 259;
                rewardSprite.height = 238;
                rewardValueLabel.text = _sb.AppendFormat("x{0}", info.RewardValue).ToString();
                _sb.Length = 0;
                _sb.Length = 0;
                break;

            case RewardType.LegendCharChest:
                rewardSprite.gameObject.SetActive(true);
                charMiniItem.gameObject.SetActive(false);

                rewardSprite.atlas = MenuManager.instance.uiLargeCommonAtlas;
                rewardSprite.spriteName = "img_treasure_box_04";
                rewardSprite.width = 259;
                rewardSprite.height = 238;
                rewardValueLabel.text = _sb.AppendFormat("x{0}", info.RewardValue).ToString();
                _sb.Length = 0;
                _sb.Length = 0;
                break;
        }

        // Character rewards are handled in this second switch. Here RewardValue holds the
        // character id and RewardCount the quantity shown.
        switch (info.RewardType)
        {
            case RewardType.CharId:
                rewardSprite.gameObject.SetActive(false);
                charMiniItem.gameObject.SetActive(true);

                var charInfo = CharTable.instance.GetCharInfo(info.RewardValue);

                // Builds a character only for display, to fill the mini card; nothing is added to
                // the user's roster here.
                GD_Char gdChar = CharSettingManager.instance.DefaultSetGDChar(CharTable.instance.GetCharInfo(charInfo.CharId), 0, true);
                charMiniItem.SetCharMiniItem(gdChar);
                rewardValueLabel.text = _sb.AppendFormat("x{0}", info.RewardCount).ToString();
                _sb.Length = 0;
                break;
        }
    }

    public void GetStarReward()
    {
        // Locked, already claimed or never set up items return here, which also blocks a second
        // claim.
        if(_isGetAble == false)
            return;

        switch (_chapterRewardInfo.RewardType)
        {
            case RewardType.Gold:
                // Currency and chest amounts are parsed from the RewardValue string. A non-numeric
                // value makes int.Parse throw before the reward is recorded as claimed.
                GameData.instance.userInfo.Gold += int.Parse(_chapterRewardInfo.RewardValue);
                break;

            case RewardType.Cash:
                GameData.instance.userInfo.FreeCash += int.Parse(_chapterRewardInfo.RewardValue);
                break;

            case RewardType.NormalCharChest:
                GameData.instance.userInfo.HaveChestCnt.NormalCharChestCnt += int.Parse(_chapterRewardInfo.RewardValue);
                break;

            case RewardType.RareCharChest:
                GameData.instance.userInfo.HaveChestCnt.RareCharChestCnt += int.Parse(_chapterRewardInfo.RewardValue);
                break;

            case RewardType.EpicCharChest:
                GameData.instance.userInfo.HaveChestCnt.EpicCharChestCnt += int.Parse(_chapterRewardInfo.RewardValue);
                break;

            case RewardType.LegendCharChest:
                GameData.instance.userInfo.HaveChestCnt.LegendCharChestCnt += int.Parse(_chapterRewardInfo.RewardValue);
                break;

            case RewardType.Soul:
                break;

            case RewardType.Honor:
                break;

            case RewardType.CharId:
                var charInfo = CharTable.instance.GetCharInfo(_chapterRewardInfo.RewardValue);

                var defaultChar = CharSettingManager.instance.DefaultSetGDChar(charInfo, _chapterRewardInfo.RewardCount);
                // If the user already owns a character with the same objectId, its Count grows by
                // RewardCount and is saved back; for example, owning 2 with RewardCount 1 gives 3.
                if(GameData.instance.charList.Exists(x => x.objectId == defaultChar.objectId))
                {
                    var gd_char = GameData.instance.GetGDCharFromObjectId(defaultChar.objectId);
                    gd_char.Count += _chapterRewardInfo.RewardCount;
                    GameData.instance.SetGDChar(gd_char);
                }

                else
                {
                    // For a character the user does not own, the built copy's Count is lowered by
                    // one before it is added. A separate display copy is built for the
                    // new-character popup.
                    defaultChar.Count--;
                    GameData.instance.charList.Add(defaultChar);
                    var newChar = CharSettingManager.instance.DefaultSetGDChar(charInfo, 0, true);
                    PopupManager.instance.ShowPopupNewChar(newChar, (bool bRc) => { });
                }

                // Counts the granted characters toward the CharAccu achievement, whether they were
                // new or already owned.
                CommonData.CheckClearAchieve(AchieveType.CharAccu, _chapterRewardInfo.RewardCount);
                break;
        }

        // Switches the row to the same look SetStarReward gives a claimed reward. It then records
        // the id, so later SetStarReward calls take the claimed branch.
        _isGetAble = false;

        getBtnObj.SetActive(false);
        checkSprite.enabled = true;
        rewardSprite.alpha = 0.6f;
        charCover.enabled = true;

        GameData.instance.userInfo.GetChapterRewardList.Add(_chapterRewardInfo.ChapterRewardId);

        // After the user data changes, the money display, free-product state and a notice are
        // refreshed. The notice receives the reward type, value and count as strings.
        MoneyManager.instance.UpdateMoney();
        CommonData.CheckFreeProducts();
        SimpleNotice.instance.AddSimpleNoticeWithRewardType(_chapterRewardInfo.RewardType, _chapterRewardInfo.RewardValue.ToString(), _chapterRewardInfo.RewardCount.ToString());
    }

    public void OnShowChestBoxInfo()
    {
        var chestBoxInfoType = ChestBoxInfoType.None;

        // Maps the four chest reward types to chest info types. Any other reward leaves None and
        // returns before the click sound plays.
        switch (_chapterRewardInfo.RewardType)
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

        if(chestBoxInfoType == ChestBoxInfoType.None)
            return;

        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        PopupManager.instance.ShowpopupChestBoxDescObj((bool bRc) => { }, chestBoxInfoType);


    }

    public void OnShowRewardCharInfo()
    {
        // Works only for character rewards. It shows a dummy character built with the same
        // arguments as the mini card in SetStarReward.
        if (_chapterRewardInfo.RewardType != RewardType.CharId)
            return;

        var charInfo = CharTable.instance.GetCharInfo(_chapterRewardInfo.RewardValue);
        GD_Char gdChar = CharSettingManager.instance.DefaultSetGDChar(charInfo, 0, true);
        PopupManager.instance.ShowCharInfoManager(PopupCharInfoType.DummyChar, gdChar, (bool bRc) => { });
    }
}
