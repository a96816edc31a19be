using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The missions window: a daily tab (DailyMissionManager with DailyMissionItem_P rows) and an
/// achievement tab (one AchieveItem_P row a group of AchieveTable, at its first step not yet
/// claimed). Its red dots mark a reward ready to claim.
/// </summary>
public class MissionManager_P : MonoBehaviour
{
    public static MissionManager_P instance;

    private Action<bool> _callbackFunc;

    // Daily tab
    public DailyMissionManager dailyMissionManager;
    public TabBtn dailyMissionTabBtn;
    public GameObject dailyMissionTickerObj;

    // Achievement tab
    public GameObject achieveObj;
    public UIGrid achieveGrid;
    public UIPanel achieveScrollViewPanel;
    public UIScrollView achieveScrollView;
    public TabBtn achieveTabBtn;
    public GameObject achieveTickerObj;

    private string _achieveItemName = "AchieveItem_P";

    private float _achieveScrollViewStartPosY;
    private float _achieveScrollViewStartOffsetY;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void InitMission(Action<bool> callback)
    {
        _callbackFunc = callback;

        // Both tabs are closed first, so the activeSelf checks in ShowDailyMission and ShowAchieve
        // cannot skip the tab asked for.
        dailyMissionManager.gameObject.SetActive(false);
        achieveObj.SetActive(false);

        ShowDailyMission(false);

        CheckDailyMission();
        CheckAchieve();
    }

    //---------------------------------------------------------------------------------------------
    //Tab Menu Button Actions

    public void OnDailyMissionButtonClick()
    {
        ShowDailyMission();
    }

    public void ShowDailyMission(bool isButtonSound = true)
    {
        if (dailyMissionManager.gameObject.activeSelf)
            return;

        if (isButtonSound)
            SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        DestroyAchieve();
        achieveObj.SetActive(false);

        dailyMissionManager.gameObject.SetActive(true);
        dailyMissionManager.InitDailyMission();
        dailyMissionTabBtn.SelectTab();
    }

    public void OnAchieveButtonClick()
    {
        ShowAchieve();
    }

    public void ShowAchieve(bool isButtonSound = true)
    {
        if (achieveObj.activeSelf)
            return;

        if (isButtonSound)
            SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        dailyMissionManager.RemoveDailyMission();
        dailyMissionManager.gameObject.SetActive(false);

        achieveObj.SetActive(true);
        ShowAchieveItems();
        achieveTabBtn.SelectTab();
    }

    void ShowAchieveItems()
    {
        Vector3 pos = achieveScrollViewPanel.transform.localPosition;
        pos.y = _achieveScrollViewStartPosY;
        achieveScrollViewPanel.transform.localPosition = pos;

        Vector2 offset = achieveScrollViewPanel.clipOffset;
        offset.y = _achieveScrollViewStartOffsetY;
        achieveScrollViewPanel.clipOffset = offset;

        for (int i = 0; i < AchieveTable.instance.tableList.Count; i++)
        {
            Transform itemTrans = PoolManager.Pools["UI"].Spawn(_achieveItemName, achieveGrid.transform);
            itemTrans.localScale = Vector3.one;
            itemTrans.localPosition = new Vector3(0f, 0f, -50f);
            itemTrans.gameObject.GetComponent<AchieveItem_P>().SetAchieveItem(GetCurrentAchieveInfo(AchieveTable.instance.tableList[i]));

            // Toggled so a reused pool item runs its enable logic with the new data.
            itemTrans.gameObject.SetActive(false);
            itemTrans.gameObject.SetActive(true);
        }

        achieveGrid.onCustomSort = AchieveCustomSort;
        achieveGrid.onReposition = OnAchieveGridReposition;
        achieveGrid.repositionNow = true;
    }

    public void OnAchieveGridReposition()
    {
        achieveScrollView.restrictWithinPanel = true;
    }

    /// <summary>
    /// Claimable rows first, then rows nearest their goal, claimed rows last; the same order as the
    /// daily missions.
    /// </summary>
    public static int AchieveCustomSort(Transform a, Transform b)
    {
        AchieveItem_P itemA = a.GetComponent<AchieveItem_P>();
        AchieveItem_P itemB = b.GetComponent<AchieveItem_P>();

        if (itemA.SortOrder > itemB.SortOrder)
            return 1;
        if (itemA.SortOrder < itemB.SortOrder)
            return -1;
        if (itemA.CompleteRate < itemB.CompleteRate)
            return 1;
        if (itemA.CompleteRate > itemB.CompleteRate)
            return -1;
        return 0;
    }

    public void DestroyAchieve()
    {
        if (achieveScrollViewPanel.gameObject.GetComponent<SpringPanel>() != null)
        {
            Destroy(achieveScrollViewPanel.gameObject.GetComponent<SpringPanel>());
        }
        achieveScrollView.restrictWithinPanel = false;

        // Each despawn moves child 0 out of the grid, so the count is taken once.
        int childCount = achieveGrid.GetChildList().Count;
        for (int i = 0; i < childCount; i++)
        {
            PoolManager.Pools["UI"].Despawn(achieveGrid.transform.GetChild(0), Pool_UI.instance.gameObject.transform);
        }
    }

    /// <summary>
    /// The group's first step not claimed yet, or its last step once all are claimed (shown done).
    /// </summary>
    static AchieveInfo GetCurrentAchieveInfo(AchieveGroup group)
    {
        for (int i = 0; i < group.AchieveInfoList.Count; i++)
        {
            string achieveId = group.AchieveInfoList[i].AchieveId.ToString();
            if (!GameData.instance.userInfo.GetAchieveList.Exists(x => x == achieveId))
            {
                return group.AchieveInfoList[i];
            }
        }
        return group.AchieveInfoList[group.AchieveInfoList.Count - 1];
    }

    //---------------------------------------------------------------------------------------------
    //Red dots

    /// <summary>
    /// Called after a daily reward is claimed: the tab's red dot follows and the rows re-sort.
    /// </summary>
    public void CheckDailyMission()
    {
        dailyMissionTickerObj.SetActive(IsDailyMissionGetAble());
        dailyMissionManager.dailyMissionGrid.repositionNow = true;
    }

    /// <summary>
    /// Called after an achievement step is claimed: the tab's red dot follows and the rows re-sort.
    /// </summary>
    public void CheckAchieve()
    {
        achieveTickerObj.SetActive(IsAchieveGetAble());
        achieveGrid.repositionNow = true;
    }

    /// <summary>
    /// True when a daily mission has reached its goal and is not claimed (a claimed one holds -1).
    /// Counts left from an earlier day don't count, as the window resets them on opening.
    /// </summary>
    public static bool IsDailyMissionGetAble()
    {
        if (CommonData.CheckMissionDay())
        {
            return false;
        }

        List<DailyMissionInfo_P> missionList = DailyMissionTable_P.instance.deilyMissionList;
        for (int i = 0; i < missionList.Count; i++)
        {
            if (GetDailyMissionValue(missionList[i].MissionType) >= (int)missionList[i].MissionClearValue)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when some group's current step has reached its goal.
    /// </summary>
    public static bool IsAchieveGetAble()
    {
        List<AchieveGroup> groupList = AchieveTable.instance.tableList;
        for (int i = 0; i < groupList.Count; i++)
        {
            AchieveInfo info = GetCurrentAchieveInfo(groupList[i]);
            string achieveId = info.AchieveId.ToString();
            if (GameData.instance.userInfo.GetAchieveList.Exists(x => x == achieveId))
            {
                continue;
            }
            if (GetAchieveValue(info.AchieveType) >= (double)info.AchieveClearValue)
            {
                return true;
            }
        }
        return false;
    }

    static int GetDailyMissionValue(MissionType type)
    {
        CurrentDailyMissionValue value = GameData.instance.userInfo.CurrentDailyMissionValue;
        switch (type)
        {
            case MissionType.AllClear:
                return value.AllClear;
            case MissionType.StageClear:
                return value.StageClear;
            case MissionType.CharLvUp:
                return value.CharLvUp;
            case MissionType.CharEnhance:
                return value.CharEnhance;
            case MissionType.ChestOpen:
                return value.ChestOpen;
            case MissionType.MasteryLvUp:
                return value.MasteryLvUp;
            case MissionType.CampUpgrade:
                return value.CampUpgrade;
            case MissionType.LabBuffUpgrade:
                return value.LabBuffUpgrade;
        }
        return 0;
    }

    // The same counts AchieveItem_P shows.
    static int GetAchieveValue(AchieveType type)
    {
        switch (type)
        {
            case AchieveType.StageClearAccu:
                return GameData.instance.userInfo.ClearStageInfoList.Count;
            case AchieveType.CharAccu:
                return GameData.instance.userInfo.CurrentAchieveValue.CharAccu;
            case AchieveType.CharLvUpAccu:
                return GameData.instance.userInfo.CurrentAchieveValue.CharLvUpAccu;
            case AchieveType.CharEnhanceAccu:
                return GameData.instance.userInfo.CurrentAchieveValue.CharEnhanceAccu;
            case AchieveType.CapsuleAccu:
                return GameData.instance.userInfo.CurrentAchieveValue.CapsuleAccu;
        }
        return 0;
    }

    public void OnCloseButtonClick()
    {
        DestroyMe();
    }

    void DestroyMe()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        dailyMissionManager.RemoveDailyMission();
        DestroyAchieve();

        CommonData.SaveUserInfoInLocal();

        if (_callbackFunc != null)
            _callbackFunc(true);

        MenuManager.instance.MissionCheck();

        gameObject.SetActive(false);
    }
}
