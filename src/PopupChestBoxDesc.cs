using System;
using UnityEngine;

/// <summary>
/// Window describing one hero chest (art, gold range, hero tickets) through ChestBoxDescItem, from
/// the chest's row in ChestShopTable.
/// </summary>
public class PopupChestBoxDesc : MonoBehaviour
{
    private Action<bool> _callbackFunc;

    public ChestBoxDescItem chestBoxDescItem;

    public void Init(Action<bool> callback, ChestBoxInfoType type)
    {
        _callbackFunc = callback;

        // A chest's ChestShopId is the name of its ItemType.
        ItemType itemType = ItemType.NormalCharChest;
        switch (type)
        {
            case ChestBoxInfoType.Normal:
                itemType = ItemType.NormalCharChest;
                break;
            case ChestBoxInfoType.Rare:
                itemType = ItemType.RareCharChest;
                break;
            case ChestBoxInfoType.Epic:
                itemType = ItemType.EpicCharChest;
                break;
            case ChestBoxInfoType.Legend:
                itemType = ItemType.LegendCharChest;
                break;
        }

        string chestShopId = itemType.ToString();
        ChestShopInfo info = ChestShopTable.instance.chestShopList.Find(x => x.ChestShopId == chestShopId);
        chestBoxDescItem.SetChestBoxDescItem(info);
    }

    public void OnCloseButtonClick()
    {
        DestroyMe();
    }

    void DestroyMe()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        if (_callbackFunc != null)
            _callbackFunc(true);

        gameObject.SetActive(false);
    }
}
