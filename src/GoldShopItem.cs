/*
 * Drives one row of the gold shop. SetGoldShopItem fills the labels and sprite from a GoldShopInfo
 * and keeps it for later clicks, and BuyCash trades the listed cash cost for gold. Both paths end
 * in SetBuyButton, which greys out the price when total cash is below the cost. After a purchase,
 * every item under GoldShopManager's grid refreshes its button, because the spent cash can make
 * other rows unaffordable. One StringBuilder is reused and cleared after each format.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Text;

public class GoldShopItem : MonoBehaviour
{
    public UISprite goldSprite;
    public UILabel nameLabel;
    public UILabel bonusLabel;
    public UILabel purchaseLabel;
    public UIButton purchaseButton;
    public UISprite purchaseSprite;

    GoldShopInfo _goldShopInfo;

    private StringBuilder _sb = new StringBuilder();

    public void SetGoldShopItem(GoldShopInfo info)
    {
        _goldShopInfo = info;

        // The localized shop name is a format string whose {0} receives the total reward amount.
        nameLabel.text = _sb.AppendFormat(Language.Get(info.GoldShopId, "ShopName"), (int)info.RewardValue).ToString();
        _sb.Length = 0;
        // RewardValue already includes the bonus, so the label splits it: a value of 1100 with a
        // bonus of 100 shows (1000+100).
        if ((int)info.RewardBonus > 0)
        {
            bonusLabel.text = _sb.AppendFormat("({0}+{1})", (int)info.RewardValue - (int)info.RewardBonus, (int)info.RewardBonus).ToString();
            _sb.Length = 0;
        }
        else
        {
            bonusLabel.text = string.Empty;
        }

        // Ids Gold1 to Gold6 map to the sprites shop_gold_01 to shop_gold_06. Any other id leaves
        // the sprite as it was before.
        switch (info.GoldShopId)
        {
            case "Gold1":
                goldSprite.spriteName = _sb.AppendFormat("shop_gold_0{0}", 1).ToString();
                _sb.Length = 0;
                break;

            case "Gold2":
                goldSprite.spriteName = _sb.AppendFormat("shop_gold_0{0}", 2).ToString();
                _sb.Length = 0;
                break;

            case "Gold3":
                goldSprite.spriteName = _sb.AppendFormat("shop_gold_0{0}", 3).ToString();
                _sb.Length = 0;
                break;

            case "Gold4":
                goldSprite.spriteName = _sb.AppendFormat("shop_gold_0{0}", 4).ToString();
                _sb.Length = 0;
                break;

            case "Gold5":
                goldSprite.spriteName = _sb.AppendFormat("shop_gold_0{0}", 5).ToString();
                _sb.Length = 0;
                break;

            case "Gold6":
                goldSprite.spriteName = _sb.AppendFormat("shop_gold_0{0}", 6).ToString();
                _sb.Length = 0;
                break;
        }

        purchaseLabel.text = info.Use.ToString();

        SetBuyButton();
    }

    public void BuyCash()
    {
        // This is the same check as in SetBuyButton: with 50 total cash and a cost of 60, 50 - 60
        // is negative and the click does nothing.
        if (GameData.instance.GetTotalCash() - _goldShopInfo.Use < 0)
        {
            return;
        }

        // Cash purchases show the cash spent first and the reward 0.3 seconds later. Other
        // purchase types show only the reward notice.
        if (_goldShopInfo.PurchaseType == PurchaseType.Cash)
        {
            SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.CashUse, _goldShopInfo.Use.ToString());
            SimpleNotice.instance.DelayedAddSimpleNoticeWithRewardType(_goldShopInfo.RewardType, _goldShopInfo.RewardValue.ToString(), null, true, 0.3f);
        }
        else
        {
            SimpleNotice.instance.AddSimpleNoticeWithRewardType(_goldShopInfo.RewardType, _goldShopInfo.RewardValue.ToString());
        }
        //보상
        GameData.instance.userInfo.Gold += _goldShopInfo.RewardValue;
        GameData.instance.SpendCash(_goldShopInfo.Use);

        MoneyManager.instance.UpdateMoney();

        // GoldShopId is parsed as a CurrencySpendType name, so each shop id needs a matching enum
        // member or Enum.Parse throws.
        MyAnalytics.Instance.SpendVirtualCurrency((CurrencySpendType)Enum.Parse(typeof(CurrencySpendType), _goldShopInfo.GoldShopId), ItemType.Cash, _goldShopInfo.Use);

        GoldShopItem[] goldShopItems = GoldShopManager.instance.goldShopGrid.GetComponentsInChildren<GoldShopItem>();

        for (int i = 0; i < goldShopItems.Length; i++)
        {
            goldShopItems[i].SetBuyButton();
        }
    }

    /// <summary>
    /// Called when the item is filled and after any purchase. The _d sprites mark the unaffordable
    /// state and the _n sprites the normal one.
    /// </summary>
    public void SetBuyButton()
    {
        if (GameData.instance.GetTotalCash() - _goldShopInfo.Use < 0)
        {
            CommonData.ChangeLabel(purchaseLabel, LabelSize.Large, LabelType.Disable, true);
            purchaseButton.normalSprite = "btn_04_d";
            purchaseSprite.spriteName = "ico_gem_d";
        }
        else
        {
            CommonData.ChangeLabel(purchaseLabel, LabelSize.Large, LabelType.Normal, true);
            purchaseButton.normalSprite = "btn_06_n";
            purchaseSprite.spriteName = "ico_gem_n";
        }
    }
}
