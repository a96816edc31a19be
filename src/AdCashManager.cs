/*
 * Runs a reward-video button that grants free premium currency once a cooldown has passed. Start
 * begins a MEC coroutine that waits for GameData. It then recomputes the cooldown from a stored
 * timestamp every 0.3 s and switches the button art between dimmed and normal, depending on
 * whether a rewarded video is loaded. A separate InvokeRepeating timer asks the ad manager to load
 * a video every 5 s while the menu is open and the game is not paused. A click counts only when
 * SetAdCash has set the ready flag and a video is loaded; the ad callback then grants currency on
 * the main thread and restamps the cooldown time.
 */
using System;
using System.Collections.Generic;
using MEC;
using U3D.Threading;
using UnityEngine;

public class AdCashManager : MonoBehaviour
{
	/// <summary>
	/// Set by the first instance's Awake; later instances leave it as it is and are not destroyed.
	/// </summary>
	public static AdCashManager instance;

	public GameObject cashObj;

	public UILabel coolTimeLabel;

	public UISprite actSprite;

	public UISprite coolTimeBgSprite;

	public UILabel cashValueLabel;

	public UISprite cashSprite;

	/// <summary>
	/// SetAdCash sets it to true only when the cooldown has elapsed, and a finished ad clears it;
	/// OnGetAdCash ignores clicks while it is false.
	/// </summary>
	private bool _isAble;

	public UILabel rewardDescLabel;

	public UIButton adCashButton;

	public UISprite adImgSprite;

	/// <summary>
	/// Shared scratch buffer; each use resets Length to 0 after ToString so the next format starts
	/// from empty.
	/// </summary>
	private System.Text.StringBuilder _sb = new System.Text.StringBuilder();

	private void Awake()
	{
		if (AdCashManager.instance == null)
		{
			AdCashManager.instance = this;
		}
	}

	private void Start()
	{
		this.Init();
		// Unity invokes this by string name, so the name must match DelayedRewardAdCheck exactly;
		// the first check runs after 5 s and then every 5 s.
		base.InvokeRepeating("DelayedRewardAdCheck", 5f, 5f);
	}

	public void Init()
	{
		// Each call starts another loop, so calling Init twice leaves two loops updating the same
		// widgets under the same tag.
		Timing.RunCoroutine(this._Init(), "AdCashCoroutine");
	}

	private void DelayedRewardAdCheck()
	{
		if (!Singleton<MyAdsManager>.Instance.IsRewardVideoAdLoaded())
		{
			// A load is requested only when none is loaded, the menu is open and time is not
			// paused.
			if (MenuManager.instance && MenuManager.instance.IsMenu && Time.timeScale != 0f)
			{
				Singleton<MyAdsManager>.Instance.RequestRewardVideo();
			}
		}
	}

	private IEnumerator<float> _DelayedRewardAdCheck()
	{
		while (true)
		{
			yield return Timing.WaitForSeconds(5f);
			if (!Singleton<MyAdsManager>.Instance.IsRewardVideoAdLoaded())
			{
				if (MenuManager.instance && MenuManager.instance.IsMenu)
				{
					Singleton<MyAdsManager>.Instance.RequestRewardVideo();
				}
			}
		}
	}

	/// <summary>
	/// Waits for GameData to be ready before reading CommonTable. After that, every 0.3 s it brings
	/// the cooldown up to date (SetAdCash) and shows the dimmed "_d" sprites or the normal "_n"
	/// sprites, depending on whether a video is loaded.
	/// The "AdCashCoroutine" tag lets this loop be killed by name.
	/// </summary>
	private IEnumerator<float> _Init()
	{
		while (!GameData.instance || !GameData.instance.isReady)
		{
			yield return Timing.WaitForOneFrame;
		}
		// The reward amount label is written once, after readiness, because CommonTable is read
		// only then.
		this.cashValueLabel.text = CommonTable.instance.AdCashGet.ToString();
		for (;;)
		{
			this.SetAdCash();
			if (!Singleton<MyAdsManager>.Instance.IsRewardVideoAdLoaded())
			{
				this.adCashButton.normalSprite = "btn_01_d_p";
				this.adImgSprite.spriteName = "ico_ad_d";
				this.cashSprite.spriteName = "ico_gem_d";
				CommonData.ChangeLabel(this.cashValueLabel, LabelSize.Small, LabelType.Disable, true);
			}
			else
			{
				this.adCashButton.normalSprite = "btn_01_n_p";
				this.adImgSprite.spriteName = "ico_ad_n";
				this.cashSprite.spriteName = "ico_gem_n";
				CommonData.ChangeLabel(this.cashValueLabel, LabelSize.Small, LabelType.Point, true);
			}
			yield return Timing.WaitForSeconds(0.3f);
		}
	}


	public void SetAdCash()
	{
		// The stored claim time is written by DateTime.ToString and read back with DateTime.Parse,
		// which throws if the string cannot be parsed.
		TimeSpan timeSpan = Singleton<MyDeviceTime>.Instance.DateTimeNow() - DateTime.Parse(PPManager.GetUserAddCashTime());
		// The cast truncates toward zero; if the device clock is behind the stored time, the
		// result is negative and the remaining time exceeds AdCashGetTime.
		int elapsedSec = (int)timeSpan.TotalSeconds;
		if (elapsedSec >= CommonTable.instance.AdCashGetTime)
		{
			this.cashObj.SetActive(true);
			this.coolTimeLabel.enabled = false;
			this.coolTimeBgSprite.enabled = false;
			this.actSprite.enabled = true;
			this._isAble = true;
		}
		else
		{
			this.cashObj.SetActive(false);
			this.coolTimeLabel.enabled = true;
			// Example: AdCashGetTime 600 and elapsed 135 give remain 465, which is 7 min 45 s and
			// shows as "07:45"; D2 only pads, so 100 minutes or more shows three digits.
			int remainSec = CommonTable.instance.AdCashGetTime - elapsedSec;
			int minutes = remainSec / 60;
			int seconds = remainSec % 60;
			this.coolTimeLabel.text = this._sb.AppendFormat("{0}:{1}", minutes.ToString("D2"), seconds.ToString("D2")).ToString();
			this._sb.Length = 0;
			this.coolTimeBgSprite.enabled = true;
			this.actSprite.enabled = false;
			this._isAble = false;
		}
	}

	public void OnGetAdCash()
	{
		// Both gates are needed: the cooldown flag from SetAdCash and a video that is ready to
		// show.
		if (!this._isAble || !Singleton<MyAdsManager>.Instance.IsRewardVideoAdLoaded())
		{
			return;
		}
		Singleton<MyAdsManager>.Instance.ShowRewardedVideo(delegate(AdWatchResult result)
		{
			// The ad callback may arrive off the main thread, so all UI and data changes are
			// passed to Dispatcher.
			Dispatcher.instance.ToMainThread(delegate
			{
				if (result == AdWatchResult.Success)
				{
					SoundManager.instance.PlayUISFX(UISoundType.sfx_reward_get);
					GameData.instance.userInfo.FreeCash += CommonTable.instance.AdCashGet;
					MoneyManager.instance.UpdateMoney();
					SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.CashGet, CommonTable.instance.AdCashGet.ToString(), null, true);
					this._isAble = false;
					PPManager.SetUserAddCashTime(Singleton<MyDeviceTime>.Instance.DateTimeNow().ToString());
					CommonData.SaveUserInfoInLocal();
				}
				else if (result == AdWatchResult.Fail)
				{
					// Fail also grants the reward and restarts the cooldown, but shows no notice
					// and does not call SaveUserInfoInLocal.
					SoundManager.instance.PlayUISFX(UISoundType.sfx_reward_get);
					GameData.instance.userInfo.FreeCash += CommonTable.instance.AdCashGet;
					MoneyManager.instance.UpdateMoney();
					this._isAble = false;
					PPManager.SetUserAddCashTime(Singleton<MyDeviceTime>.Instance.DateTimeNow().ToString());
				}
				else if (result == AdWatchResult.Skip)
				{
				}
				// If no next video is loaded, the art is dimmed at once rather than on the next
				// 0.3 s tick, and any pending ActiveButtonImg invoke is cancelled so it cannot
				// brighten the art again.
				if (!Singleton<MyAdsManager>.Instance.IsRewardVideoAdLoaded())
				{
					this.adCashButton.normalSprite = "btn_01_d_p";
					this.adImgSprite.spriteName = "ico_ad_d";
					this.cashSprite.spriteName = "ico_gem_d";
					CommonData.ChangeLabel(this.cashValueLabel, LabelSize.Small, LabelType.Disable, true);
					if (base.IsInvoking("ActiveButtonImg"))
					{
						base.CancelInvoke("ActiveButtonImg");
					}
				}
			});
		});
	}

	/// <summary>
	/// Restores the same normal sprites and label style that the loaded branch of _Init applies.
	/// </summary>
	public void ActiveButtonImg()
	{
		this.adCashButton.normalSprite = "btn_01_n_p";
		this.adImgSprite.spriteName = "ico_ad_n";
		this.cashSprite.spriteName = "ico_gem_n";
		CommonData.ChangeLabel(this.cashValueLabel, LabelSize.Small, LabelType.Point, true);
	}
}
