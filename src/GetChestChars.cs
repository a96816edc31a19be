/*
 * Drives the popup that reveals the characters and gold from an opened chest, one character per
 * step. InitGetChestChar resets the popup for a chest type and stores the close callback, and
 * SetGetChestGold then shows the gold and the first character. Each NextChar removes the shown
 * head of ChestShopManager.instance.NewCharList and places the next character in the next reward
 * slot; when the list empties, the completion buttons appear. Closing or repurchasing goes through
 * DestroyMe, which checks the character achievement, clears the shared lists and tells the
 * callback whether a repurchase was asked for.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text;


public class GetChestChars : MonoBehaviour
{
	
	
	/// <summary>
	/// Called on close with true for a repurchase and false otherwise.
	/// </summary>
	private Action<bool> _callbackFunc;
	
	public UILabel nameLabel;
	public UILabel countLabel;
	public UIAtlas charAtlas;
	public UIAtlas commonAtlas;
	public ChestReward [] chestRewards;
	/// <summary>
	/// Index of the reward slot for the character now shown; each NextChar adds one.
	/// </summary>
	private int _chestRewardIdx;
	public GameObject skipBtnObj;
	public GameObject getCompleteObj;
	public UILabel rePurchaseLabel;
	public UISprite rePurchaseSprite;
	
	public UIButton rePurchaseButton;
	public UILabel rePurchaseButtonLabel;
	
	
	private ChestShopItem _chestShopItem;
	
	private StringBuilder _sb = new StringBuilder();
	
	public UILabel getGoldLabel;
	
	
	
	/// <summary>
	/// Starting x for 2, 3 or 4 characters, and each next slot moves right by _charItemInterval.
	/// Example with 3 characters: -224, 0, 224.
	/// </summary>
	private float _charItemStartPostionX2 = -114;
	private float _charItemStartPostionX3 = -224;
	private float _charItemStartPostionX4 = -334;
	private float _charItemInterval = 224f;
	private float _charItemPostionX;
	public CharMiniItem charMiniItem;
	public UISprite chestBoxSprite;
	
	
	public GameObject effPivot;
	private TweenAlpha [] _effTweenAlphaArray;
	private TweenScale [] _effTweenScaleArray;
	private TweenRotation [] _effTweenRotationArray;
	private TweenPosition [] _effTweenPositionArray;
	public GameObject effParticle;

	
	//초기 획득한 케릭터들의 아이디(리마인드) //GD_Char에서는 구분 불가하여 objectId 따로 저장
	private List<string> _firstGetCharObjectIdList = new List<string>();
	public List<string> FirstGetCharObjectIdList
	{
		get
		{
			return _firstGetCharObjectIdList;
		}
		set
		{
			_firstGetCharObjectIdList = value;
		}
	}
	
	
	
	//재구매 중인지 확인
	bool _isRePurchase;
	/// <summary>
	/// Set by the caller before RePurchase; it decides between repurchasing and showing a
	/// not-enough-cash notice.
	/// </summary>
	bool _isEnoughMoney;
	
	public bool IsEnoughMoney
	{
		get
		{
			return _isEnoughMoney;
		}
		set
		{
			_isEnoughMoney = value;
		}
	}

	
	/// <summary>
	/// Must run before SetGetChestGold, because it resets the slot index and x position that the
	/// reveal steps build on. ChestShopId must be an ItemType name, or Enum.Parse throws.
	/// </summary>
	public void InitGetChestChar(ChestShopItem info, Action<bool> callback)
	{
        effParticle.SetActive(false);
        _callbackFunc = callback;
		
		_chestShopItem = info;
		_chestRewardIdx = 0;
		_charItemPostionX = 0;

		
		switch((ItemType)Enum.Parse(typeof(ItemType), _chestShopItem.ChestShopInfo.ChestShopId))
		{
		case ItemType.NormalCharChest:
			nameLabel.text = Language.Get("SHOP_CHEST_LBL_NormalOpen", "UIShop");
			break;
		case ItemType.RareCharChest:
			nameLabel.text = Language.Get("SHOP_CHEST_LBL_RareOpen", "UIShop");
			break;
		case ItemType.EpicCharChest:
			nameLabel.text = Language.Get("SHOP_CHEST_LBL_EpicOpen", "UIShop");
			break;
		case ItemType.LegendCharChest:
			nameLabel.text = Language.Get("SHOP_CHEST_LBL_LegendOpen", "UIShop");
			break;
		}
		
		// Hides every slot so results from an earlier chest do not stay on screen.
		for (int i = 0; i < chestRewards.Length; i++) {
			chestRewards[i].gameObject.SetActive(false);
		}
		
		SetChestBox((ItemType)Enum.Parse(typeof(ItemType), info.ChestShopInfo.ChestShopId));

		skipBtnObj.SetActive(true);
		getCompleteObj.SetActive(false);
	}
	
	private void InitEff()
	{
		// The tween components are looked up once and cached; if effPivot has no TweenAlpha, the
		// lookup repeats on every call.
		if(_effTweenAlphaArray != null && _effTweenAlphaArray.Length > 0)
			return;
		
		_effTweenAlphaArray = effPivot.GetComponentsInChildren<TweenAlpha>();
		_effTweenScaleArray = effPivot.GetComponentsInChildren<TweenScale>();
		_effTweenRotationArray = effPivot.GetComponentsInChildren<TweenRotation>();
		_effTweenPositionArray = effPivot.GetComponentsInChildren<TweenPosition>();
	}

	private void ShowEff()
	{
        // The particle is turned off first and back on after the tweens reset, so it restarts
        // together with them.
        effParticle.SetActive(false);
        InitEff();
		
		for (int i = 0; i < _effTweenAlphaArray.Length; i++) {
			_effTweenAlphaArray[i].ResetToBeginning();
			_effTweenAlphaArray[i].enabled = true;
		}
		for (int i = 0; i < _effTweenScaleArray.Length; i++) {
			_effTweenScaleArray[i].ResetToBeginning();
			_effTweenScaleArray[i].enabled = true;
		}
		for (int i = 0; i < _effTweenRotationArray.Length; i++) {
			_effTweenRotationArray[i].ResetToBeginning();
			_effTweenRotationArray[i].enabled = true;
		}
		for (int i = 0; i < _effTweenPositionArray.Length; i++) {
			_effTweenPositionArray[i].ResetToBeginning();
			_effTweenPositionArray[i].enabled = true;
		}
		effParticle.SetActive (true);
	}

	
	public void SetGetChestChar(GD_Char gd_char)
	{
		ShowEff ();
		
		CharInfo charInfo = CharTable.instance.GetCharInfo (gd_char.CharId);
		int countRevised = gd_char.Count;
		//첫 획득일 경우, +1 해서 보여줌(+Delete 방어)
		for(int i = 0; i < FirstGetCharObjectIdList.Count; i++)
		{
			// Matches by objectId because the list holds object ids. The loop stops at the first
			// match, so a character adds at most 1 and opens at most one new-character popup.
			if(gd_char.objectId == FirstGetCharObjectIdList[i])
			{
				countRevised++;
				
				//리마인드 (알림은 좌상단 버튼으로)
				GD_Char _gdChar = CharSettingManager.instance.DefaultSetGDChar(charInfo, 0, false);
				PopupManager.instance.ShowPopupNewChar(_gdChar, (bRc) => {});
				
				break;
			}
		}
		
		countLabel.text = "x" + countRevised.ToString();
		
		charMiniItem.SetCharMiniItem(gd_char);
		
		// The slot picked by _chestRewardIdx is shown at the current x, so earlier slots stay
		// visible beside it.
		chestRewards[_chestRewardIdx].gameObject.SetActive(true);
		chestRewards[_chestRewardIdx].SetChestCharReward(gd_char, countRevised);
		chestRewards[_chestRewardIdx].transform.localPosition = new Vector3(_charItemPostionX, 0f, 0f);
		
	}
	
	
	public void SetGetChestGold(int gold)
	{
		getGoldLabel.text = gold.ToString();
		
		// Counts other than 2, 3 or 4 keep the x of 0 set in InitGetChestChar, so a single
		// character sits in the centre.
		if(ChestShopManager.instance.NewCharList.Count == 2)
		{
			_charItemPostionX = _charItemStartPostionX2;
		}
		else if(ChestShopManager.instance.NewCharList.Count == 3)
		{
			_charItemPostionX = _charItemStartPostionX3;
		}
		else if(ChestShopManager.instance.NewCharList.Count == 4)
		{
			_charItemPostionX = _charItemStartPostionX4;
		}
		// _chestRewardIdx is 0 at this point, so this shows the head of the list, the same entry
		// NextChar later reads at index 0.
		SetGetChestChar(ChestShopManager.instance.NewCharList[_chestRewardIdx]);

	}
	
	public void NextChar()
	{
		if(ChestShopManager.instance.NewCharList.Count <= 0)
		{
			return;
		}
		
		// The head is the character already on screen; removing it makes index 0 the next one to
		// show.
		ChestShopManager.instance.NewCharList.RemoveAt(0);		
		
		//계속 하다가 만 개수 체크
		if(ChestShopManager.instance.NewCharList.Count <= 0)
		{
			SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

			skipBtnObj.SetActive(false);
			getCompleteObj.SetActive(true);
		}
		else
		{
			SoundManager.instance.PlayUISFX(UISoundType.sfx_reward_get);

			_chestRewardIdx++;
			// Example with 2 characters: the first slot sits at -114 and the second at -114 + 224
			// = 110.
			_charItemPostionX += _charItemInterval;
			SetGetChestChar(ChestShopManager.instance.NewCharList[0]);
		}
	}
	
	public void CloseGetChestChar()
	{
		SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
		
		_isRePurchase = false;
		DestroyMe ();
	}
	
	
	public void RePurchase()
	{
        if (IsEnoughMoney)
        {
            // State is reset before closing so the popup opens clean when the repurchase brings it
            // back.
            ChestShopManager.instance.NewCharList.Clear();
            _chestRewardIdx = 0;
            for (int i = 0; i < chestRewards.Length; i++)
            {
                chestRewards[i].gameObject.SetActive(false);
            }

            skipBtnObj.SetActive(true);
            getCompleteObj.SetActive(false);

            //재구매
            _isRePurchase = true;
            DestroyMe();			
        }
        else
        {
            SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.CashNotEnough, null, null, true);
        }
	}
	
	public void SetChestBox(ItemType type)
	{
		switch(type)
		{
		case ItemType.NormalCharChest:
			chestBoxSprite.spriteName = "img_treasure_box_01";
			break;
		case ItemType.RareCharChest:
			chestBoxSprite.spriteName = "img_treasure_box_02";
			break;
		case ItemType.EpicCharChest:
			chestBoxSprite.spriteName = "img_treasure_box_03";
			break;
		case ItemType.LegendCharChest:
			chestBoxSprite.spriteName = "img_treasure_box_04";
			break;
		}
	}
	
	
	//재구매 X (OnCloseButtonClick : ChestShopItem 에서 익명 아님)
	public void OnCloseButtonClick()
	{
        _isRePurchase = false;
		
		DestroyMe ();

	}

	/// <summary>
	/// Every close path ends here, including both close buttons and a repurchase.
	/// </summary>
	private void DestroyMe()
	{
        //도전과제 체크 (유저 누적)
        CommonData.CheckClearAchieve(AchieveType.CharAccu, ChestShopManager.instance.TotalGetCharCnt);
        
		ChestShopManager.instance.NewCharList.Clear ();
		
		FirstGetCharObjectIdList.Clear ();
		
		
		// The object is deactivated before the callback runs, so a callback that shows the popup
		// again is not undone afterwards.
		if (_callbackFunc != null) {
			gameObject.SetActive(false);
			_callbackFunc (_isRePurchase);
		} else
			gameObject.SetActive(false);		
	}
	
}
