/*
 * Shop row for one currency pack. SetCashShopItem stores the CashShopInfo and fills in the name,
 * the bonus split, the icon and the store price. BuyCash later uses the stored entry's store id to
 * start an in-app purchase, shows a loading overlay, and handles the result on the main thread.
 * BuyCash therefore depends on SetCashShopItem having run first.
 */
using U3D.Threading;
using UnityEngine;

public class CashShopItem : MonoBehaviour
{
	public UISprite cashSprite;

	public UILabel nameLabel;

	public UILabel bonusLabel;

	public UILabel purchaseLabel;

	private CashShopInfo _cashShopInfo;

	private System.Text.StringBuilder _sb = new System.Text.StringBuilder();


	public void SetCashShopItem(CashShopInfo info)
	{
		this._cashShopInfo = info;
		this.nameLabel.text = this._sb.AppendFormat(Language.Get(info.CashShopId, "ShopName"), info.RewardValue).ToString();
		this._sb.Length = 0;
		// Example: RewardValue 110 with RewardBonus 10 shows "(100+10)"; with no bonus the label
		// is cleared.
		if ((int)info.RewardBonus > 0)
		{
			this.bonusLabel.text = this._sb.AppendFormat("({0}+{1})", (int)info.RewardValue - (int)info.RewardBonus, (int)info.RewardBonus).ToString();
			this._sb.Length = 0;
		}
		else
		{
			this.bonusLabel.text = string.Empty;
		}
		// Any id outside Cash1 to Cash6 leaves the sprite name unchanged from its previous value.
		switch ((string)this._cashShopInfo.CashShopId)
		{
		case "Cash1":
			this.cashSprite.spriteName = this._sb.Append("shop_gem_01").ToString();
			this._sb.Length = 0;
			break;
		case "Cash2":
			this.cashSprite.spriteName = this._sb.Append("shop_gem_02").ToString();
			this._sb.Length = 0;
			break;
		case "Cash3":
			this.cashSprite.spriteName = this._sb.Append("shop_gem_03").ToString();
			this._sb.Length = 0;
			break;
		case "Cash4":
			this.cashSprite.spriteName = this._sb.Append("shop_gem_04").ToString();
			this._sb.Length = 0;
			break;
		case "Cash5":
			this.cashSprite.spriteName = this._sb.Append("shop_gem_05").ToString();
			this._sb.Length = 0;
			break;
		case "Cash6":
			this.cashSprite.spriteName = this._sb.Append("shop_gem_06").ToString();
			this._sb.Length = 0;
			break;
		}
		this.purchaseLabel.text = MyIAPManager.instance.GetLocalizedPriceString(info.GoogleStoreId);
	}
	public void BuyCash()
	{
		// The connectivity check comes before ShowLoading, so the overlay is never shown while
		// offline.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			SoundManager.instance.PlayUISFX(UISoundType.sfx_cancel_btn);
			PopupManager.ShowPopupInternetUnconnection();
			return;
		}
		string purchaseId = this._cashShopInfo.GoogleStoreId;
		PopupManager.instance.ShowLoading();
		MyIAPManager.instance.PurchaseProduct(purchaseId, delegate(bool success)
		{
			Dispatcher.instance.ToMainThread(delegate
			{
				PopupManager.instance.HideLoading();
				// On success only the backup date label is refreshed here; every failure shows the
				// user-cancel message.
				if (success)
				{
					MenuManager.instance.SettingManagerObj.GetComponent<SettingManager>().UpdateBackupDateLabel();
				}
				else
				{
					string msg = Language.Get("MS_SHOP_IAP_UserCancel", "UIShop");
					PopupManager.ShowPopupMsgBox(MsgBoxTitleType.Notice, msg, null, true, PopupMsgBoxType.oneButton, false, delegate(bool bRc2)
					{
					}, null, null);
				}
			});
		});
	}
}
