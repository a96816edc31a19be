using UnityEngine;

/// <summary>
/// One tab of a window's tab bar. Selecting it shows it as the open tab and every sibling tab as
/// closed; what the tab opens is left to the window's own button handler.
/// </summary>
public class TabBtn : MonoBehaviour
{
    // The tab a window opens on when it does not ask for one itself (CharInfoManager).
    public bool isInitTab;

    public UISprite tabSprite;
    public UILabel tabLabel;

    public string selectSpriteName = "btn_tab_n";
    public string unselectSpriteName = "btn_tab_d";

    /// <summary>
    /// Only the tabs directly under the same parent count as one tab bar, so tabs of a window
    /// nested inside are left alone.
    /// </summary>
    public void SelectTab()
    {
        Transform parentTr = transform.parent;
        if (parentTr == null)
        {
            SetSelect(true);
            return;
        }

        for (int i = 0; i < parentTr.childCount; i++)
        {
            TabBtn tab = parentTr.GetChild(i).GetComponent<TabBtn>();
            if (tab != null)
            {
                tab.SetSelect(tab == this);
            }
        }
    }

    void SetSelect(bool isSelect)
    {
        if (isSelect)
        {
            tabSprite.spriteName = selectSpriteName;
            CommonData.ChangeLabel(tabLabel, LabelSize.Normal, LabelType.TabPoint, true);
        }
        else
        {
            tabSprite.spriteName = unselectSpriteName;
            CommonData.ChangeLabel(tabLabel, LabelSize.Normal, LabelType.TabNormal, true);
        }
    }

    // NGUI sends OnClick to the pressed tab; the window's handler on the same button opens its
    // contents.
    void OnClick()
    {
        SelectTab();
    }
}
