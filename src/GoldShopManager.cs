/*
 * Builds and tears down the on-screen gold shop list. ShowGoldShop resets the scroll panel, spawns
 * one pooled GoldShopItem per GoldShopTable row into the grid, and asks the grid to lay them out.
 * DestroyGoldShop returns every item to the pool. ShowGoldShop adds items without clearing old
 * ones, so DestroyGoldShop runs before the shop is shown again.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Text;

public class GoldShopManager : MonoBehaviour
{
    public static GoldShopManager instance;

    public UIGrid goldShopGrid;

    public UIPanel scrollViewPanel;
    public UIScrollView scrollView;

    private float _startScrollViewPos;
    private float _startScrollViewOffsetPos;

    private StringBuilder _sb = new StringBuilder();

    string _goldShopItemName = "GoldShopItem";

    private void Awake()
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

    public void InitGoldShop()
    {
        ShowGoldShop();
    }

    public void ShowGoldShop()
    {
        // The panel position and its clip offset are set back by the same start values, so the
        // list opens scrolled to its start.
        Vector3 pos = scrollViewPanel.transform.localPosition;
        pos.x = _startScrollViewPos;
        scrollViewPanel.transform.localPosition = pos;

        Vector2 offset = scrollViewPanel.clipOffset;
        offset.x = _startScrollViewOffsetPos;
        scrollViewPanel.clipOffset = offset;

        for (int i = 0; i < GoldShopTable.instance.goldShopList.Count; i++)
        {
            Transform itemTrans = PathologicalGames.PoolManager.Pools["UI"].Spawn(_goldShopItemName, goldShopGrid.transform);
            itemTrans.localScale = Vector3.one;
            itemTrans.localPosition = new Vector3(0, 0, -50);
            itemTrans.gameObject.GetComponent<GoldShopItem>().SetGoldShopItem(GoldShopTable.instance.goldShopList[i]);
            // Toggling the object off and on makes its components run OnDisable and OnEnable again
            // after the item has been filled.
            itemTrans.gameObject.SetActive(false);
            itemTrans.gameObject.SetActive(true);
        }


        // Restricting the scroll view within the panel waits for OnGridReposition, which runs
        // after the grid has placed the items.
        goldShopGrid.onReposition = OnGridReposition;
        goldShopGrid.repositionNow = true;
    }

    public void OnGridReposition()
    {
        scrollView.restrictWithinPanel = true;
    }

    public void DestroyGoldShop()
    {
        // A leftover SpringPanel would keep moving the panel toward its old target, so it is
        // removed before teardown.
        if(scrollViewPanel.gameObject.GetComponent<SpringPanel>() != null)
        {
            Destroy(scrollViewPanel.gameObject.GetComponent<SpringPanel>());
        }
        scrollView.restrictWithinPanel = false;

        int childCount = goldShopGrid.GetChildList().Count;

        // Despawn is given the pool's transform as the new parent, so child 0 is the next
        // remaining item each time. The count is read beforehand because it shrinks as items
        // leave.
        for (int i = 0; i < childCount; i++)
        {
            PathologicalGames.PoolManager.Pools["UI"].Despawn(goldShopGrid.transform.GetChild(0), Pool_UI.instance.gameObject.transform);
        }
    }

    public void RemoveGoldShop()
    {
        DestroyGoldShop();
    }
}
