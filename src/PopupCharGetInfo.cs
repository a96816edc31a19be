using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Where a hero can be got: stage clears, capsules and chapter rewards, under the hero's card.
/// </summary>
public class PopupCharGetInfo : MonoBehaviour
{
    public static PopupCharGetInfo instance;

    private Action<bool> _callbackFunc;

    public CharMiniItem charMiniItem;
    public UILabel titleLabel;
    public UILabel nameLabel;
    public UILabel getFromLabel;
    public UILabel getFromDescLabel;

    private StringBuilder _sb = new StringBuilder();

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void Init(CharInfo charInfo, Action<bool> callback)
    {
        _callbackFunc = callback;

        titleLabel.text = Language.Get(MyUIStrings.UNIT_GETFROM_TITLE, "UIUnit");
        nameLabel.text = Language.Get(charInfo.CharId, "CharName");
        getFromLabel.text = Language.Get(MyUIStrings.UNIT_INFO_LBL_Getfrom, "UIUnit");

        // One line a source.
        _sb.Append(Language.Get(MyUIStrings.UNIT_GETFROM_StageClear, "UIUnit"));
        _sb.Append("\n");
        _sb.Append(Language.Get(MyUIStrings.UNIT_GETFROM_Capsule, "UIUnit"));
        _sb.Append("\n");
        _sb.Append(Language.Get(MyUIStrings.UNIT_GETFROM_CapterReward, "UIUnit"));
        getFromDescLabel.text = _sb.ToString();
        _sb.Length = 0;

        // The card shows the hero as the table describes it, not the player's copy.
        charMiniItem.SetCharMiniItem(CharSettingManager.instance.DefaultSetGDChar(charInfo, 0, true));
    }

    public void OnCloseButtonClick()
    {
        DestroyMe();
    }

    void DestroyMe()
    {
        if (_callbackFunc != null)
        {
            _callbackFunc(true);
        }

        gameObject.SetActive(false);
    }
}
