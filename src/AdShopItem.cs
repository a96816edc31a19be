/*
 * Shop tile that gives free currency for a rewarded video on a fixed 120-second cooldown, measured
 * from userInfo.AdShopTime. Init starts a coroutine and stores its handle on DailyShopManager_New
 * so that RemoveDailyShop can stop it. The coroutine waits for GameData, then refreshes the
 * countdown once per second. SetAdShopItem sets the _isAble flag that the click handler checks.
 * Clicking while offline also restarts the cooldown.
 */
using System;
using System.Collections.Generic;
using MEC;
using U3D.Threading;
using UnityEngine;

public class AdShopItem : MonoBehaviour
{
	public UILabel cashLabel;

	public UILabel timeLabel;

	public UISprite buttonBgSprite;

	private bool _isAble;

	private System.Text.StringBuilder _sb = new System.Text.StringBuilder();

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Init()
	{
		// The manager keeps one handle, so each Init call replaces the handle stored by the
		// previous call.
		DailyShopManager_New.instance.AdShopTimeCoroutine = Timing.RunCoroutine(this._Init());
	}

	private IEnumerator<float> _Init()
	{
		while (!GameData.instance || !GameData.instance.isReady)
		{
			yield return Timing.WaitForOneFrame;
		}
		cashLabel.text = CommonTable.instance.AdCashGet.ToString();
		for (;;)
		{
			SetAdShopItem();
			yield return Timing.WaitForSeconds(1f);
		}
	}

	public void SetAdShopItem()
	{
		// Unlike the other ad button, the cooldown length here is a hard-coded 120 s and the
		// timestamp lives in userInfo, not in PPManager.
		TimeSpan timeSpan = Singleton<MyDeviceTime>.Instance.DateTimeNow().Subtract(DateTime.Parse(GameData.instance.userInfo.AdShopTime));
		int elapsedSec = (int)timeSpan.TotalSeconds;
		if (elapsedSec >= 120)
		{
			this.timeLabel.text = Language.Get("SHOP_PACKAGE_LBL_Free", "UIShop");
			this._isAble = true;
			this.buttonBgSprite.spriteName = "btn_05_n";
		}
		else
		{
			// Example: elapsed 45 gives remain 75, which shows as "01 : 15", with spaces around
			// the colon.
			int remainSec = 120 - elapsedSec;
			int minutes = remainSec / 60;
			int seconds = remainSec % 60;
			this.timeLabel.text = this._sb.AppendFormat("{0} : {1}", minutes.ToString("D2"), seconds.ToString("D2")).ToString();
			this._sb.Length = 0;
			this._isAble = false;
			this.buttonBgSprite.spriteName = "btn_04_d";
		}
	}


	public void OnAdGetButtonClick()
	{
		if (!this._isAble)
		{
			return;
		}
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			SoundManager.instance.PlayUISFX(UISoundType.sfx_cancel_btn);
			PopupManager.ShowPopupInternetUnconnection();
			// The offline path stamps the time too, so the button locks for 120 s even though no
			// ad was shown.
			GameData.instance.userInfo.AdShopTime = Singleton<MyDeviceTime>.Instance.DateTimeNow().ToString();
			return;
		}
		Singleton<MyAdsManager>.Instance.ShowRewardedVideo(delegate(AdWatchResult result)
		{
			Dispatcher.instance.ToMainThread(delegate
			{
				// Success, Fail and Skip all stamp AdShopTime and start a new cooldown. Only
				// Success grants currency.
				if (result == AdWatchResult.Success)
				{
					SoundManager.instance.PlayUISFX(UISoundType.sfx_reward_get);
					GameData.instance.userInfo.FreeCash += CommonTable.instance.AdCashGet;
					MoneyManager.instance.UpdateMoney();
					SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.CashGet, CommonTable.instance.AdCashGet.ToString(), null, true);
					this._isAble = false;
					GameData.instance.userInfo.AdShopTime = Singleton<MyDeviceTime>.Instance.DateTimeNow().ToString();
				}
				else if (result == AdWatchResult.Fail)
				{
					SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.AdSkipApplied_3, null, null, true);
					this._isAble = false;
					GameData.instance.userInfo.AdShopTime = Singleton<MyDeviceTime>.Instance.DateTimeNow().ToString();
				}
				else if (result == AdWatchResult.Skip)
				{
					SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.AdSkipApplied_1, null, null, true);
					this._isAble = false;
					GameData.instance.userInfo.AdShopTime = Singleton<MyDeviceTime>.Instance.DateTimeNow().ToString();
				}
			});
		});
	}
}
