/*
 * Drives one row of the hero chest shop. SetChestShopItem parses the chest's ItemType from
 * ChestShopId, then sets the name and box sprite. UpdateChestShopItem shows the held count and
 * either the free mark or the price. BuyChest spends a held chest or the price, and OpenChest
 * draws the heroes and gold into the shared ChestShopManager list and sets up the GetChestChars
 * popup for a repeat. The popup's close callback refreshes the row and may loop back into
 * BuyChest. All counter lookups switch on the cached type, so SetChestShopItem must run first.
 */
using System;
using System.Text;
using UnityEngine;

/// <summary>
/// One hero chest of the chest shop. A chest the player holds (HaveChestCnt) opens free; otherwise
/// it is bought at the price in the last entry of its RewardList (the entries before it are the
/// hero tickets, as ChestBoxDescItem lists them). Opening shows GetChestChars.
/// </summary>
public class ChestShopItem : MonoBehaviour
{
    public UILabel nameLabel;
    public UISprite chestBoxSprite;
    public UILabel haveCountLabel;

    public UISprite priceSprite;
    public UILabel priceLabel;

    public GameObject freeTickerObj;

    private ChestShopInfo _chestShopInfo;
    /// <summary>
    /// Plain accessor: assigning here does not update _chestType or any label; only
    /// SetChestShopItem does that.
    /// </summary>
    public ChestShopInfo ChestShopInfo
    {
        get
        {
            return _chestShopInfo;
        }
        set
        {
            _chestShopInfo = value;
        }
    }

    /// <summary>
    /// Set only by SetChestShopItem; a type other than the four chests falls through to the
    /// defaults of every switch on it.
    /// </summary>
    private ItemType _chestType;

    private StringBuilder _sb = new StringBuilder();

    public void SetChestShopItem(ChestShopInfo info)
    {
        _chestShopInfo = info;
        // Enum.Parse throws if ChestShopId is not an ItemType name, so a row with a wrong id fails
        // here before anything is shown.
        _chestType = (ItemType)Enum.Parse(typeof(ItemType), info.ChestShopId);

        string nameKey = string.Empty;
        switch (_chestType)
        {
            case ItemType.NormalCharChest:
                chestBoxSprite.spriteName = "img_treasure_box_01";
                nameKey = "SHOP_CHEST_INFO_LBL_NormalChest";
                break;
            case ItemType.RareCharChest:
                chestBoxSprite.spriteName = "img_treasure_box_02";
                nameKey = "SHOP_CHEST_INFO_LBL_RareChest";
                break;
            case ItemType.EpicCharChest:
                chestBoxSprite.spriteName = "img_treasure_box_03";
                nameKey = "SHOP_CHEST_INFO_LBL_EpicChest";
                break;
            case ItemType.LegendCharChest:
                chestBoxSprite.spriteName = "img_treasure_box_04";
                nameKey = "SHOP_CHEST_INFO_LBL_LegendChest";
                break;
        }
        nameLabel.text = Language.Get(nameKey, "UIShop");

        UpdateChestShopItem();
    }

    /// <summary>
    /// Shows the chests held, and "free" while there is one, else the price.
    /// </summary>
    public void UpdateChestShopItem()
    {
        int haveCount = GetHaveChestCnt();

        // For haveCount 3 the label reads "x3".
        haveCountLabel.text = _sb.AppendFormat("x{0}", haveCount).ToString();
        // Empties the reused buffer; without this the next refresh would append after the old text
        // and show "x3x2".
        _sb.Length = 0;

        // A held chest hides the price even when the player could also pay, matching BuyChest,
        // which uses a held chest first.
        if (haveCount > 0)
        {
            priceSprite.enabled = false;
            priceLabel.text = Language.Get("SHOP_PACKAGE_LBL_Free", "UIShop");
            freeTickerObj.SetActive(true);
        }
        else
        {
            priceSprite.enabled = true;
            priceSprite.spriteName = (GetPurchaseType() == PurchaseType.Gold) ? "ico_gold_n" : "ico_gem_n";
            priceLabel.text = GetPrice().ToString();
            freeTickerObj.SetActive(false);
        }
    }

    int GetHaveChestCnt()
    {
        HaveChestCnt have = GameData.instance.userInfo.HaveChestCnt;
        switch (_chestType)
        {
            case ItemType.NormalCharChest:
                return have.NormalCharChestCnt;
            case ItemType.RareCharChest:
                return have.RareCharChestCnt;
            case ItemType.EpicCharChest:
                return have.EpicCharChestCnt;
            case ItemType.LegendCharChest:
                return have.LegendCharChestCnt;
        }
        // Non-chest types count as none held, so they always take the paid path.
        return 0;
    }

    /// <summary>
    /// Decrements without checking for zero; BuyChest calls it only after GetHaveChestCnt returned
    /// more than 0.
    /// </summary>
    void UseHaveChest()
    {
        HaveChestCnt have = GameData.instance.userInfo.HaveChestCnt;
        switch (_chestType)
        {
            case ItemType.NormalCharChest:
                have.NormalCharChestCnt--;
                break;
            case ItemType.RareCharChest:
                have.RareCharChestCnt--;
                break;
            case ItemType.EpicCharChest:
                have.EpicCharChestCnt--;
                break;
            case ItemType.LegendCharChest:
                have.LegendCharChestCnt--;
                break;
        }
    }

    RewardListItem GetPriceItem()
    {
        // With the four slots ChestShopTable loads per row, the price is the fourth entry. An
        // empty list gives index -1 and throws.
        return _chestShopInfo.RewardList[_chestShopInfo.RewardList.Count - 1];
    }

    // Gems unless the price entry says gold.
    PurchaseType GetPurchaseType()
    {
        return (GetPriceItem().RewardType == RewardType.Gold) ? PurchaseType.Gold : PurchaseType.Cash;
    }

    int GetPrice()
    {
        return GetPriceItem().RewardValue;
    }

    // A held chest, or the money for one.
    bool IsBuyAble()
    {
        // Called after an opening to tell the popup whether another can follow at once; the money
        // check is skipped while a chest is held.
        return GetHaveChestCnt() > 0 || GameData.instance.CheckMoney(GetPurchaseType(), GetPrice());
    }

    public void OnBuyButtonClick()
    {
        BuyChest();
    }

    /// <summary>
    /// A held chest is used first; without one the price is checked and paid. Too little money
    /// opens the not-enough-money box and nothing opens.
    /// </summary>
    public void BuyChest()
    {
        if (GetHaveChestCnt() > 0)
        {
            UseHaveChest();
        }
        else
        {
            // Money is checked before anything is taken, so a failed purchase changes no balance
            // and no held count.
            if (!GameData.instance.CheckMoney(GetPurchaseType(), GetPrice()))
            {
                SoundManager.instance.PlayUISFX(UISoundType.sfx_cancel_btn);
                CommonData.ShowPopupNotEnoughMoney(GetPurchaseType());
                return;
            }
            GameData.instance.UseMoney(GetPurchaseType(), GetPrice());
        }

        SoundManager.instance.PlayUISFX(UISoundType.sfx_chest_open);
        OpenChest();
    }

    /// <summary>
    /// Each ticket CharGradeFixTicketN x count draws count heroes of grade N; the gold lies between
    /// MinRewardGold and MaxRewardGold. GetChestChars then reveals them one by one.
    /// </summary>
    void OpenChest()
    {
        ChestShopManager chestShopManager = ChestShopManager.instance;
        // Resets the manager's shared list and count so heroes from a previous opening are not
        // counted again.
        chestShopManager.NewCharList.Clear();
        chestShopManager.TotalGetCharCnt = 0;

        PopupManager.instance.ShowGetChestChars(this, OnGetChestCharsClose);

        // Stops before the last entry, which is the price, not a ticket.
        for (int i = 0; i < _chestShopInfo.RewardList.Count - 1; i++)
        {
            int grade = GetTicketGrade(_chestShopInfo.RewardList[i].RewardType);
            // Entries that are not tickets, such as a None slot, give grade 0 and draw nothing.
            if (grade == 0)
                continue;

            // RewardValue is the number of heroes: a CharGradeFixTicket3 entry with value 2 makes
            // two CreateCharByGrade_ChestBox(3, 1) calls and adds 2 to TotalGetCharCnt.
            for (int j = 0; j < _chestShopInfo.RewardList[i].RewardValue; j++)
            {
                chestShopManager.NewCharList.Add(CommonData.CreateCharByGrade_ChestBox(grade, 1));
                chestShopManager.TotalGetCharCnt++;
            }
        }

        // Unity's integer Random.Range excludes its upper bound, so the + 1 makes MaxRewardGold
        // reachable: with 100 and 200 the gold is any value from 100 to 200.
        int gold = UnityEngine.Random.Range((int)_chestShopInfo.MinRewardGold, (int)_chestShopInfo.MaxRewardGold + 1);
        GameData.instance.userInfo.Gold += gold;

        CommonData.CheckClearDailyMission(MissionType.ChestOpen);

        GetChestChars getChestChars = PopupManager.instance.getChestCharsObj.GetComponent<GetChestChars>();
        // These checks run after the chest was spent, so they describe the next opening: a player
        // who held one chest now sees the price, not free.
        getChestChars.IsEnoughMoney = IsBuyAble();
        if (GetHaveChestCnt() > 0)
        {
            getChestChars.rePurchaseSprite.enabled = false;
            getChestChars.rePurchaseLabel.text = Language.Get("SHOP_PACKAGE_LBL_Free", "UIShop");
        }
        else
        {
            getChestChars.rePurchaseSprite.enabled = true;
            getChestChars.rePurchaseSprite.spriteName = priceSprite.spriteName;
            getChestChars.rePurchaseLabel.text = GetPrice().ToString();
        }
        getChestChars.SetGetChestGold(gold);

        // The display refreshes, the free-product check and the local save come after every
        // balance and count change, so the save includes this opening.
        MoneyManager.instance.UpdateMoney();
        UpdateChestShopItem();
        CommonData.CheckFreeProducts();
        CommonData.SaveUserInfoInLocal();
    }

    /// <summary>
    /// Maps the six grade tickets to grades 1 to 6; every other type returns 0, which OpenChest
    /// skips.
    /// </summary>
    int GetTicketGrade(RewardType type)
    {
        switch (type)
        {
            case RewardType.CharGradeFixTicket1:
                return 1;
            case RewardType.CharGradeFixTicket2:
                return 2;
            case RewardType.CharGradeFixTicket3:
                return 3;
            case RewardType.CharGradeFixTicket4:
                return 4;
            case RewardType.CharGradeFixTicket5:
                return 5;
            case RewardType.CharGradeFixTicket6:
                return 6;
        }
        return 0;
    }

    // GetChestChars closes with true when the player asked to open another one.
    void OnGetChestCharsClose(bool isRePurchase)
    {
        UpdateChestShopItem();

        if (isRePurchase)
        {
            // A repeat goes through the same checks as a button press, so without money it shows
            // the not-enough-money box instead of opening.
            BuyChest();
        }
    }

    public void OnInfoButtonClick()
    {
        ChestBoxInfoType type = ChestBoxInfoType.None;
        switch (_chestType)
        {
            case ItemType.NormalCharChest:
                type = ChestBoxInfoType.Normal;
                break;
            case ItemType.RareCharChest:
                type = ChestBoxInfoType.Rare;
                break;
            case ItemType.EpicCharChest:
                type = ChestBoxInfoType.Epic;
                break;
            case ItemType.LegendCharChest:
                type = ChestBoxInfoType.Legend;
                break;
        }

        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        // The close callback is empty; nothing on this row changes when the description popup
        // closes.
        PopupManager.instance.ShowpopupChestBoxDescObj(bRc =>
        {
        }, type);
    }
}
