using MEC;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The package tab of ShopManager_Package: its row is the free-gems-for-an-ad offer (AdShopItem),
/// pooled from "UI". The row keeps its cooldown loop's handle on DailyShopManager_New.
/// </summary>
public class PackageShopManager_New : MonoBehaviour
{
    public static PackageShopManager_New instance;

    public UIGrid packageShopGrid;

    public UIPanel scrollViewPanel;

    public UIScrollView scrollView;

    private float _startScrollViewPos;

    private float _startScrollViewOffsetPos;

    private string _adShopItemName = "AdShopItem";

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void InitPackageShop()
    {
        ShowPackageShop();
    }

    public void ShowPackageShop()
    {
        // Panel position and clip offset are reset together so the list opens at its start.
        Vector3 pos = scrollViewPanel.transform.localPosition;
        pos.x = _startScrollViewPos;
        scrollViewPanel.transform.localPosition = pos;

        Vector2 offset = scrollViewPanel.clipOffset;
        offset.x = _startScrollViewOffsetPos;
        scrollViewPanel.clipOffset = offset;

        Transform itemTrans = PoolManager.Pools["UI"].Spawn(_adShopItemName, packageShopGrid.transform);
        itemTrans.localScale = Vector3.one;
        itemTrans.localPosition = new Vector3(0f, 0f, -50f);
        itemTrans.gameObject.GetComponent<AdShopItem>().Init();

        // Toggled so a reused pool item runs its enable logic again.
        itemTrans.gameObject.SetActive(false);
        itemTrans.gameObject.SetActive(true);

        packageShopGrid.onReposition = OnGridReposition;
        packageShopGrid.repositionNow = true;
    }

    public void OnGridReposition()
    {
        scrollView.restrictWithinPanel = true;
    }

    public void DestroyPackageShop()
    {
        if (scrollViewPanel.gameObject.GetComponent<SpringPanel>() != null)
        {
            Destroy(scrollViewPanel.gameObject.GetComponent<SpringPanel>());
        }
        scrollView.restrictWithinPanel = false;

        // Each despawn moves child 0 out of the grid, so the count is taken once.
        int childCount = packageShopGrid.GetChildList().Count;
        for (int i = 0; i < childCount; i++)
        {
            PoolManager.Pools["UI"].Despawn(packageShopGrid.transform.GetChild(0), Pool_UI.instance.gameObject.transform);
        }
    }

    public void RemovePackageShop()
    {
        Timing.KillCoroutines(DailyShopManager_New.instance.AdShopTimeCoroutine);
        DestroyPackageShop();
    }
}
