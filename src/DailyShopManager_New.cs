/*
 * Builds and clears the daily shop list. ShowDailyShop resets the scroll panel's position and clip
 * offset to stored start values, spawns a pooled DailyShopItem from the "UI" pool for each entry
 * of the current day, and asks the grid to reposition; the reposition callback turns scroll
 * restriction back on. DestroyDailyShop reverses this: it removes any spring animation, turns
 * restriction off and despawns every grid child. CalcDay advances CurrentDay once per calendar
 * day, wrapping to 1 and clearing the purchase record after the last day.
 */
using System;
using System.Collections.Generic;
using MEC;
using PathologicalGames;
using UnityEngine;

public class DailyShopManager_New : MonoBehaviour
{
	/// <summary>
	/// Singleton; any duplicate destroys its own GameObject in Awake.
	/// </summary>
	public static DailyShopManager_New instance;

	public UIGrid dailyShopGrid;

	public UIPanel scrollViewPanel;

	public UIScrollView scrollView;

	private float _starScrollViewPos;

	private float _startScrollViewOffsetPos;

	private string _dailyShopItemName = "DailyShopItem";

	private string _adShopItemName = "AdShopItem";

	private System.Text.StringBuilder _sb = new System.Text.StringBuilder();

	private CoroutineHandle _adShopTimeCoroutine = default(CoroutineHandle);

	public CoroutineHandle AdShopTimeCoroutine
	{
		get
		{
			return this._adShopTimeCoroutine;
		}
		set
		{
			this._adShopTimeCoroutine = value;
		}
	}

	private void Awake()
	{
		if (DailyShopManager_New.instance == null)
		{
			DailyShopManager_New.instance = this;
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}


	public void InitDailyShop()
	{
		this.ShowDailyShop();
	}

	public void ShowDailyShop()
	{
		Vector3 localPosition = this.scrollViewPanel.transform.localPosition;
		localPosition.x = this._starScrollViewPos;
		this.scrollViewPanel.transform.localPosition = localPosition;
		Vector2 clipOffset = this.scrollViewPanel.clipOffset;
		clipOffset.x = this._startScrollViewOffsetPos;
		this.scrollViewPanel.clipOffset = clipOffset;
		List<DailyShopInfo> dailyShopInfoByDay = DailyShopTable.instance.GetDailyShopInfoByDay(GameData.instance.userInfo.CurrentDay);
		for (int i = 0; i < dailyShopInfoByDay.Count; i++)
		{
			// Each row is spawned under the grid; scale and position are reset because reparenting
			// a pooled object can leave other values on it.
			Transform itemTransform = PoolManager.Pools["UI"].Spawn(this._dailyShopItemName, this.dailyShopGrid.transform);
			itemTransform.localScale = Vector3.one;
			itemTransform.localPosition = new Vector3(0f, 0f, -50f);
			itemTransform.gameObject.GetComponent<DailyShopItem>().SetDailyShopItem(dailyShopInfoByDay[i]);
			itemTransform.gameObject.SetActive(false);
			// Turning the object off and on again triggers the item's OnDisable and OnEnable after
			// its data has been set.
			itemTransform.gameObject.SetActive(true);
		}
		// Assigning the delegate replaces any earlier one, so repeated calls do not stack
		// callbacks.
		this.dailyShopGrid.onReposition = new UIGrid.OnReposition(this.OnGridReposition);
		this.dailyShopGrid.repositionNow = true;
	}

	public void OnGridReposition()
	{
		this.scrollView.restrictWithinPanel = true;
	}

	public void DestroyDailyShop()
	{
		// A running SpringPanel would keep moving the panel after the items are gone, so it is
		// removed first.
		if (this.scrollViewPanel.gameObject.GetComponent<SpringPanel>() != null)
		{
			UnityEngine.Object.Destroy(this.scrollViewPanel.gameObject.GetComponent<SpringPanel>());
		}
		// Restriction stays off until the next reposition turns it on again.
		this.scrollView.restrictWithinPanel = false;
		List<Transform> childList = this.dailyShopGrid.GetChildList();
		for (int i = 0; i < childList.Count; i++)
		{
			PoolManager.Pools["UI"].Despawn(childList[i], Pool_UI.instance.gameObject.transform);
		}
	}

	public void RemoveDailyShop()
	{
		// Stops the AdShopItem countdown loop before its rows are despawned.
		Timing.KillCoroutines(this.AdShopTimeCoroutine);
		this.DestroyDailyShop();
	}

	public void CalcDay()
	{
		DateTime todayDate = Singleton<MyDeviceTime>.Instance.DateTimeNow();
		DateTime saveDate = DateTime.Parse(PPManager.GetUserDayTimeByShop());
		// Only the calendar date is compared, so moving from the 3rd to the 7th still advances
		// CurrentDay by one.
		if (todayDate.Day == saveDate.Day && todayDate.Month == saveDate.Month && todayDate.Year == saveDate.Year) return;
		GameData.instance.userInfo.CurrentDay++;
		// Example: LastDay 7 and CurrentDay 7 becomes 8, which resets to 1 and clears the purchase
		// list.
		if (GameData.instance.userInfo.CurrentDay > DailyShopTable.instance.GetLastDay())
		{
			GameData.instance.userInfo.CurrentDay = 1;
			GameData.instance.userInfo.BuyDailyShopItemList.Clear();
		}
		// The day stamp is saved only when the day actually changed.
		PPManager.SetUserDayTimeByShop(Singleton<MyDeviceTime>.Instance.DateTimeNow().ToString());
	}
}
