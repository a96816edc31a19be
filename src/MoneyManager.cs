using UnityEngine;

/// <summary>
/// The lobby's money header: gold and gems (paid plus free), and the plus buttons that open the
/// money shop on the gold or the gem tab.
/// </summary>
public class MoneyManager : MonoBehaviour
{
    public static MoneyManager instance;

    public UILabel goldLabel;
    public UILabel cashLabel;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void UpdateMoney()
    {
        goldLabel.text = NumUtils.NumToString(GameData.instance.userInfo.Gold);
        cashLabel.text = NumUtils.NumToString(GameData.instance.GetTotalCash());
    }

    public void OnGoldPlusButtonClick()
    {
        PopupManager.instance.ShowShopManager_Money(ShopTabType.GoldShop, bRc =>
        {
            UpdateMoney();
        });
    }

    public void OnCashPlusButtonClick()
    {
        PopupManager.instance.ShowShopManager_Money(ShopTabType.CashShop, bRc =>
        {
            UpdateMoney();
        });
    }
}
