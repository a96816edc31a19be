using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The legend laboratory inside the hero screen: a LaboratoryLegendMenuItem row for each legend
/// research of LabBuffTable.
/// </summary>
public class LaboratoryLegendManager : MonoBehaviour
{
    private string laboratoryLegendMenuItemName = "LaboratoryLegendMenuItem";

    public UIGrid laboratoryMenuGrid;
    public UILabel titleLabel;

    /// <summary>
    /// Assumes the grid was emptied by RemoveLaboratoryLengend first, as CharSettingManager does.
    /// </summary>
    public void InitLaboratoryLegend()
    {
        titleLabel.text = Language.Get("LABBUFF_LEGEND_TITLE", "UILabBuff");

        List<LabBuffInfo> legendList = LabBuffTable.instance.GetLegendLabBuffInfoList();
        for (int i = 0; i < legendList.Count; i++)
        {
            Transform itemTrans = PoolManager.Pools["UI"].Spawn(laboratoryLegendMenuItemName, laboratoryMenuGrid.transform);
            itemTrans.localScale = Vector3.one;
            itemTrans.localPosition = new Vector3(0f, 0f, -30f);
            itemTrans.gameObject.GetComponent<LaboratoryLegendMenuItem>().SetLaboratoryLegendMenuItem(legendList[i]);
            // Toggling off and on makes the pooled row run its enable logic again.
            itemTrans.gameObject.SetActive(false);
            itemTrans.gameObject.SetActive(true);
        }

        laboratoryMenuGrid.Reposition();
    }

    /// <summary>
    /// Safe to call with nothing shown, as the hero screen does on every open.
    /// </summary>
    public void RemoveLaboratoryLengend()
    {
        List<Transform> items = laboratoryMenuGrid.GetChildList();
        for (int i = 0; i < items.Count; i++)
        {
            PoolManager.Pools["UI"].Despawn(items[i], Pool_UI.instance.gameObject.transform);
        }
    }
}
