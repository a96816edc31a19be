using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The camp's upgrade steps from CampUpgradeTable, a CampUpgradeItem row each, with the number of
/// lab upgrades done so far.
/// </summary>
public class PopupCampLevelUpDesc : MonoBehaviour
{
    public static PopupCampLevelUpDesc instance;

    private string campUpgradeItemName = "CampUpgradeItem";

    private Action<bool> _callbackFunc;

    public UILabel titleLabel;
    public UILabel campLevelLabel;
    public UIGrid campUpgradeGrid;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void Init(Action<bool> callback)
    {
        _callbackFunc = callback;

        titleLabel.text = Language.Get(MyUIStrings.LABBUFF_CAMPINFO_TITLE, "UILabBuff");
        campLevelLabel.text = string.Format(Language.Get("LABBUFF_CAMP_CampStep", "UILabBuff"), CampUpgradeTable.instance.GetCurrentCampLevel());

        ShowCampUpgradeItems();
    }

    /// <summary>
    /// Steps are 1-based: row i of the table is step i + 1.
    /// </summary>
    void ShowCampUpgradeItems()
    {
        for (int i = 0; i < CampUpgradeTable.instance.campUpgradeList.Count; i++)
        {
            Transform itemTrans = PoolManager.Pools["UI"].Spawn(campUpgradeItemName, campUpgradeGrid.transform);
            itemTrans.localScale = Vector3.one;
            itemTrans.localPosition = new Vector3(0, 0, -30);
            itemTrans.gameObject.GetComponent<CampUpgradeItem>().SetCampUpgradeItem(i + 1);
            // Toggling off and on makes the pooled row run its enable logic again.
            itemTrans.gameObject.SetActive(false);
            itemTrans.gameObject.SetActive(true);
        }

        campUpgradeGrid.Reposition();
    }

    void DestroyCampUpgradeItems()
    {
        List<Transform> items = campUpgradeGrid.GetChildList();
        for (int i = 0; i < items.Count; i++)
        {
            PoolManager.Pools["UI"].Despawn(items[i], Pool_UI.instance.gameObject.transform);
        }
    }

    public void OnCloseButtonClick()
    {
        DestroyMe();
    }

    void DestroyMe()
    {
        DestroyCampUpgradeItems();

        if (_callbackFunc != null)
        {
            _callbackFunc(true);
        }

        gameObject.SetActive(false);
    }
}
