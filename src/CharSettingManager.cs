/*
 * Runs the character-setting screen: a scrolling grid of every character (owned ones plus unowned
 * placeholders) and an eight-slot deck grid showing the current team, plus the level-up, enhance,
 * evolve and transcend actions on the selected character. InitShowChars waits for GameData to be
 * ready, then fills the deck slots, deck items and collection grid. Each upgrade reads the saved
 * GD_Char by objectId, checks cost and caps, writes it back with GameData.SetGDChar, then syncs
 * the selected CharItem, CharDetail, CharInfoManager, the cached GDCharList and the power labels.
 * The upgrades act on CurrentSelectChar, which must be set first. DestroyMe tears everything down,
 * saves locally and reports back through the stored callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MEC;
using PathologicalGames;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Text;

public class CharSettingManager : MonoBehaviour 
{	
	/// <summary>
	/// Singleton handle; Awake replaces any earlier instance with the newest one.
	/// </summary>
	public static CharSettingManager instance;

	// Temp display chars
	private string charItemName = "CharItem";
	
	/// <summary>
	/// Shared builder for formatted text; every use sets Length back to 0 so the next use starts
	/// empty.
	/// </summary>
	private StringBuilder _sb = new StringBuilder();

	/// <summary>
	/// Callback stored by InitShowChars; DestroyMe invokes it with true when the screen closes.
	/// </summary>
	private System.Action<bool> _callbackFunc;

	// Have Chars
	public UIGrid charsGrid;
	public UIGrid deckCharsGrid;
	public UIGrid deckCharsBgGrid;
	public GameObject InDeckCharBgObj;
	public UIPanel charsScrollViewPanel;
	public UIScrollView charScrollView;
	/// <summary>
	/// Scroll panel Y that ShowChars and ShowCharsBySorted restore so a rebuilt list starts at its
	/// top.
	/// </summary>
	private float _charsScrollViewStartPosY = -215;
	/// <summary>
	/// Clip offset Y restored together with the panel position; it keeps its default of zero
	/// because nothing here assigns it.
	/// </summary>
	private float _charsScrollViewStartOffsetY;

	// GDCharList
	private List<GD_Char> _gdCharList = new List<GD_Char>();

	// CurrentSelectChar
	private GameObject _currentSelectChar;
	public GameObject CurrentSelectChar
	{
		get
		{
			return _currentSelectChar;
		}
		set
		{
			_currentSelectChar = value;
		}
	}	

	// GDCharList
	public List<GD_Char> GDCharList
	{
		get
		{
			return _gdCharList;
		}
		set
		{
			_gdCharList = value;
		}
	}

	// Use EvolveGetRelease
	private bool _isUseRelease;
	public bool IsUseRelease
	{
		get
		{
			return _isUseRelease;
		}
		set
		{
			_isUseRelease = value;
		}
	}

	
	//CharSort
	private SortType _sortType = SortType.Grade;
	/// <summary>
	/// Sort order flag passed to GameMaster.GetSortedGD_Char along with SortType.
	/// </summary>
	private bool _isSortDescend;
	/// <summary>
	/// Set once ShowChars has applied the default Grade sort, so later rebuilds keep whatever sort
	/// the user chose.
	/// </summary>
	private bool _isFirstCharSort;
	public CharSortBtn[] charSortBtns;
	public UILabel allCharCount;

	// SortType
	public SortType SortType
	{
		get
		{
			return _sortType;
		}
		set
		{
			_sortType = value;
		}
	}

	// IsSortDescend
	public bool IsSortDescend
	{
		get
		{
			return _isSortDescend;
		}
		set
		{
			_isSortDescend = value;
		}
	}

	// IsFirstCharSort
	public bool IsFirstCharSort
	{
		get
		{
			return _isFirstCharSort;
		}
		set
		{
			_isFirstCharSort = value;
		}
	}

	// CharTranscendCheck
	private bool _isRunningTranscend;
	public bool IsRunningTranscend
	{
		get
		{
			return _isRunningTranscend;
		}
		set
		{
			_isRunningTranscend = value;
		}
	}

	/// <summary>
	/// Deck slot backgrounds in hierarchy order; filled by ShowDeckCharBg and needed by the slot
	/// lookups below.
	/// </summary>
	private InDeckCharBg [] _inDeckCharBgArray;
	
	public GameObject charSettingContents;
	public GameObject legendLabConstents;

	public LaboratoryLegendManager laboratoryLegendManager;

	public UILabel teamPowerLabel;

	private bool _isCharSettingManagerActive;
	/// <summary>
	/// True from the end of _InitShowChars until DestroyMe; upgrades check it before refreshing
	/// this screen's team power.
	/// </summary>
	public bool IsCharSettingManagerActive
	{
		get
		{
			return _isCharSettingManagerActive;
		}
		set
		{
			_isCharSettingManagerActive = value;
		}
	}

	#region Life
	void Awake()
	{
		// A newer manager wins: the older instance's whole GameObject is destroyed and the
		// reference moved to this one.
		if (instance == null)
        {
			instance = this;
        }
        else
        {
            Destroy(instance.gameObject);
            instance = this;
        }
	}
	#endregion
	
	#region ContentsButton
	public void OnCharSettingButtonClick()
	{
		ShowCharSettingContents();
	}
	
	public void ShowCharSettingContents(bool isButtonSound = true)
	{
		if(isButtonSound == true)
		{
			SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
		}	
		
		// Showing the settings view recomputes power labels and team power, then clears and hides
		// the legend lab view.
		charSettingContents.SetActive(true);
		UpdateAllCharPower();
		UpdateTeamPower();
		laboratoryLegendManager.RemoveLaboratoryLengend();
		legendLabConstents.SetActive(false);
	}
	
	public void OnLegendLabButtonClick()
	{
		ShowLegendLabContents();
	}
	
	public void ShowLegendLabContents(bool isButtonSound = true)
	{
		if(isButtonSound == true)
		{
			SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
		}
	
		// The click sound still plays, but the lab is not re-initialised when it is already
		// showing.
		if(legendLabConstents.activeSelf) return;
		
		charSettingContents.SetActive(false);
		legendLabConstents.SetActive(true);
		laboratoryLegendManager.InitLaboratoryLegend();
	}
	#endregion
	#region TopInitShowChars
	/// <summary>
	/// Starts the screen; the callback is kept until DestroyMe runs.
	/// </summary>
	public void InitShowChars(System.Action<bool> callback)
	{
		_callbackFunc = callback;

		#region GameDataLoad
		MoneyManager.instance.UpdateMoney();
		Timing.RunCoroutine(_InitShowChars());
		#endregion
	}

	private IEnumerator<float> _InitShowChars()
	{
		// Polls once per frame until GameData exists and reports ready, since everything below
		// reads its character and team data.
		while(!GameData.instance || !GameData.instance.isReady)
		{
			yield return Timing.WaitForOneFrame;
		}

		IsCharSettingManagerActive = true;
		// Called without sound because this is an automatic open, not a button press.
		ShowCharSettingContents(false);
		// Shows owned count over table size, e.g. 12 owned of 40 gives "12/40".
		allCharCount.text = _sb.AppendFormat("{0}/{1}", GameData.instance.charList.Count, CommonData.AllUserCharCount).ToString();
		_sb.Length = 0;

		IsUseRelease = false;

		// Deck slot backgrounds must exist before any drag uses GetNearestInDeckCharBgIndex or
		// GetInDeckCharBgPos.
		ShowChars();
		ShowDeckCharBg();
		ShowDeckChar();

		yield return 1f;
	}
	#endregion
	#region TopAboutInDeck
	// TopAboutInDeck_Swap
	public IEnumerator<float> _SwapTwoCharItem(int orgIndex, int targetIndex)
	{
		// Short delay before the swap takes effect; the swapped IDs are read only after it.
		yield return Timing.WaitForSeconds(0.06f);

		// Both IDs are read before either write, so the two slots exchange contents, e.g. slot 0
		// holding A and slot 2 holding B end as B and A.
		string orgIndexObjectId = GameData.instance.GetCharObjectIdInCurrentTeam(orgIndex);
		string targetIndexObjectId = GameData.instance.GetCharObjectIdInCurrentTeam(targetIndex);
		
		GameData.instance.userInfo.Team1[orgIndex] = targetIndexObjectId;
		GameData.instance.userInfo.Team1[targetIndex] = orgIndexObjectId;
		
		// The deck items are despawned and respawned so their order follows the new Team1 order.
		DestroyDeckChar();
		ShowDeckChar();
		
		SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.DeckSetting);

		yield return 0f;
	}

	// TopAboutInDeck_NearestInDeckCharBg
	public int GetNearestInDeckCharBgIndex(Vector3 pos)
	{
		// Nearest slot by distance to each slot's localPosition, so pos must be in the deck
		// background grid's local space.
		float nearestTemp = float.MaxValue;
		int nearestIndex = -1;

        for (int i = 0; i < _inDeckCharBgArray.Length; i++)
        {
			float distance = Vector3.Distance(pos, _inDeckCharBgArray[i].gameObject.transform.localPosition);
			if(distance < nearestTemp)
			{
				// Slots at or beyond Team1.Count are never chosen; with no eligible slot the
				// result stays -1.
				if(i >= GameData.instance.userInfo.Team1.Count) continue;

				nearestIndex = i;
				nearestTemp = distance;
			}
        }

		return nearestIndex;
	}

	public Vector3 GetInDeckCharBgPos(int index)
	{
		return _inDeckCharBgArray[index].gameObject.transform.localPosition;
	}

	public void ShowDeckCharBg()
	{
		// Always builds eight slots, each told its index; pair with DestroyDeckCharBg or the grid
		// collects a second set.
		for (int i = 0; i < 8; i++)
        {
			GameObject deckCharBgItem = Instantiate(InDeckCharBgObj);
			deckCharBgItem.transform.parent = deckCharsBgGrid.transform;
			deckCharBgItem.transform.localScale = Vector3.one;
			deckCharBgItem.transform.localPosition = new Vector3(0, 0, -30);
			deckCharBgItem.GetComponent<InDeckCharBg>().InitInDeckCharBg(i);
        }
		
		// Array order is hierarchy order, which matches the indices passed to InitInDeckCharBg
		// since children are added in order.
		_inDeckCharBgArray = deckCharsBgGrid.GetComponentsInChildren<InDeckCharBg>();
		// Lays the new slots out in the grid.
		deckCharsBgGrid.Reposition();
	}

	public void DestroyDeckCharBg()
	{
		List<Transform> deckCharBgItems = deckCharsBgGrid.GetChildList();
        for (int i = 0; i < deckCharBgItems.Count; i++)
        {
			// Immediate destruction removes the slots at once, so a ShowDeckCharBg in the same
			// frame collects only its own new children.
			DestroyImmediate(deckCharBgItems[i].gameObject);
        }
	}

	public void ShowDeckChar()
	{
		// Only filled team positions get an item, so a team with three members spawns three items.
		List<string> currentTeamExceptNoneObjectIdList = GameData.instance.GetCurrentTeamExceptNone();
		
		for (int i = 0; i < currentTeamExceptNoneObjectIdList.Count; i++)
        {
			Transform trans = PoolManager.Pools["UI"].Spawn(charItemName, deckCharsGrid.transform);

			trans.localScale = Vector3.one;
			trans.localPosition = new Vector3(0, 0, -100);

			CharItem charItem = trans.gameObject.GetComponent<CharItem>();
			charItem.SetHaveCharItem(GameData.instance.GetGDCharFromObjectId(currentTeamExceptNoneObjectIdList[i]), false);

			// Toggling activity makes Unity fire the pooled item's OnDisable and OnEnable again
			// after it has been filled with new data.
			trans.gameObject.SetActive(false);
			trans.gameObject.SetActive(true);
        }

		// Lays out the deck items, then refreshes the team power label to match the new team.
		deckCharsGrid.Reposition();
		
		UpdateTeamPower();
	}

	public void DestroyDeckChar()
	{
		List<Transform> charItems = deckCharsGrid.GetChildList();

        for (int i = 0; i < charItems.Count; i++)
        {
			// Items go back to the UI pool under the pool holder's transform rather than being
			// destroyed.
			PoolManager.Pools["UI"].Despawn(charItems[i], Pool_UI.instance.gameObject.transform);
        }
	}
	#endregion

	#region TopAboutAllChars
	public void ShowChars()
	{
		// Scroll Default Pos
		Vector3 tempPos = charsScrollViewPanel.transform.localPosition;
		// Scroll position and clip offset are both reset, so the panel and its clipping stay
		// aligned at the list top.
		tempPos.y = _charsScrollViewStartPosY;
		charsScrollViewPanel.transform.localPosition = tempPos;

		Vector2 tempOffset = charsScrollViewPanel.clipOffset;
		tempOffset.y = _charsScrollViewStartOffsetY;
		charsScrollViewPanel.clipOffset = tempOffset;

		// Rebuilds the cached list from the character table; entries are taken from the first
		// AllUserCharCount rows.
		GDCharList.Clear();

		for (int i = 0; i < CommonData.AllUserCharCount; i++)
        {
			// Characters already in the deck are left out, as they appear in the deck grid
			// instead.
			if(GameData.instance.IsCharInDeckFromCharId(CharTable.instance.tableList[i].CharId)) continue;

			if(GameData.instance.IsExistGDCharFromCharId(CharTable.instance.tableList[i].CharId))
			{
				GDCharList.Add(GameData.instance.GetGDCharFromCharId(CharTable.instance.tableList[i].CharId));
			}
			else
			{
				// Unowned characters get a placeholder record with objectId "None", level 1 and
				// count 0, so they can be sorted and shown greyed.
				GDCharList.Add(DefaultSetGDChar(CharTable.instance.tableList[i], 0, true));
			}
		}

		// Default Sort
		if(!IsFirstCharSort)
		{
			// Only the first time: selects the Grade sort button so its image and active state
			// match the default sort.
			for (int i = 0; i < charSortBtns.Length; i++)
			{
				if(charSortBtns[i].type == SortType.Grade)
				{
					SortType = SortType.Grade;
					charSortBtns[i].SetCharSortButtonImg();
					charSortBtns[i].IsActive = true;
					break;
				}
			}

			IsFirstCharSort = true;
		}

		// The sorted result replaces the cached list, so list indices used elsewhere follow the
		// displayed order.
		GDCharList = GameMaster.instance.GetSortedGD_Char(GDCharList, SortType, IsSortDescend);

		ShowCharsBySorted();
	}

	/// <summary>
	/// Spawns one item per cached entry but clears nothing; call DestroyChars first or items pile
	/// up in the grid.
	/// </summary>
	public void ShowCharsBySorted()
	{
		// Scroll Default Pos
		Vector3 tempPos = charsScrollViewPanel.transform.localPosition;
		tempPos.y = _charsScrollViewStartPosY;
		charsScrollViewPanel.transform.localPosition = tempPos;

		Vector2 tempOffset = charsScrollViewPanel.clipOffset;
		tempOffset.y = _charsScrollViewStartOffsetY;
		charsScrollViewPanel.clipOffset = tempOffset;


		for (int i = 0; i < GDCharList.Count; i++)
        {
			// Ownership is decided by GameData per CharId, not by the placeholder objectId.
			if(GameData.instance.IsExistGDCharFromCharId(GDCharList[i].CharId))
			{			
				Transform haveTrans = PoolManager.Pools["UI"].Spawn(charItemName, charsGrid.transform);
				haveTrans.localScale = Vector3.one;
				haveTrans.localPosition = new Vector3(0, 0, -100);

				CharItem haveCharItem = haveTrans.gameObject.GetComponent<CharItem>();
				haveCharItem.SetHaveCharItem(GDCharList[i]);

				haveTrans.gameObject.SetActive(false);
				haveTrans.gameObject.SetActive(true);
			}
			else 
			{
				Transform notHaveTrans = PoolManager.Pools["UI"].Spawn(charItemName, charsGrid.transform);
				notHaveTrans.localScale = Vector3.one;
				// Unowned items sit at z -30 while owned ones use -100.
				notHaveTrans.localPosition = new Vector3(0, 0, -30);

				CharItem notHaveCharItem = notHaveTrans.gameObject.GetComponent<CharItem>();
				notHaveCharItem.SetNotHaveCharItem(GDCharList[i]);
				notHaveTrans.gameObject.SetActive(false);
				notHaveTrans.gameObject.SetActive(true);
			}
        }


		// Layout is deferred to the grid's next update; the callback runs once positions are
		// final.
		charsGrid.onReposition = OnGridReposition;
		charsGrid.repositionNow = true;
	}

	public void OnGridReposition()
	{
		// Restricting is turned back on only after layout, since DestroyChars turns it off while
		// the grid is empty or rebuilding.
		charScrollView.restrictWithinPanel = true;
	}

	public void DestroyChars()
	{
		// Clears the selection, since its item is about to go back to the pool.
		CurrentSelectChar = null;

		// Removing the SpringPanel stops any running scroll spring from moving the panel after the
		// list is rebuilt.
		if(charsScrollViewPanel.gameObject.GetComponent<SpringPanel>() != null)
		{
			Destroy(charsScrollViewPanel.gameObject.GetComponent<SpringPanel>()); 
		}

		charScrollView.restrictWithinPanel = false;

		List<Transform> charItems = charsGrid.GetChildList();

        for (int i = 0; i < charItems.Count; i++)
        {
			PoolManager.Pools["UI"].Despawn(charItems[i], Pool_UI.instance.gameObject.transform);
        }
	}
	#endregion
	
	/// <summary>
	/// Tears down all three grids and resets the release flag; used when the screen closes.
	/// </summary>
	public void RemoveCharSetting()
	{
		IsUseRelease = false;
		DestroyDeckCharBg();
		DestroyDeckChar();
		DestroyChars();
	}
	
	#region CharLevelUP
	public void LevelUpChar()
	{
		// Upgrades need a selected item that stands for an owned character; placeholders are
		// ignored.
		if(CurrentSelectChar == null || !CurrentSelectChar.GetComponent<CharItem>().IsHaveChar) return;
		
		// Works on the saved record fetched by objectId, not on the copy held by the item.
		GD_Char temp_gdChar = GameData.instance.GetGDCharFromObjectId(CurrentSelectChar.GetComponent<CharItem>().GD_Char_r.objectId);

		StageInfo tempStageInfo = MenuManager.instance.stageInfoManager.GetBestStage();
		// First cap: a level limit set by stage progress; reaching it shows a notice and stops.
		int max = CommonData.GetMaxLevelByStage();

		if(temp_gdChar.Level >= max) 
		{
			string noticeTicker = Language.Get("MaxLvUpNotEnough", "NoticeTicker");
			SimpleNotice.instance.AddNotice(noticeTicker, NoticeTickerType.None);
			return;
		}
		
		int levelUpGold = LevelUpGoldByGrade(CurrentSelectChar.GetComponent<CharItem>().CharInfo_r.Grade, temp_gdChar.Level);
		// Gold equal to the cost is enough; only a result below zero opens the not-enough-gold
		// popup.
		if(GameData.instance.userInfo.Gold - levelUpGold < 0)
		{
			CommonData.ShowPopupNotEnoughMoney(PurchaseType.Gold);
			return;
		}

		// Second cap from grade, evolve and transcend state; at or above it nothing happens and no
		// notice is shown.
		if(temp_gdChar.Level - MaxLevelByGrade(CurrentSelectChar.GetComponent<CharItem>().CharInfo_r.Grade, temp_gdChar) < 0)
		{			
			// The record is saved before the UI refreshes so every view reads the new level.
			temp_gdChar.Level += 1;
			GameData.instance.SetGDChar(temp_gdChar);
			CurrentSelectChar.GetComponent<CharItem>().SetHaveCharItem(temp_gdChar);

			if(CharInfoManager.instance.Type == PopupCharInfoType.BattleChar)
			{
				// In the battle popup the selected item's parent carries a StageDeckCharItem that
				// needs the same update.
				CurrentSelectChar.transform.parent.GetComponent<StageDeckCharItem>().SetStageDeckCharItem(temp_gdChar);
			}

			CharDetail.instance.SetCharDetail(temp_gdChar);

			// Gold is taken only after the level is applied and saved.
			GameData.instance.userInfo.Gold -= levelUpGold;	
			MoneyManager.instance.UpdateMoney();

			// Analytics
			Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(CurrencySpendType.CharLvUp, ItemType.Gold, levelUpGold);

			// daily Mission
			CommonData.CheckClearDailyMission(MissionType.CharLvUp);


			GameMaster.instance.UpdateAllyBuffInfoList();

			CharInfoManager.instance.GD_Char = temp_gdChar;
			// Keeps the cached sorted list in step so a later re-sort uses the new level.
			UpdateCharList(temp_gdChar);	

			// achieve
			CommonData.CheckClearAchieve(AchieveType.CharLvUpAccu, 1);
			
			CharInfoManager.instance.PlusLevelCnt++;

			SoundManager.instance.PlayUISFX(UISoundType.sfx_level_up);

			CharDetail.instance.ShowLevelEff();

			CharDetail.instance.levelLabel.GetComponent<TweenScale>().ResetToBeginning();
			CharDetail.instance.levelLabel.GetComponent<TweenScale>().enabled = true;
			
			// InHome
			if(IsCharSettingManagerActive) UpdateTeamPower();
			
			// InStage
			if(MenuManager.instance.stageCharInfoManager.IsStageCharInfoManagerActive) MenuManager.instance.stageCharInfoManager.UpdateTeamPower();
		}
	}
	#endregion
	
	#region CharEnhance
	public void EnhanceChar()
	{
		if(CurrentSelectChar == null || !CurrentSelectChar.GetComponent<CharItem>().IsHaveChar) return;
		
		GD_Char temp_gdChar = GameData.instance.GetGDCharFromObjectId(CurrentSelectChar.GetComponent<CharItem>().GD_Char_r.objectId);

		// Duplicate cost depends on current enhance and grade; owning exactly that many is enough.
		int enhanceCount = EnhanceCountByGrade(temp_gdChar.Enhance, CurrentSelectChar.GetComponent<CharItem>().CharInfo_r.Grade);
		if(temp_gdChar.Count - enhanceCount < 0)
		{
			SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.CharNotEnough);
			return;
		}

		// Below the grade's enhance cap the step succeeds; at the cap the method returns without a
		// notice.
		if(temp_gdChar.Enhance - MaxEnhanceByGrade(CurrentSelectChar.GetComponent<CharItem>().CharInfo_r.Grade) < 0)
		{				
			temp_gdChar.Enhance += 1;
			// Enhancing consumes duplicates: Count 5 with cost 3 leaves 2.
			temp_gdChar.Count -= enhanceCount;
			GameData.instance.SetGDChar(temp_gdChar);
			CurrentSelectChar.GetComponent<CharItem>().SetHaveCharItem(temp_gdChar);

			if(CharInfoManager.instance.Type == PopupCharInfoType.BattleChar)
			{
				CurrentSelectChar.transform.parent.GetComponent<StageDeckCharItem>().SetStageDeckCharItem(temp_gdChar);
			}

			CharDetail.instance.SetCharDetail(temp_gdChar);

			CharInfoManager.instance.GD_Char = temp_gdChar;
			UpdateCharList(temp_gdChar);	

			// daily Mission
			CommonData.CheckClearDailyMission(MissionType.CharEnhance);

			CommonData.CheckClearAchieve(AchieveType.CharEnhanceAccu, 1);
			

			CharInfoManager.instance.PlusEnhanceCnt++;

			// Enhance may have met an upgrade requirement, so the info popup rechecks what can be
			// upgraded.
			CharInfoManager.instance.CheckUpgradeable();
			
			SoundManager.instance.PlayUISFX(UISoundType.sfx_enhance);


			CharDetail.instance.enhanceSpriteAnimation.ResetToBeginning();
			CharDetail.instance.enhanceSpriteAnimation.enabled = true;

			CharDetail.instance.ShowEnhanceEff();

			CharDetail.instance.enhanceLabel.GetComponent<TweenScale>().ResetToBeginning();
			CharDetail.instance.enhanceLabel.GetComponent<TweenScale>().enabled = true;


			// InHome
			if(IsCharSettingManagerActive) UpdateTeamPower();

			// InStage
			if(MenuManager.instance.stageCharInfoManager.IsStageCharInfoManagerActive) MenuManager.instance.stageCharInfoManager.UpdateTeamPower();
		}
	}
	#endregion

	#region CharEvolve
	public void EvolveChar(GameObject upObj, CharUpgradeItem item)
	{
		if(CurrentSelectChar == null || !CurrentSelectChar.GetComponent<CharItem>().IsHaveChar) return;
		
		// Evolving happens once; an evolved character is ignored, so the "Ev_" prefix below is
		// only added once.
		if(CurrentSelectChar.GetComponent<CharItem>().GD_Char_r.IsEvolve) return;

		int evolveCash = EvolveCachByGrade(CurrentSelectChar.GetComponent<CharItem>().CharInfo_r.Grade);
		// Checked against the total cash from GameData.GetTotalCash; equal to the cost is enough.
		if(GameData.instance.GetTotalCash() - evolveCash < 0)
		{
			CommonData.ShowPopupNotEnoughMoney(PurchaseType.Cash);
			return;
		}	
		
		GD_Char temp_gdChar = GameData.instance.GetGDCharFromObjectId(CurrentSelectChar.GetComponent<CharItem>().GD_Char_r.objectId);
		// Requires Enhance at least the grade's evolve threshold, e.g. threshold 10 blocks at 9
		// and passes at 10.
		if(temp_gdChar.Enhance - EvolveEnhanceByGrade(CurrentSelectChar.GetComponent<CharItem>().CharInfo_r.Grade) < 0)
		{
			SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.EnhanceNotEnough);
			return;
		}		
		
		temp_gdChar.IsEvolve = true;
		// The CharId gains the "Ev_" prefix, so later CharTable.GetCharInfo lookups by CharId use
		// the prefixed id.
		temp_gdChar.CharId = "Ev_" + temp_gdChar.CharId;

		GameData.instance.SetGDChar(temp_gdChar);

		// Buff info is rebuilt after saving because the character's id and evolve state changed.
		GameMaster.instance.UpdateAllyBuffInfoList();
		
		CurrentSelectChar.GetComponent<CharItem>().SetHaveCharItem(temp_gdChar);

		if(CharInfoManager.instance.Type == PopupCharInfoType.BattleChar)
		{
			CurrentSelectChar.transform.parent.GetComponent<StageDeckCharItem>().SetStageDeckCharItem(temp_gdChar);
		}

		CharDetail.instance.SetCharDetail(temp_gdChar);

		// Cash is spent after the record is saved and the views are updated.
		GameData.instance.SpendCash(evolveCash);
		MoneyManager.instance.UpdateMoney();

		// Analytics
		Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(CurrencySpendType.CharEvolve, ItemType.Cash, evolveCash);
		
		// Shows the object passed in by the caller once the upgrade has succeeded.
		upObj.SetActive(true);

		CharInfoManager.instance.GD_Char = temp_gdChar;
		UpdateCharList(temp_gdChar);	

		// The upgrade popup item is refreshed with the evolved record.
		item.Update_AB_Char(temp_gdChar);
		item.SetCharUpgradeEvolveItem(temp_gdChar, UpgradeType.Evolve);
		CharUpgrade.instance.UpdateAllABCharPower(temp_gdChar);

		SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.CashUse, evolveCash.ToString());
		SimpleNotice.instance.DelayedAddSimpleNotice(NoticeTickerType.EvolveUp);
		
		// Evolving changes stats, so per-item power labels and team power are redone while this
		// screen is open.
		if(IsCharSettingManagerActive)
		{
			UpdateAllCharPower();
			UpdateTeamPower();
		}

		// In Stage
		if(MenuManager.instance.stageCharInfoManager.IsStageCharInfoManagerActive)
		{
			MenuManager.instance.stageCharInfoManager.UpdateCharPower();
			MenuManager.instance.stageCharInfoManager.UpdateTeamPower();
		}
	}
	#endregion

	#region CharTranscend
	public void TranscendChar(GameObject upObj, CharUpgradeItem item)
	{
		if(CurrentSelectChar == null || !CurrentSelectChar.GetComponent<CharItem>().IsHaveChar) return;

		GD_Char tempGD_Char = GameData.instance.GetGDCharFromObjectId(CurrentSelectChar.GetComponent<CharItem>().GD_Char_r.objectId);

		// Cost is indexed by the character's current transcend count, looked up before any other
		// check.
		int transcendCash = TranscendCashByGrade(CurrentSelectChar.GetComponent<CharItem>().CharInfo_r.Grade, tempGD_Char);
		if(GameData.instance.GetTotalCash() - transcendCash < 0)
		{
			CommonData.ShowPopupNotEnoughMoney(PurchaseType.Cash);
			return;
		}
		
		// Transcending needs an evolved character; the notice shown is the enhance-shortage one.
		if(!tempGD_Char.IsEvolve)
		{
			SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.EnhanceNotEnough);
			return;
		}		

		// Only below the grade's transcend cap; at the cap nothing happens and no notice is shown.
		if(tempGD_Char.Transcend - MaxTranscendByGrade(CurrentSelectChar.GetComponent<CharItem>().CharInfo_r.Grade) < 0)
		{				
			// Each transcend step has its own enhance threshold picked by the current Transcend
			// count.
			if(tempGD_Char.Enhance - TranscendEnhanceByTransend(tempGD_Char.Transcend, CurrentSelectChar.GetComponent<CharItem>().CharInfo_r.Grade) < 0)
			{		
				SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.EnhanceNotEnough);
				return;
			}

			tempGD_Char.Transcend += 1;
			GameData.instance.SetGDChar(tempGD_Char);

			GameMaster.instance.UpdateAllyBuffInfoList();
			
			CurrentSelectChar.GetComponent<CharItem>().SetHaveCharItem(tempGD_Char);

			if(CharInfoManager.instance.Type == PopupCharInfoType.BattleChar)
			{
				CurrentSelectChar.transform.parent.GetComponent<StageDeckCharItem>().SetStageDeckCharItem(tempGD_Char);
			}

			CharDetail.instance.SetCharDetail(tempGD_Char);

			GameData.instance.SpendCash(transcendCash);
			MoneyManager.instance.UpdateMoney();

			// Builds the analytics name from the new count, e.g. Transcend 2 gives
			// "CharTranscend_2".
			_sb.AppendFormat("CharTranscend_{0}", tempGD_Char.Transcend);
			string spendEvent = _sb.ToString();
			_sb.Length = 0;

			// Analytics
			Singleton<MyAnalytics>.Instance.SpendVirtualCurrency((CurrencySpendType)Enum.Parse(typeof(CurrencySpendType), spendEvent), ItemType.Cash, transcendCash);
			
			upObj.SetActive(true);

			CharInfoManager.instance.GD_Char = tempGD_Char;
			UpdateCharList(tempGD_Char);	

			CharInfo tempCharInfo = CharTable.instance.GetCharInfo(tempGD_Char.CharId);

			item.UpgradeTranscendCharComplete();
			CharUpgrade.instance.UpdateAllABCharPower(tempGD_Char);

			SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.CashUse, transcendCash.ToString());
			SimpleNotice.instance.DelayedAddSimpleNotice(NoticeTickerType.TrancendUp);

			// As with evolve, power labels and team power are recalculated while this screen is
			// open.
			if(IsCharSettingManagerActive)
			{
				UpdateAllCharPower();
				UpdateTeamPower();
			}

			// In Stage
			if(MenuManager.instance.stageCharInfoManager.IsStageCharInfoManagerActive)
			{
				MenuManager.instance.stageCharInfoManager.UpdateCharPower();
				MenuManager.instance.stageCharInfoManager.UpdateTeamPower();
			}
		}
    }
	#endregion
	#region CharSetting
	public void CloseCharSetting()
	{
		DestroyMe();
	}
	#endregion
	
	#region GetInfoByGrade
	public int LevelUpGoldByGrade(int grade, int lv)
	{
		int gold = 0;
		// Grade is 1-based, so grade 1 reads index 0; cost grows linearly with level, e.g. base
		// 100, step 20, level 5 gives 100 + 20 × 4 = 180.
		int initGold = CommonTable.instance.InitCharLvUpGoldGrade[grade - 1];
		gold = initGold + CommonTable.instance.IncCharLvUpGold[grade - 1] * (lv - 1);
		return gold;
	}
	
	public int EnhanceCountByGrade(int enhance, int grade)
	{
		int count = 0;

		// Integer division: enhance levels are grouped into bands of CharCountEnhanceUp, e.g. band
		// size 5 with enhance 7 gives band 1.
		int temp = enhance / CommonTable.instance.CharCountEnhanceUp[grade - 1];
		if(temp == 0)
		{
			// Band 0 returns the base count, which equals the general formula with a band of 0.
			count = CommonTable.instance.InitCharCountEnhance[grade - 1];
			return count;
		}

		// Base plus one increment per band, e.g. base 2, increment 1, band 1 gives 3 duplicates.
		count = CommonTable.instance.InitCharCountEnhance[grade - 1] + (CommonTable.instance.IncCharCountEnhance[grade - 1] * temp);
		
		return count;
	}
	
	public int TranscendCashByGrade(int grade, GD_Char gd_char)
    {
		int transcendCash = 0;
        // Grades 1 to 6 each have a table indexed by the current transcend count; any other grade
        // costs 0.
        switch (grade)
		{
			case 1:
				transcendCash = CommonTable.instance.TranscendCashGrade1[gd_char.Transcend];
			break;
			case 2:
				transcendCash = CommonTable.instance.TranscendCashGrade2[gd_char.Transcend];
			break;
			case 3:
				transcendCash = CommonTable.instance.TranscendCashGrade3[gd_char.Transcend];
			break;
			case 4:
				transcendCash = CommonTable.instance.TranscendCashGrade4[gd_char.Transcend];
			break;		
			case 5:
				transcendCash = CommonTable.instance.TranscendCashGrade5[gd_char.Transcend];
			break;
			case 6:
				transcendCash = CommonTable.instance.TranscendCashGrade6[gd_char.Transcend];
			break;
		}
		
		return transcendCash;
    }
	
	/// <summary>
	/// Same table choice as TranscendCashByGrade, but with the index given directly instead of read
	/// from a record.
	/// </summary>
	public int TranscendCashByGradeAndIdx(int grade, int idx)
    {
		int transcendCash = 0;
        switch (grade)
		{
			case 1:
				transcendCash = CommonTable.instance.TranscendCashGrade1[idx];
			break;
			case 2:
				transcendCash = CommonTable.instance.TranscendCashGrade2[idx];
			break;
			case 3:
				transcendCash = CommonTable.instance.TranscendCashGrade3[idx];
			break;
			case 4:
				transcendCash = CommonTable.instance.TranscendCashGrade4[idx];
			break;		
			case 5:
				transcendCash = CommonTable.instance.TranscendCashGrade5[idx];
			break;
			case 6:
				transcendCash = CommonTable.instance.TranscendCashGrade6[idx];
			break;
		}
		
		return transcendCash;
    }
	
	public int TranscendEnhanceByTransend(int transcend, int grade)
    {
		int enhance = 0;
        // Transcend counts 0, 1 and 2 each select a table indexed by grade minus one; any other
        // count requires 0.
        switch (transcend)
		{
			case 0:
				enhance = CommonTable.instance.TranscendEnhanceGrade1[grade - 1];
			break;
			case 1:
				enhance = CommonTable.instance.TranscendEnhanceGrade2[grade - 1];
			break;
			case 2:
				enhance = CommonTable.instance.TranscendEnhanceGrade3[grade - 1];
			break;			
		}
		
		return enhance;
    }
	
	//Max
	public int MaxLevelByGrade(int grade, GD_Char gd_char) // limited Level
	{
		int maxLevel = 0;
		// Starts from the grade's base cap; only evolved characters can go higher.
		maxLevel = CommonTable.instance.CharMaxLvGrade[grade - 1];

		if(gd_char.IsEvolve)
		{
			maxLevel = CommonTable.instance.EvolveMaxLvGrade[grade - 1];
			// Transcend 1 to 3 override the evolve cap; transcend 0 or any other value keeps the
			// evolve cap.
			switch (gd_char.Transcend)
			{
				case 1:
					maxLevel = CommonTable.instance.TranscendMaxLvGrade1[grade - 1];
				break;
				case 2:
					maxLevel = CommonTable.instance.TranscendMaxLvGrade2[grade - 1];
				break;
				case 3:
					maxLevel = CommonTable.instance.TranscendMaxLvGrade3[grade - 1];
				break;
			}
		}
		
		return maxLevel;
	}
	
	public int MaxEnhanceByGrade(int grade)
	{
		// All grade lookups in this region index by grade minus one, so grade must be at least 1.
		return CommonTable.instance.CharMaxEnhanceGrade[grade - 1];
	}
	
	public int MaxTranscendByGrade(int grade)
	{
		return CommonTable.instance.CharMaxTranscendGrade[grade - 1];
	}
	
	//Evolve
	public int EvolveCachByGrade(int grade)
	{
		return CommonTable.instance.EnhanceUpCashGrade[grade - 1];
	}
	
	public int EvolveEnhanceByGrade(int grade)
	{
		return CommonTable.instance.EvolveEnhanceGrade[grade - 1];
	}	
	#endregion
	
	#region Default

	/// <summary>
	/// Builds a fresh level-1 record with no enhance, transcend or equipment; isFake gives objectId
	/// "None", otherwise objectId repeats the CharId.
	/// </summary>
	public GD_Char DefaultSetGDChar(CharInfo charInfo, int count, bool isFake = false)
	{
		GD_Char temp_char = new GD_Char();

		if(isFake) temp_char.objectId = "None";
		else	   temp_char.objectId = charInfo.CharId;

		temp_char.CharId = charInfo.CharId;
		temp_char.Level = 1;
		temp_char.Count = count;
		temp_char.IsEvolve = false;
		temp_char.Enhance = 0;
		temp_char.Transcend = 0;
		temp_char.IsNew = false;
		// Four equipment slots, all empty as "None".
		temp_char.Equip = new List<string>{"None", "None", "None", "None"};
		temp_char.Lock = false;
		temp_char.GetFrom = (int)CharGetType.Mission;
		// Acquisition time comes from the device-time singleton.
		temp_char.GetTime = Singleton<MyDeviceTime>.Instance.DateTimeNow();

		// pieceStat
		temp_char.PieceAtkLv = 0;
		temp_char.PieceHpLv = 0;
		temp_char.PiecePhyDefLv = 0;
		temp_char.PieceMagDefLv = 0;
		temp_char.PieceExploreLv = 0;;

		return temp_char;
	}
	#endregion
	
	// UIAboutTouch
	public int GetCurrentSortCharListIndex(string objectId)
	{
		// Returns 0 when nothing matches, which cannot be told apart from a match at index 0.
		int index = 0;
		
        for (int i = 0; i < GDCharList.Count; i++)
        {
			if(GDCharList[i].objectId == objectId) 
			{
				index = i;
				break;
			}
        }

		return index;
	}

	public int GetCurrentSortCharListIndexByCharId(string charId)
	{
		// CharId match; placeholders share objectId "None" but keep distinct CharIds, so this also
		// finds unowned entries.
		int index = 0;
		
        for (int i = 0; i < GDCharList.Count; i++)
        {
			if(GDCharList[i].CharId == charId) 
			{
				index = i;
				break;
			}
        }

		return index;
	}

	#region	CloseButtonClick
	public void OnCloseButtonClick()
	{
		DestroyMe();
	}
	#endregion

	#region CloseSetting
	/// <summary>
	/// Close sequence: clear both views, respawn lobby characters, run mission and upgrade checks,
	/// rebuild the stage info screen if it is open, save, then report back.
	/// </summary>
	private void DestroyMe()
	{
		RemoveCharSetting();
		laboratoryLegendManager.RemoveLaboratoryLengend();

        LobbyCharManager.instance.ReSpawnLobbyChars();
		MenuManager.instance.MissionCheck ();
		CommonData.CheckCharUpgradeable();

        if (MenuManager.instance.stageCharInfoManagerObj.activeSelf)
        {
            MenuManager.instance.stageCharInfoManagerObj.GetComponent<StageCharInfoManager>().RemoveStageCharInfo();
            MenuManager.instance.stageCharInfoManagerObj.GetComponent<StageCharInfoManager>().ShowDeckChar();
            MenuManager.instance.stageCharInfoManagerObj.GetComponent<StageCharInfoManager>().ShowEnemyChar();
        }

		// Cleared before saving and the callback, so upgrades done elsewhere afterwards skip this
		// screen's team power refresh.
		IsCharSettingManagerActive = false;

		CommonData.SaveUserInfoInLocal();

		// Null-conditional, so closing works when no callback was stored.
		_callbackFunc?.Invoke(true);
		
		gameObject.SetActive(false);
	}
	#endregion

	// UIAboutChecking
	public GameObject FindCharObj(string objectId)
	{
		// The search runs to the end, so the last match wins; with no match the first grid child
		// is returned.
		int findIndex = 0;
		
		List<Transform> charItems = charsGrid.GetChildList();
        for (int i = 0; i < charItems.Count; i++)
        {
			if(charItems[i].GetComponent<CharItem>().GD_Char_r.objectId == objectId)
			{
				findIndex = i;
			}
        }

		return charItems[findIndex].gameObject;
	}

	public GameObject FindCharObjByCharId(string charId)
	{
		int findIndex = 0;

		// Same search keyed by CharId, returning the last match or else the first child.
		List<Transform> charItems = charsGrid.GetChildList();
        for (int i = 0; i < charItems.Count; i++)
        {
			if(charItems[i].GetComponent<CharItem>().GD_Char_r.CharId == charId)
			{
				findIndex = i;
			}
        }

		return charItems[findIndex].gameObject;
	}
	
	public GameObject FindIndeckCharObj(string objectId)
	{
		// Starts from a new empty GameObject, which is returned when no deck item has the
		// objectId.
		GameObject findObj = new GameObject();
		
		List<Transform> charItems = deckCharsGrid.GetChildList();
        for (int i = 0; i < charItems.Count; i++)
        {
			if(charItems[i].GetComponent<CharItem>().GD_Char_r.objectId == objectId)
			{
				findObj = charItems[i].gameObject;
			}
        }

		return findObj;
	}

	// TopAboutUpdateSortedCharList
	public void UpdateCharList(GD_Char gd_char)
	{
		// Replaces only the first entry with the same objectId; callers pass owned records, whose
		// objectIds are their own.
		for (int i = 0; i < GDCharList.Count; i++)
        {
			if(GDCharList[i].objectId == gd_char.objectId)
			{
				GDCharList[i] = gd_char;
				break;
			}
        }
	}

	// TopAboutCharPower
	public int GetTeamPower()
	{
		List<string> currentTeamExceptNoneObjectIdList = GameData.instance.GetCurrentTeamExceptNone();
		// An empty team scores 0, which also avoids dividing by zero below.
		if(currentTeamExceptNoneObjectIdList.Count == 0) return 0;

		int totalTeamPower = 0;

		for (int i = 0; i < currentTeamExceptNoneObjectIdList.Count; i++)
        {
			GD_Char temp_gdChar = GameData.instance.GetGDCharFromObjectId(currentTeamExceptNoneObjectIdList[i]);
			CharInfo tempCharInfo = CharTable.instance.GetCharInfo(temp_gdChar.CharId);

			CharStat tempStat = GameMaster.instance.statUtils.GetBattleCharStat(StatUseType.CharDetails, GameData.instance.userInfo.UserId, tempCharInfo, temp_gdChar);

			// Characters with zero attack speed add nothing but still count in the divisor below.
			if(tempCharInfo.AtkSpeed == 0)
			{
				continue;
			}

			// Power is (Atk × 2 + Hp) / AtkSpeed truncated, e.g. Atk 100, Hp 500, speed 2 gives
			// 350.
			int atkPower = (int)((tempStat.Atk * 2f + tempStat.Hp) / tempCharInfo.AtkSpeed);
			
			totalTeamPower += atkPower;		
        }

		// Team power is the integer mean, e.g. members of 350 and 150 give 250.
		totalTeamPower = totalTeamPower / currentTeamExceptNoneObjectIdList.Count;
		
		return totalTeamPower;
	}
	public void UpdateTeamPower()
	{
		teamPowerLabel.text = GetTeamPower().ToString();
	}
	/// <summary>
	/// Recomputes each shown item's power, this time with camp buffs added, for the deck grid first
	/// and then the collection grid.
	/// </summary>
	public void UpdateAllCharPower()
	{
        List<Transform> charItems = deckCharsGrid.GetChildList();
        for (int i = 0; i < charItems.Count; i++)
        {
			CharItem tempCharItem = charItems[i].GetComponent<CharItem>();

			CharStat tempStat = GameMaster.instance.statUtils.GetBattleCharStat(StatUseType.CharDetails, GameData.instance.userInfo.UserId, tempCharItem.CharInfo_r, tempCharItem.GD_Char_r);
			tempStat = CampUpgradeTable.instance.AddCampCharBuff(tempStat);
			int atkPower = (int)((tempStat.Atk * 2f + tempStat.Hp) / tempCharItem.CharInfo_r.AtkSpeed);
			
			if(tempCharItem.powerLabel != null)
			{
				tempCharItem.powerLabel.text = atkPower.ToString();
				
				Vector3 tempPos = tempCharItem.powerSpriteObj.transform.localPosition;
				// Places the power icon 25 units left of the label's left edge, e.g. label x 0 and
				// width 60 gives -55.
				tempPos.x = tempCharItem.powerLabel.transform.localPosition.x - (tempCharItem.powerLabel.width / 2) - 25f;
				// The icon never sits right of -35, e.g. a 10-wide label at x 0 would give -30 and
				// is moved to -35.
				if(tempPos.x >= -35f) tempPos.x = -35f;
				tempCharItem.powerSpriteObj.transform.localPosition = tempPos;
			}
        }

		// The collection grid gets the same calculation and icon placement as the deck grid.
		List<Transform> charItems1 = charsGrid.GetChildList();
        for (int i = 0; i < charItems1.Count; i++)
        {
			CharItem tempCharItem = charItems1[i].GetComponent<CharItem>();

			CharStat tempStat = GameMaster.instance.statUtils.GetBattleCharStat(StatUseType.CharDetails, GameData.instance.userInfo.UserId, tempCharItem.CharInfo_r, tempCharItem.GD_Char_r);
			tempStat = CampUpgradeTable.instance.AddCampCharBuff(tempStat);
			int atkPower = (int)((tempStat.Atk * 2f + tempStat.Hp) / tempCharItem.CharInfo_r.AtkSpeed);
			
			if(tempCharItem.powerLabel != null)
			{
				tempCharItem.powerLabel.text = atkPower.ToString();
				
				Vector3 tempPos = tempCharItem.powerSpriteObj.transform.localPosition;
				tempPos.x = tempCharItem.powerLabel.transform.localPosition.x - (tempCharItem.powerLabel.width / 2) - 25f;
				if(tempPos.x >= -35f) tempPos.x = -35f;
				tempCharItem.powerSpriteObj.transform.localPosition = tempPos;
			}
        }
	}
}
