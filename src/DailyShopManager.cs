/*
 * Fills the daily shop grid for the current day and advances that day when the device date
 * changes. InitDailyShop runs CalcDay before ShowDailyShopItem, so items come from the updated
 * userInfo.CurrentDay. Items are spawned from the "UI" pool, and RemoveDailyShop returns them;
 * GoMenu calls it before showing the menu.
 */
using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public class DailyShopManager : MonoBehaviour
{
    public static DailyShopManager instance;

    public UIGrid dailyShopGrid;

    private string dailyShopItemName = "DailyShopItem";

    void Awake()
    {
        // The first instance becomes the singleton, and any later copy destroys its own
        // GameObject.
        if (instance == null)
            instance = this;
        else
            Destroy(gameObject);
    }

    public void InitDailyShop()
    {
        CalcDay();
        ShowDailyShopItem();
    }

    public void ShowDailyShopItem()
    {
        List<DailyShopInfo> dailyShopInfoList = DailyShopTable.instance.GetDailyShopInfoByDay(GameData.instance.userInfo.CurrentDay);
        for (int i = 0; i < dailyShopInfoList.Count; i++)
        {
            Transform itemTransform = PoolManager.Pools["UI"].Spawn(dailyShopItemName, dailyShopGrid.transform);
            itemTransform.localScale = Vector3.one;
            itemTransform.localPosition = new Vector3(0, 0, -30);
            itemTransform.gameObject.GetComponent<DailyShopItem>().SetDailyShopItem(dailyShopInfoList[i]);
            // Deactivating and then reactivating the pooled item runs its components' OnDisable
            // and OnEnable again after it has been filled.
            itemTransform.gameObject.SetActive(false);
            itemTransform.gameObject.SetActive(true);
        }
        // Lays out the newly spawned children in grid order.
        dailyShopGrid.Reposition();
    }

    public void RemoveDailyShop()
    {
        // The count is taken up front. Each despawn moves a child under Pool_UI's transform, so
        // index 0 always holds the next remaining child.
        int childCount = dailyShopGrid.GetChildList().Count;
        for (int i = 0; i < childCount; i++)
        {
            PoolManager.Pools["UI"].Despawn(dailyShopGrid.transform.GetChild(0), Pool_UI.instance.gameObject.transform);
        }
    }

    public void GoMenu()
    {
        RemoveDailyShop();

        MenuManager.instance.ShowMenuManager(gameObject);
    }

    public void CalcDay()
    {
        DateTime todayDate = Singleton<MyDeviceTime>.Instance.DateTimeNow();
        DateTime saveDate = DateTime.Parse(PPManager.GetUserDayTimeByShop());

        // Only the calendar date matters, not elapsed time: saved 23:59 and now 00:01 the next day
        // counts as a new day. A gap of several days still advances only once.
        if (todayDate.Day == saveDate.Day && todayDate.Month == saveDate.Month && todayDate.Year == saveDate.Year)
        {
            return;
        }
        // 하루가 지났음
        else
        {
            GameData.instance.userInfo.CurrentDay++;
            // Day numbers wrap around: the last day plus one becomes 1.
            if (GameData.instance.userInfo.CurrentDay > DailyShopTable.instance.GetLastDay())
            {
                GameData.instance.userInfo.CurrentDay = 1;
            }

            // Saved with ToString and read back with DateTime.Parse, both in the current culture's
            // format.
            PPManager.SetUserDayTimeByShop(Singleton<MyDeviceTime>.Instance.DateTimeNow().ToString());

            // Emptying the list resets the limits of all daily offers.
            GameData.instance.userInfo.BuyDailyShopItemList.Clear();
        }
    }
}
