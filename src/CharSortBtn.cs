using UnityEngine;

/// <summary>
/// A sort button of the hero screen. The first press sorts the hero list by its type; pressing
/// the active button again reverses the order.
/// </summary>
public class CharSortBtn : MonoBehaviour
{
    public SortType type;

    public UISprite bgSprite;
    public UISprite arrowSprite;

    private bool _isActive;
    public bool IsActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }

    /// <summary>
    /// Marks this button as the selected one and every other sort button of the hero screen as
    /// not selected; the arrow shows the order. The caller sets IsActive.
    /// </summary>
    public void SetCharSortButtonImg()
    {
        CharSortBtn[] charSortBtns = CharSettingManager.instance.charSortBtns;
        for (int i = 0; i < charSortBtns.Length; i++)
        {
            charSortBtns[i].IsActive = false;
            charSortBtns[i].bgSprite.spriteName = "btn_sort_n";
            charSortBtns[i].arrowSprite.enabled = false;
        }

        bgSprite.spriteName = "btn_sort_s";
        arrowSprite.enabled = true;
        arrowSprite.spriteName = CharSettingManager.instance.IsSortDescend ? "ico_arrow_down" : "ico_arrow_up";
    }

    public void OnSortButtonClick()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        if (IsActive)
        {
            CharSettingManager.instance.IsSortDescend = !CharSettingManager.instance.IsSortDescend;
        }
        else
        {
            CharSettingManager.instance.SortType = type;
        }

        SetCharSortButtonImg();
        IsActive = true;

        CharSettingManager.instance.DestroyChars();
        CharSettingManager.instance.ShowChars();
    }
}
