using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The attendance window: one DailyRewardItem a day of the current reward set of DailyRewardTable.
/// Each new calendar day of MyDeviceTime opens the next day of the set for claiming; a claimed day
/// is recorded in GetDailyRewardItemList and pays once.
/// </summary>
public class DailyRewardManager : MonoBehaviour
{
    public static DailyRewardManager instance;

    private Action<bool> _callbackFunc;

    public UIGrid dailyRewardGrid;

    private string _dailyRewardItemName = "DailyRewardItem";

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void InitDailyReward(Action<bool> callback)
    {
        _callbackFunc = callback;

        CheckAttendance();
        ShowDailyReward();
    }

    /// <summary>
    /// Once a calendar day, opens the first day of the set that is not open yet. When every day of
    /// the set has been claimed, the next set starts (back to set 1 after the last), with both
    /// lists emptied.
    /// </summary>
    public void CheckAttendance()
    {
        DateTime now = Singleton<MyDeviceTime>.Instance.DateTimeNow();
        DateTime lastDay = DateTime.Parse(PPManager.GetUserDayTimeByDailyReward());
        if (now.Day == lastDay.Day && now.Month == lastDay.Month && now.Year == lastDay.Year)
        {
            return;
        }

        GD_UserInfo userInfo = GameData.instance.userInfo;
        List<DailyRewardInfo> rewardList = DailyRewardTable.instance.GetDailyRewardListFromRewardSet(userInfo.CurrentDailyRewardSet);

        if (rewardList.Count > 0 && rewardList.TrueForAll(x => userInfo.GetDailyRewardItemList.Exists(y => y == x.DailyRewardId)))
        {
            userInfo.CurrentDailyRewardSet++;
            rewardList = DailyRewardTable.instance.GetDailyRewardListFromRewardSet(userInfo.CurrentDailyRewardSet);
            if (rewardList.Count <= 0)
            {
                userInfo.CurrentDailyRewardSet = 1;
                rewardList = DailyRewardTable.instance.GetDailyRewardListFromRewardSet(userInfo.CurrentDailyRewardSet);
            }
            userInfo.GetDailyRewardItemList.Clear();
            userInfo.AvailableDailyRewardItemList.Clear();
        }

        rewardList.Sort((a, b) => ((int)a.Day).CompareTo((int)b.Day));
        for (int i = 0; i < rewardList.Count; i++)
        {
            if (!userInfo.AvailableDailyRewardItemList.Exists(x => x == rewardList[i].DailyRewardId))
            {
                userInfo.AvailableDailyRewardItemList.Add(rewardList[i].DailyRewardId);
                break;
            }
        }

        PPManager.SetUserDayTimeByDailyReward(now.ToString());
        CommonData.SaveUserInfoInLocal();
    }

    public void ShowDailyReward()
    {
        List<DailyRewardInfo> rewardList = DailyRewardTable.instance.GetDailyRewardListFromRewardSet(GameData.instance.userInfo.CurrentDailyRewardSet);

        // Today is the latest day opened, claimed or not.
        int today = 0;
        for (int i = 0; i < rewardList.Count; i++)
        {
            if (GameData.instance.userInfo.AvailableDailyRewardItemList.Exists(x => x == rewardList[i].DailyRewardId) && rewardList[i].Day > today)
            {
                today = rewardList[i].Day;
            }
        }

        for (int i = 0; i < rewardList.Count; i++)
        {
            Transform itemTrans = PoolManager.Pools["UI"].Spawn(_dailyRewardItemName, dailyRewardGrid.transform);
            itemTrans.localScale = Vector3.one;
            itemTrans.localPosition = new Vector3(0f, 0f, -50f);

            DailyRewardItem item = itemTrans.gameObject.GetComponent<DailyRewardItem>();
            item.SetDailyRewardItem(rewardList[i]);
            item.todaySprite.enabled = (rewardList[i].Day == today);

            // Toggled so a reused pool item runs its enable logic with the new data.
            itemTrans.gameObject.SetActive(false);
            itemTrans.gameObject.SetActive(true);
        }

        dailyRewardGrid.repositionNow = true;
    }

    public void DestroyDailyReward()
    {
        // Each despawn moves child 0 out of the grid, so the count is taken once.
        int childCount = dailyRewardGrid.GetChildList().Count;
        for (int i = 0; i < childCount; i++)
        {
            PoolManager.Pools["UI"].Despawn(dailyRewardGrid.transform.GetChild(0), Pool_UI.instance.gameObject.transform);
        }
    }

    /// <summary>
    /// Pays a day's rewards once: only an opened day not yet claimed pays, and the claim is
    /// recorded and saved before the window refreshes. The notices are the item's to show.
    /// </summary>
    public void GetDailyRewardItem(DailyRewardInfo info)
    {
        GD_UserInfo userInfo = GameData.instance.userInfo;
        if (userInfo.GetDailyRewardItemList.Exists(x => x == info.DailyRewardId))
        {
            return;
        }
        if (!userInfo.AvailableDailyRewardItemList.Exists(x => x == info.DailyRewardId))
        {
            return;
        }

        userInfo.GetDailyRewardItemList.Add(info.DailyRewardId);

        for (int i = 0; i < info.RewardList.Count; i++)
        {
            RewardListItemExpansion reward = info.RewardList[i];
            switch (reward.RewardType)
            {
                case RewardType.Gold:
                    userInfo.Gold += int.Parse((string)reward.RewardValue);
                    break;
                case RewardType.Cash:
                    userInfo.FreeCash += int.Parse((string)reward.RewardValue);
                    break;
                case RewardType.NormalCharChest:
                    userInfo.HaveChestCnt.NormalCharChestCnt += int.Parse((string)reward.RewardValue);
                    break;
                case RewardType.RareCharChest:
                    userInfo.HaveChestCnt.RareCharChestCnt += int.Parse((string)reward.RewardValue);
                    break;
                case RewardType.EpicCharChest:
                    userInfo.HaveChestCnt.EpicCharChestCnt += int.Parse((string)reward.RewardValue);
                    break;
                case RewardType.LegendCharChest:
                    userInfo.HaveChestCnt.LegendCharChestCnt += int.Parse((string)reward.RewardValue);
                    break;
                case RewardType.CharId:
                    GetRewardChar((string)reward.RewardValue, reward.RewardCount);
                    break;
            }
        }

        SoundManager.instance.PlayUISFX(UISoundType.sfx_reward_get);

        MoneyManager.instance.UpdateMoney();
        CommonData.CheckDailyReward();
        CommonData.CheckFreeProducts();
        CommonData.SaveUserInfoInLocal();
    }

    /// <summary>
    /// As a daily shop hero: an owned hero gains count copies, a new one joins with count - 1 and
    /// is introduced.
    /// </summary>
    void GetRewardChar(string charId, int count)
    {
        CharInfo charInfo = CharTable.instance.GetCharInfo(charId);
        GD_Char gd_char = CharSettingManager.instance.DefaultSetGDChar(charInfo, count, false);

        if (GameData.instance.IsExistGDCharFromCharId(gd_char.objectId))
        {
            GD_Char haveChar = GameData.instance.GetGDCharFromObjectId(gd_char.objectId);
            haveChar.Count = haveChar.Count + count;
            GameData.instance.SetGDChar(haveChar);
        }
        else
        {
            gd_char.Count--;
            GameData.instance.charList.Add(gd_char);
            GD_Char newChar = CharSettingManager.instance.DefaultSetGDChar(charInfo, 0, false);
            PopupManager.instance.ShowPopupNewChar(newChar, bRc =>
            {
            });
        }

        CommonData.CheckClearAchieve(AchieveType.CharAccu, count);
    }

    public void OnCloseButtonClick()
    {
        DestroyMe();
    }

    void DestroyMe()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        DestroyDailyReward();

        CommonData.CheckDailyReward();
        CommonData.SaveUserInfoInLocal();

        if (_callbackFunc != null)
            _callbackFunc(true);

        gameObject.SetActive(false);
    }
}
