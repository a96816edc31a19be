/*
 * Shows one daily shop offer and handles buying it. SetDailyShopItem binds a DailyShopInfo, fills
 * the name, reward, price and purchase counter, then calls SetBuyButton. BuyDailyShopItem checks
 * the purchase limit and the balance, grants the reward, takes the price and records the purchase
 * in userInfo.BuyDailyShopItemList. The times bought are always recounted from that shared list.
 * After each purchase every DailyShopItem under DailyShopManager_New refreshes its button, because
 * a spent balance can make other offers unaffordable.
 */
using System;
using System.Text;
using UnityEngine;

public class DailyShopItem : MonoBehaviour
{
    public UILabel nameLabel;

    // 보상
    public CharMiniItem charMiniItem;
    public UILabel countLabel;

    // 가격
    public UISprite purchaseSprite;
    public UILabel purchaseLabel;
    public UIButton purchaseButton;

    public UISprite sellSprite;
    public UILabel buyCountLabel;

    /// <summary>
    /// Set by SetDailyShopItem, and every other method reads it, so that method must run first.
    /// </summary>
    private DailyShopInfo _info;
    /// <summary>
    /// Reused builder; each use resets Length to 0 afterwards so the next format starts empty.
    /// </summary>
    private StringBuilder _sb = new StringBuilder();
    /// <summary>
    /// Icon names picked by price type in SetDailyShopItem and applied to purchaseSprite by
    /// SetBuyButton, depending on whether the offer can be bought.
    /// </summary>
    private string _purchaseSpriteName;
    private string _purchaseSpriteDisableName;

    public GameObject freeTickerObj;

    public void SetDailyShopItem(DailyShopInfo info)
    {
        _info = info;

        // The id must contain '_', because the segment after the first underscore builds the name
        // key: an id "Daily_3" gives "DailyItem3".
        string[] parseID = info.DailyShopId.Split('_');
        string transText = "DailyItem" + parseID[1];
        nameLabel.text = Language.Get(transText, "ShopName");

        switch (info.RewardType)
        {
            case RewardType.CharId:
                CharInfo charInfo = CharTable.instance.GetCharInfo((string)info.RewardValue);
                GD_Char getChar = CharSettingManager.instance.DefaultSetGDChar(CharTable.instance.GetCharInfo(charInfo.CharId), 0, true);
                charMiniItem.SetCharMiniItem(getChar);
                countLabel.text = "x" + info.RewardCount.ToString();
                break;
            case RewardType.Gold:
                break;
            case RewardType.Cash:
                break;
        }

        //구매 타입
        purchaseSprite.enabled = true;
        // Gold icons are the fallback, so IAP, which sets nothing, keeps them. The default branch
        // hides the sprite but leaves these names in place.
        _purchaseSpriteName = "ico_gold_n";
        _purchaseSpriteDisableName = "ico_gold_d";
        switch (info.PurchaseType)
        {
            case PurchaseType.Gold:
                _purchaseSpriteName = "ico_gold_n";
                _purchaseSpriteDisableName = "ico_gold_d";
                break;
            case PurchaseType.IAP:
                break;
            case PurchaseType.Cash:
                _purchaseSpriteName = "ico_gem_n";
                _purchaseSpriteDisableName = "ico_gem_d";
                break;
            default:
                purchaseSprite.enabled = false;
                break;
        }

        int count = 0;
        // Times bought is the number of entries in the shared list equal to this id. With
        // ["D_3","D_3","D_5"] and id "D_3", count is 2, shown as "2/3" when LimitedCount is 3.
        for (int i = 0; i < GameData.instance.userInfo.BuyDailyShopItemList.Count; i++)
        {
            if (GameData.instance.userInfo.BuyDailyShopItemList[i] == _info.DailyShopId)
                count++;
        }

        buyCountLabel.text = _sb.AppendFormat("{0}/{1}", count, info.LimitedCount).ToString();
        _sb.Length = 0;

        freeTickerObj.SetActive(false);

        // A free offer shows the localized free text at x 0, and a paid one shows its price at x
        // 25, beside the currency icon.
        if (info.PurchaseType == PurchaseType.None)
        {
            // 무료상품
            countLabel.enabled = true;
            purchaseLabel.text = Language.Get("SHOP_PACKAGE_LBL_Free", "UIShop");
            purchaseLabel.transform.localPosition = new Vector3(0, -2, 0);

            // The free ticker shows only while free claims remain, for example 0 of 1 used.
            if (count < _info.LimitedCount)
            {
                freeTickerObj.SetActive(true);
            }
        }
        else
        {
            countLabel.enabled = true;
            purchaseLabel.text = info.Use.ToString();
            purchaseLabel.transform.localPosition = new Vector3(25, -2, 0);
        }

        SetBuyButton();
    }

    public void BuyDailyShopItem()
    {
        //한도 체크
        int count = 0;
        // The limit is checked against the shared list before anything else, so a used-up offer
        // never reaches the balance or reward steps.
        for (int i = 0; i < GameData.instance.userInfo.BuyDailyShopItemList.Count; i++)
        {
            if (GameData.instance.userInfo.BuyDailyShopItemList[i] == _info.DailyShopId)
                count++;
        }
        if (count >= _info.LimitedCount)
        {
            SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.PurchaseLimit);
            return;
        }

        //재화 체크
        switch (_info.PurchaseType)
        {
            case PurchaseType.Gold:
                // A price above the balance makes the difference negative: Gold 90 and Use 100
                // give -10, so the popup opens and nothing is granted. IAP and None skip this
                // check.
                if (GameData.instance.userInfo.Gold - (int)_info.Use < 0)
                {
                    CommonData.ShowPopupNotEnoughMoney(PurchaseType.Gold);
                    return;
                }
                break;
            case PurchaseType.Cash:
                if (GameData.instance.GetTotalCash() - (int)_info.Use < 0)
                {
                    CommonData.ShowPopupNotEnoughMoney(PurchaseType.Cash);
                    return;
                }
                break;
        }

        // The reward is granted before the price is taken. Both steps come after every early
        // return, so a purchase either does both or neither.
        switch (_info.RewardType)
        {
            case RewardType.Gold:
                GameData.instance.userInfo.Gold += int.Parse((string)_info.RewardValue);
                break;
            case RewardType.Cash:
                GameData.instance.userInfo.FreeCash += int.Parse((string)_info.RewardValue);
                break;
            case RewardType.CharId:
                CharInfo charInfo = CharTable.instance.GetCharInfo((string)_info.RewardValue);
                GD_Char gd_char = CharSettingManager.instance.DefaultSetGDChar(charInfo, (int)_info.RewardCount, false);
                // If a character with this objectId exists, RewardCount is added to its Count.
                // Otherwise the new character goes into charList and the new-character popup gets
                // a zero-count copy.
                if (GameData.instance.IsExistGDCharFromCharId(gd_char.objectId))
                {
                    GD_Char dummyChar = GameData.instance.GetGDCharFromObjectId(gd_char.objectId);
                    dummyChar.Count = dummyChar.Count + _info.RewardCount;
                    GameData.instance.SetGDChar(dummyChar);
                }
                else
                {
                    gd_char.Count--;
                    GameData.instance.charList.Add(gd_char);
                    GD_Char gdChar = CharSettingManager.instance.DefaultSetGDChar(charInfo, 0, false);
                    PopupManager.instance.ShowPopupNewChar(gdChar, delegate (bool bRc)
                    {
                    });
                }

                // Achievement progress grows by the number of characters granted, RewardCount.
                CommonData.CheckClearAchieve(AchieveType.CharAccu, _info.RewardCount);
                break;
        }

        switch (_info.PurchaseType)
        {
            case PurchaseType.Gold:
                GameData.instance.userInfo.Gold -= (int)_info.Use;
                Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(CurrencySpendType.DailyItem_Gold, ItemType.Gold, _info.Use);
                break;
            case PurchaseType.Cash:
                GameData.instance.SpendCash((int)_info.Use);
                Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(CurrencySpendType.DailyItem_Cash, ItemType.Cash, _info.Use);
                break;
        }

        // The local count includes this purchase before the id is added to the list, so the label
        // already reads, say, "3/3".
        count++;
        buyCountLabel.text = _sb.AppendFormat("{0}/{1}", count, _info.LimitedCount).ToString();
        _sb.Length = 0;

        MoneyManager.instance.UpdateMoney();

        // This must come before the sibling refresh, so that SetBuyButton on every item, this one
        // included, counts the purchase just made.
        GameData.instance.userInfo.BuyDailyShopItemList.Add(_info.DailyShopId);

        DailyShopItem[] dailyShopItem = DailyShopManager_New.instance.GetComponentsInChildren<DailyShopItem>();
        for (int i = 0; i < dailyShopItem.Length; i++)
        {
            dailyShopItem[i].SetBuyButton();
        }

        // A cash purchase shows a cash-spent notice first and queues the reward notice with a
        // delay. Other types show the reward notice at once.
        if (_info.PurchaseType == PurchaseType.Cash)
        {
            SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.CashUse, _info.Use.ToString());
            SimpleNotice.instance.DelayedAddSimpleNoticeWithRewardType(_info.RewardType, (string)_info.RewardValue, _info.RewardCount.ToString());
        }
        else
        {
            SimpleNotice.instance.AddSimpleNoticeWithRewardType(_info.RewardType, (string)_info.RewardValue, _info.RewardCount.ToString());
        }

        // The purchase list changed, so the package shop's free ticker is recalculated.
        ShopManager_Package.instance.CheckFree();
    }

    public void OnShowCharInfo()
    {
        // Only character rewards open an info popup. It shows a preview character built with count
        // 0.
        if (_info.RewardType == RewardType.CharId)
        {
            CharInfo charInfo = CharTable.instance.GetCharInfo((string)_info.RewardValue);
            GD_Char getChar = CharSettingManager.instance.DefaultSetGDChar(CharTable.instance.GetCharInfo(charInfo.CharId), 0, true);
            PopupManager.instance.ShowCharInfoManager(PopupCharInfoType.DummyChar, getChar, delegate (bool bRc)
            {
            });
        }
    }

    public void SetBuyButton()
    {
        // Becomes false only when a Gold or Cash price exceeds the balance. IAP and None prices
        // never make it false.
        bool check = true;

        //한도 체크
        int count = 0;
        for (int i = 0; i < GameData.instance.userInfo.BuyDailyShopItemList.Count; i++)
        {
            if (GameData.instance.userInfo.BuyDailyShopItemList[i] == _info.DailyShopId)
                count++;
        }

        //재화 체크
        switch (_info.PurchaseType)
        {
            case PurchaseType.Gold:
                if (GameData.instance.userInfo.Gold - (int)_info.Use < 0)
                {
                    check = false;
                }
                break;
            case PurchaseType.Cash:
                if (GameData.instance.GetTotalCash() - (int)_info.Use < 0)
                {
                    check = false;
                }
                break;
            // A free offer hides its ticker once the limit is reached, for example 1 of 1.
            case PurchaseType.None:
                if (count >= _info.LimitedCount)
                    freeTickerObj.SetActive(false);
                break;
        }

        // The button looks disabled when the limit is reached or the price can't be paid. Example:
        // limit 3, bought 2, Gold 50, price 40 gives normal sprites.
        if (count >= _info.LimitedCount || check == false)
        {
            //avoid button
            purchaseSprite.spriteName = _purchaseSpriteDisableName;
            purchaseButton.normalSprite = "btn_04_d";

            CommonData.ChangeLabel(purchaseLabel, LabelSize.Large, LabelType.Disable, true);
        }
        else
        {
            purchaseSprite.spriteName = _purchaseSpriteName;
            purchaseButton.normalSprite = "btn_05_n";

            CommonData.ChangeLabel(purchaseLabel, LabelSize.Large, LabelType.Normal, true);
        }
    }
}
