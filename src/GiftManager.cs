/*
 * Drives a gift button with a cooldown. Once GameData is ready, a MEC coroutine calls SetGift
 * every second. SetGift compares device time with the saved GiftTime and CommonTable.GiftCoolTime,
 * switches the button between its ready and cooldown states, and shows a mm:ss countdown. GetGift
 * refuses while on cooldown; otherwise it shows an interstitial ad when online and grants the
 * reward in the ad callback, or grants it directly when offline. GetGiftReward draws a random
 * gift, credits it, and stamps GiftTime to restart the cooldown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MEC;

public class GiftManager : MonoBehaviour 
{
	/// <summary>
	/// A second instance destroys its own GameObject in Awake.
	/// </summary>
	public static GiftManager instance = null;
	public UILabel getLabel;
	public UILabel coolLabel;
	public UISprite actSprite;
	public UISprite coolBgSprite;

	/// <summary>
	/// Set by SetGift, cleared by GetGiftReward, and checked by GetGift.
	/// </summary>
	private bool _isAble = false;
	private System.Text.StringBuilder _sb = new System.Text.StringBuilder();
	private void Awake()
	{
		if(instance == null)
			instance = this;
		else
			Destroy(this.gameObject);
	}

	// Use this for initialization
	void Start () 
	{
		InitGift();
	}

	public void InitGift()
	{
		// Each call starts another loop that never ends.
		Timing.RunCoroutine(_InitGift());
	}

	private IEnumerator<float> _InitGift()
	{
		// Waits for GameData to exist and be ready, because SetGift reads userInfo.GiftTime.
		while(!GameData.instance || !GameData.instance.isReady)
		{
			yield return Timing.WaitForOneFrame;
		}

		while(true)
		{
			SetGift();
			yield return Timing.WaitForSeconds(1.0f);
		}
	}

	public void SetGift()
	{
		// GiftTime is saved with DateTime.ToString and read back with DateTime.Parse; the elapsed
		// time is truncated to whole seconds.
		int diffSec = (int)Singleton<MyDeviceTime>.Instance.DateTimeNow().Subtract(System.DateTime.Parse(GameData.instance.userInfo.GiftTime)).TotalSeconds;

		// 가챠 선물 지급 가능 상태
		if(diffSec >= CommonTable.instance.GiftCoolTime) 
		{
			getLabel.enabled = true;
			coolLabel.enabled = false;
			coolBgSprite.enabled = false;
			actSprite.enabled = true;
			_isAble = true;
		}
		else
		{
			getLabel.enabled = false;
			coolLabel.enabled = true;

			// For example, with GiftCoolTime 600 and diffSec 125, remainSec is 475, which shows as
			// "07:55".
			int remainSec = CommonTable.instance.GiftCoolTime - diffSec;
			int m = remainSec/60;
			int s = remainSec%60;
			coolLabel.text = _sb.AppendFormat("{0}:{1}", m.ToString("D2"), s.ToString("D2")).ToString();
			_sb.Length = 0;
			coolBgSprite.enabled = true;
			actSprite.enabled = false;
			_isAble = false;
		}
	}

	public void GetGift()
	{
		if(!_isAble)
		{
			SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.GiftTimeOver);
			return;
		}

        if(Application.internetReachability != NetworkReachability.NotReachable)
        {
    		// The reward is granted whatever the ad result is; the callback is moved to the main
    		// thread and then passed through MyUtils.WaitOneFrame with 0.5f before granting.
    		Singleton<MyAdsManager>.Instance.ShowInterstitialAds( (AdWatchResult result) =>
            {
                U3D.Threading.Dispatcher.instance.ToMainThread( () =>
                {
                    MyUtils.WaitOneFrame( () =>
                    {
						GetGiftReward();
                    }, 0.5f);
                });
            }
        );
        }
        else
        {
            GetGiftReward();
        }
	}

	public void GetGiftReward()
	{
		// RewardValue is cast to int; a reward type outside these six cases adds nothing but still
		// restarts the cooldown.
		GiftInfo giftInfo = GiftTable.instance.GetRandomGift();
		switch(giftInfo.RewardType)
		{
			case RewardType.Gold:
				SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.GoldGet, giftInfo.RewardValue.ToString());
        		GameData.instance.userInfo.Gold += (int)giftInfo.RewardValue;
				break;
			case RewardType.Cash:
				SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.CashGet, giftInfo.RewardValue.ToString());
        		GameData.instance.userInfo.FreeCash += (int)giftInfo.RewardValue;
				break;
			case RewardType.NormalCharChest:
				SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.NormalCharChest, giftInfo.RewardValue.ToString());
				GameData.instance.userInfo.HaveChestCnt.NormalCharChestCnt += (int)giftInfo.RewardValue;
				break;
			case RewardType.RareCharChest:
				SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.RareCharChest, giftInfo.RewardValue.ToString());
				GameData.instance.userInfo.HaveChestCnt.RareCharChestCnt  += (int)giftInfo.RewardValue;
				break;
			case RewardType.EpicCharChest:
				SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.EpicCharChest, giftInfo.RewardValue.ToString());
				GameData.instance.userInfo.HaveChestCnt.EpicCharChestCnt  += (int)giftInfo.RewardValue;
				break;
			case RewardType.LegendCharChest:
				SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.LegendCharChest, giftInfo.RewardValue.ToString());
				GameData.instance.userInfo.HaveChestCnt.LegendCharChestCnt  += (int)giftInfo.RewardValue;
				break;
		}

		// Refreshes the money display and the free-product checks after the balances change.
		MoneyManager.instance.UpdateMoney();
		CommonData.CheckFreeProducts();

		_isAble = false;
    	// Stamping the current device time restarts the cooldown, and saving locally keeps it for
    	// later sessions.
    	GameData.instance.userInfo.GiftTime = Singleton<MyDeviceTime>.Instance.DateTimeNow().ToString();
		CommonData.SaveUserInfoInLocal();
	}
}
