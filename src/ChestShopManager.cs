/*
 * Builds and tears down the chest shop list, with one pooled ChestShopItem per entry of
 * ChestShopTable.instance.chestShopList. It also holds the characters from the latest chest so
 * GetChestChars can reveal them. ShowChestShop resets the scroll panel and spawns the items,
 * DestroyChestShop returns them to the pool, and RemoveChestShop also clears NewCharList and hides
 * the reveal object.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using PathologicalGames;


public class ChestShopManager : MonoBehaviour
{
	public static ChestShopManager instance;
	
	public UIGrid ChestShopGrid;
	public UIPanel scrollViewPanel;
	public UIScrollView scrollView;
	private float _scrollViewStartPos;
	private float _scrollViewStartOffsetPos;
	
	
	public GameObject getChestCharsObj;
	/// <summary>
	/// Read by GetChestChars when it closes, to check the character-count achievement.
	/// </summary>
	private int _totalGetCharCnt;
	
	private string _chestShopItemName = "ChestShopItem";
	private StringBuilder _sb = new StringBuilder();

	/// <summary>
	/// Shared with GetChestChars, which reads entries from it and removes them as characters are
	/// revealed.
	/// </summary>
	private List<GD_Char> _newCharList = new List<GD_Char>();
	public List<GD_Char> NewCharList
	{
		get
		{
			return _newCharList;
		}
		set
		{
			_newCharList = value;
		}
	}
	
	public int TotalGetCharCnt
	{
		get
		{
			return _totalGetCharCnt;
		}
		set
		{
			_totalGetCharCnt = value;
		}
	}
	
	private void Awake()
	{
		if(instance == null)
			instance = this;
		else
			Destroy (gameObject);
	}
	
	
	public void InitChestShop()
	{
		ShowChestShop();
	}
	
	public void ShowChestShop()
	{
		// Resets the panel's x position and clip offset together, so the scroll view starts again
		// from the stored start values.
		Vector3 positionVector = scrollViewPanel.transform.localPosition;
		positionVector.x = _scrollViewStartPos;
		scrollViewPanel.transform.localPosition = positionVector;
		
		Vector2 clipOffsetVector = scrollViewPanel.clipOffset;
		clipOffsetVector.x = _scrollViewStartOffsetPos;
		scrollViewPanel.clipOffset = clipOffsetVector;
		
		
		// Items are spawned without despawning earlier ones, so DestroyChestShop must run before
		// the shop is shown again.
		for(int i = 0; i < ChestShopTable.instance.chestShopList.Count; i++)
		{
			Transform _item = PoolManager.Pools ["UI"].Spawn (_chestShopItemName, ChestShopGrid.transform);
			_item.localScale = Vector3.one;
			_item.localPosition = new Vector3 (0f, 0f, -50f);
			_item.gameObject.GetComponent<ChestShopItem>().SetChestShopItem(ChestShopTable.instance.chestShopList[i]);
			
			// Deactivating and then reactivating makes the item run its disable and enable
			// callbacks after its data is set.
			_item.gameObject.SetActive(false);
			_item.gameObject.SetActive(true);
			
		}
		// restrictWithinPanel is turned on only after the grid has laid out the new items.
		ChestShopGrid.onReposition = OnGridReposition;
		ChestShopGrid.repositionNow = true;

	}
	
	public void OnGridReposition()
	{
		scrollView.restrictWithinPanel = true;
	}
	
	
	public void DestroyChestShop()
	{
		// Removing a running SpringPanel keeps a scroll animation from moving the panel after the
		// items are gone.
		if(scrollViewPanel.gameObject.GetComponent<SpringPanel>() != null)
			Destroy(scrollViewPanel.gameObject.GetComponent<SpringPanel>());
		
		scrollView.restrictWithinPanel = false;
		List<Transform> childList = ChestShopGrid.GetChildList ();
		for (int i = 0; i < childList.Count; i++) {
			PoolManager.Pools ["UI"].Despawn (childList [i], Pool_UI.instance.gameObject.transform);
		}
	}
	
	public void RemoveChestShop()
	{
		NewCharList.Clear ();
		getChestCharsObj.SetActive(false);
		DestroyChestShop ();
	}
}
