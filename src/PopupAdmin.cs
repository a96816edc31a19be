using System;
using UnityEngine;

/// <summary>
/// Admin-mode window (opened from the menu only when MenuManager.IsAdmin): opens every difficulty
/// of the stage select and hands out heroes by grade (CommonData.CreateCharByGrade_Admin).
/// </summary>
public class PopupAdmin : MonoBehaviour
{
    // Read by StageInfoManager.CheckDifficultyUnlock; kept for the whole run.
    public static bool IsAllStageOpen = false;

    private Action<bool> _callbackFunc;

    public UILabel allStageOpenLabel;

    // Grade of the hero OnGetCharButtonClick gives (1 to 6).
    public int getCharGrade = 1;

    public void Init(Action<bool> callback)
    {
        _callbackFunc = callback;
        UpdateAllStageOpenLabel();
    }

    void UpdateAllStageOpenLabel()
    {
        allStageOpenLabel.text = IsAllStageOpen ? "All Stage Open : ON" : "All Stage Open : OFF";
    }

    public void OnAllStageOpenButtonClick()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        IsAllStageOpen = !IsAllStageOpen;
        UpdateAllStageOpenLabel();
    }

    public void OnGetCharButtonClick()
    {
        GD_Char gd_char = CommonData.CreateCharByGrade_Admin(getCharGrade, 1);

        SimpleNotice.instance.AddSimpleNoticeWithRewardType(RewardType.CharId, gd_char.CharId, "1");
    }

    public void OnCloseButtonClick()
    {
        DestroyMe();
    }

    void DestroyMe()
    {
        CommonData.CheckCharUpgradeable();
        CommonData.SaveUserInfoInLocal();

        if (_callbackFunc != null)
            _callbackFunc(true);

        gameObject.SetActive(false);
    }
}
