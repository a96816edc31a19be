/*
 * Drives a singleton character-info popup that shows one character in a detail, upgrade or
 * level-skill panel, or in a separate new-character view. InitCharInfo stores the popup type, the
 * character and a close callback. InitCharInfoDetails then picks pivots, tabs and buttons from the
 * type. The Show methods swap panels, tearing down the CharUpgrade or CharLevelSkill content of
 * the panel being left. The previous and next buttons step through either the current team or
 * CharSettingManager's sorted list and rebuild the open panel for the new character. DestroyMe
 * slides the popup out, clears the new-character queue and reports back through the callback.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using System;

public class CharInfoManager : MonoBehaviour {

	/// <summary>
	/// Set by the first Awake; any later copy destroys its own GameObject, so other scripts reach
	/// the popup through this field.
	/// </summary>
	public static CharInfoManager instance;

	/// <summary>
	/// Stored by InitCharInfo and invoked with true from DestroyMe; a null callback is skipped.
	/// </summary>
	private System.Action<bool> _callbackFunc;
	public GameObject charInfoPivot;
	public GameObject newCharPivot;

	public TweenScale popupTweenScale;

	public GameObject charDetailObj;
	public GameObject charUpgradeObj;
	public GameObject charLevelSkillObj;

	public GameObject charUpgradeScrollBoxObj;
	public GameObject charLevelSkillScrollBoxObj;
	public GameObject ScrollBgImgObj;

	private GD_Char _gd_Char;
	public GD_Char GD_Char{
		get { return _gd_Char; }
        set { _gd_Char = value; }
	}

	/// <summary>
	/// InitCharInfo resets this to 0 each time the popup opens.
	/// </summary>
	private int _plusLevelCnt = 0;
	public int PlusLevelCnt{
		get { return _plusLevelCnt; }
		set { _plusLevelCnt = value; }
	}

	private int _plusEnhanceCnt = 0;
	public int PlusEnhanceCnt
	{
		get { return _plusEnhanceCnt; }
		set { _plusEnhanceCnt = value; }
	}

	/// <summary>
	/// Queue of newly obtained characters; element 0 is the one on screen. OnCloseButtonClick pops
	/// it to show the next, and DestroyMe empties it.
	/// </summary>
	private List<GD_Char> _newGetCharList = new List<GD_Char>();
	public List<GD_Char> NewGetCharList{
		get { return _newGetCharList; }
		set { _newGetCharList = value; }
	}

	public UISprite upgradeableTicker;
	public GameObject CharButtonsObj;
	public GameObject useReleaseButtonObj;
	/// <summary>
	/// Entries flagged isInitTab are selected on open; index 1 is hidden for enemy types and shown
	/// for the others.
	/// </summary>
	public TabBtn[] TabBtns;

	private bool _isCharInfoManagerActive = false;
	public bool IsCharInfoManagerActive{
		get { return _isCharInfoManagerActive; }
		set { _isCharInfoManagerActive = value; }
	}

	public GameObject PrevCharBtnObj;
	public GameObject NextCharBtnObj;

	public GameObject charDetailButtons;
	public GameObject upSpriteObj;


	private void Awake () {

		if (instance == null)
			instance = this;
		else
			Destroy (gameObject);
	}

	/// <summary>
	/// Chooses the layout, whether the previous/next arrows appear and how CurrentSelectChar is
	/// looked up while navigating.
	/// </summary>
	private PopupCharInfoType _type = PopupCharInfoType.None;
	public PopupCharInfoType Type{
		get { return _type; }
		set { _type = value; }
	}

	/// <summary>
	/// GD_Char is assigned before InitCharInfoDetails runs, because that method and everything it
	/// calls read the property, not an argument.
	/// </summary>
	public void InitCharInfo(PopupCharInfoType type, GD_Char gd_char, Action<bool> callback){

		IsCharInfoManagerActive = true;
		PlusLevelCnt = 0;

		_type = type;
		GD_Char = gd_char;
		_callbackFunc = callback;

        MoneyManager.instance.UpdateMoney();

		for (int a = 0; a < TabBtns.Length; a++) {
			if (TabBtns [a].isInitTab) {
				TabBtns [a].SelectTab ();
			}
		}
		InitCharInfoDetails (GD_Char);
	}

	/// <summary>
	/// Works on the GD_Char property rather than its parameter, so callers must set GD_Char first,
	/// as OnCloseButtonClick does.
	/// </summary>
	private void InitCharInfoDetails(GD_Char gd_char){
		
		charDetailObj.SetActive (false);
		charUpgradeObj.SetActive (false);
		charLevelSkillObj.SetActive (false);

		// The ticker is evaluated before the panel is drawn so it matches the character being
		// shown.
		CheckUpgradeable ();

		ShowCharDetail ();

		// HasChar, DummyChar, BattleChar and both enemy types use the info pivot. Any other type,
		// including None, falls to the else branch and shows only the new-character pivot. The
		// popup then slides into view.
		if (_type == PopupCharInfoType.HasChar) {
			charInfoPivot.SetActive (true);
			newCharPivot.SetActive (false);
			transform.localScale = Vector3.one;
			TabBtns [1].gameObject.SetActive (true);
			upSpriteObj.SetActive (true);
		} else if (_type == PopupCharInfoType.DummyChar) {
			charInfoPivot.SetActive (true);
			newCharPivot.SetActive (false);
			transform.localScale = Vector3.one;
			TabBtns [1].gameObject.SetActive (true);
			charDetailButtons.SetActive (true);
		} else if (_type == PopupCharInfoType.EnemyChar || _type == PopupCharInfoType.BossEnemyChar) {
			charInfoPivot.SetActive (true);
			newCharPivot.SetActive (false);
			transform.localScale = Vector3.one;
			TabBtns [1].gameObject.SetActive (false);
			charDetailButtons.SetActive (true);
		} else if (_type == PopupCharInfoType.BattleChar) {
			charInfoPivot.SetActive (true);
			newCharPivot.SetActive (false);
			transform.localScale = Vector3.one;
			TabBtns [1].gameObject.SetActive (true);
			charDetailButtons.SetActive (true);
			upSpriteObj.SetActive (true);
		} else{
			charInfoPivot.SetActive (false);
			newCharPivot.SetActive (true);
		}
		MyUtils.MoveToShowPosX (transform);
	}

	/// <summary>
	/// Destroys any upgrade and level-skill content, renders the detail panel and offers the
	/// character buttons only for HasChar and BattleChar.
	/// </summary>
	public void ShowCharDetail(){
		// Both arrows are reset to the normal sprite first; SetMoveButton at the end only dims an
		// arrow and never restores one.
		PrevCharBtnObj.GetComponent<UIButton> ().normalSprite = "btn_page_arrow_n";
		NextCharBtnObj.GetComponent<UIButton> ().normalSprite = "btn_page_arrow_n";
		SoundManager.instance.PlayUISFX (UISoundType.sfx_normal_btn);
		charUpgradeObj.GetComponent<CharUpgrade> ().DestroyCharUpgrade ();
		charUpgradeObj.SetActive (false);
		charLevelSkillObj.GetComponent<CharLevelSkill> ().DestroyCharLevelSkill ();
		charLevelSkillObj.SetActive (false);
		charUpgradeScrollBoxObj.SetActive (false);
		charLevelSkillScrollBoxObj.SetActive (false);

		charDetailObj.GetComponent<CharDetail> ().SetCharDetail (GD_Char);
		charDetailObj.SetActive (true);


		ScrollBgImgObj.SetActive (false);

		if (_type == PopupCharInfoType.HasChar) {
			CharButtonsObj.SetActive (true);
		} else if (_type == PopupCharInfoType.BattleChar) {
			CharButtonsObj.SetActive (true);
		} else {
			CharButtonsObj.SetActive (false);
		}


        SetMoveButton();
	}
	/// <summary>
	/// Returns at once while the upgrade panel is active. This is why the navigation handlers
	/// deactivate it before calling here: otherwise the panel would keep the previous character.
	/// </summary>
	public void ShowCharUpgrade(){

		if (charUpgradeObj.activeSelf)
			return;

		PrevCharBtnObj.GetComponent<UIButton> ().normalSprite = "btn_page_arrow_n";
		NextCharBtnObj.GetComponent<UIButton> ().normalSprite = "btn_page_arrow_n";
		SoundManager.instance.PlayUISFX (UISoundType.sfx_normal_btn);
		charDetailObj.SetActive (false);

		charLevelSkillObj.GetComponent<CharLevelSkill> ().DestroyCharLevelSkill ();
		charLevelSkillObj.SetActive (false);
		charLevelSkillScrollBoxObj.SetActive (false);

		charUpgradeObj.GetComponent<CharUpgrade> ().ShowCharUpgrade (this.GD_Char);
		charUpgradeObj.SetActive (true);
		charUpgradeScrollBoxObj.SetActive (true);

		ScrollBgImgObj.SetActive (true);


        CharButtonsObj.SetActive(false);
        SetMoveButton();
	}
	/// <summary>
	/// Unlike the other two panels, this one plays no sound, leaves the arrow sprites as they are
	/// and does not call SetMoveButton.
	/// </summary>
	public void ShowCharLevelSkill(){

		if (charLevelSkillObj.activeSelf)
			return;

		charDetailObj.SetActive (false);

		charUpgradeObj.GetComponent<CharUpgrade> ().DestroyCharUpgrade ();
		charUpgradeObj.SetActive (false);
		charUpgradeScrollBoxObj.SetActive (false);

		charLevelSkillObj.GetComponent<CharLevelSkill> ().ShowCharLevelSkill (this.GD_Char);
		charLevelSkillObj.SetActive (true);
		charLevelSkillScrollBoxObj.SetActive (true);

		ScrollBgImgObj.SetActive (true);

        CharButtonsObj.SetActive(false);
    }
	/// <summary>
	/// Hides all three panels and destroys the built content of the upgrade and level-skill panels.
	/// </summary>
	public void RemoveCharInfo(){
		
		charDetailObj.SetActive (false);
		charUpgradeScrollBoxObj.SetActive (false);

		charLevelSkillObj.GetComponent<CharLevelSkill> ().DestroyCharLevelSkill ();
		charLevelSkillObj.SetActive (false);
		charLevelSkillScrollBoxObj.SetActive (false);

		charUpgradeObj.GetComponent<CharUpgrade> ().DestroyCharUpgrade ();
		charUpgradeObj.SetActive (false);
		charUpgradeScrollBoxObj.SetActive (false);
	}


	/// <summary>
	/// Two orderings are used. A character in the deck moves within the current team by team index.
	/// Any other character moves within CharSettingManager's sorted list. For example, team index 2
	/// becomes 1 and slot 1's character loads. At index 0 or below the cancel sound plays and
	/// nothing changes.
	/// </summary>
	public void OnPrevCharButtonClick(){

		if (GameData.instance.IsCharInDeck (GD_Char.objectId)) {
			
			int currentIndex = GameData.instance.GetCharIndexInCurrentTeam (GD_Char.objectId);

			if (currentIndex <= 0) {
				SoundManager.instance.PlayUISFX (UISoundType.sfx_cancel_btn);
				return;
			}

			currentIndex--;

			string objectId = GameData.instance.GetCharObjectIdInCurrentTeam (currentIndex);

			GD_Char gd_char = GameData.instance.GetGDCharFromObjectId (objectId);

			GD_Char = gd_char;


			// In battle the selected object comes from the stage by CharId; elsewhere it comes
			// from the deck by objectId.
			if (_type == PopupCharInfoType.BattleChar) {
				CharSettingManager.instance.CurrentSelectChar = StageCharInfoManager.instance.FindCharObjByCharId (gd_char.CharId);
			} else {
				CharSettingManager.instance.CurrentSelectChar = CharSettingManager.instance.FindIndeckCharObj (objectId);
			}

			CheckUpgradeable ();

			// Rebuilds the detail panel if it was open, otherwise the upgrade panel, deactivating
			// it first so ShowCharUpgrade does not return early.
			if (charDetailObj.activeSelf) {
				ShowCharDetail ();
			} else {
				charUpgradeObj.GetComponent<CharUpgrade> ().DestroyCharUpgrade ();
				charUpgradeObj.SetActive (false);
				charUpgradeScrollBoxObj.SetActive (false);
				ShowCharUpgrade ();
			}

			// After stepping to index 0 there is no earlier character, so the arrow is dimmed.
			if (currentIndex <= 0) {
				PrevCharBtnObj.GetComponent<UIButton> ().normalSprite = "btn_page_arrow_d";
			}


			SoundManager.instance.PlayUISFX (UISoundType.sfx_normal_btn);


		} else {


			int currentIndex = CharSettingManager.instance.GetCurrentSortCharListIndexByCharId (GD_Char.CharId);

			if (currentIndex <= 0) {
				SoundManager.instance.PlayUISFX (UISoundType.sfx_cancel_btn);
				return;
			}

			currentIndex--;

			GD_Char gd_char = CharSettingManager.instance.GDCharList [currentIndex];

			GD_Char = gd_char;

			CharSettingManager.instance.CurrentSelectChar = CharSettingManager.instance.FindCharObjByCharId (gd_char.CharId);



			CheckUpgradeable ();

			if (charDetailObj.activeSelf) {
				ShowCharDetail ();

				// The sorted list can hold characters missing from GameData.charList. Those get no
				// detail buttons and no up sprite, and the owned case shows detail buttons only
				// for HasChar.
				if(GameData.instance.charList.Exists(x => x.objectId== GD_Char.objectId)){
					charInfoPivot.SetActive (true);
					newCharPivot.SetActive (false);
					transform.localScale = Vector3.one;
					TabBtns [1].gameObject.SetActive (true);

					if (_type == PopupCharInfoType.HasChar) {
						charDetailButtons.SetActive (true);
					}

					upSpriteObj.SetActive (true);
				} 
				else{
					charInfoPivot.SetActive (true);
					newCharPivot.SetActive (false);
					transform.localScale = Vector3.one;
					TabBtns [1].gameObject.SetActive (true);
					charDetailButtons.SetActive (false);
					upSpriteObj.SetActive (false);
				}
			} else {
				charUpgradeObj.GetComponent<CharUpgrade> ().DestroyCharUpgrade ();
				charUpgradeObj.SetActive (false);
				charUpgradeScrollBoxObj.SetActive (false);
				ShowCharUpgrade ();
			}

			if (currentIndex <= 0) {
				PrevCharBtnObj.GetComponent<UIButton> ().normalSprite = "btn_page_arrow_d";
			}

			SoundManager.instance.PlayUISFX (UISoundType.sfx_normal_btn);

		}
	}

	/// <summary>
	/// Mirrors OnPrevCharButtonClick, with the upper bound at Count - 1 of the team (excluding
	/// None) or of GDCharList. For example, with four team members, index 3 plays the cancel sound.
	/// </summary>
	public void OnNextCharButtonClick(){
		
		if (GameData.instance.IsCharInDeck (GD_Char.objectId)) {
			
			int currentIndex = GameData.instance.GetCharIndexInCurrentTeam (GD_Char.objectId);

			if (currentIndex >= GameData.instance.GetCurrentTeamExceptNone ().Count - 1) {
				SoundManager.instance.PlayUISFX (UISoundType.sfx_cancel_btn);
				return;
			}

			currentIndex++;

			string objectId = GameData.instance.GetCharObjectIdInCurrentTeam (currentIndex);

			GD_Char gd_char = GameData.instance.GetGDCharFromObjectId (objectId);

			GD_Char = gd_char;


			if (_type == PopupCharInfoType.BattleChar) {
				CharSettingManager.instance.CurrentSelectChar = StageCharInfoManager.instance.FindCharObjByCharId (gd_char.CharId);
			} else {
				CharSettingManager.instance.CurrentSelectChar = CharSettingManager.instance.FindIndeckCharObj (objectId);
			}

			CheckUpgradeable ();

			if (charDetailObj.activeSelf) {
				ShowCharDetail ();
			} else {
				charUpgradeObj.GetComponent<CharUpgrade> ().DestroyCharUpgrade ();
				charUpgradeObj.SetActive (false);
				charUpgradeScrollBoxObj.SetActive (false);
				ShowCharUpgrade ();
			}

			if (currentIndex >= GameData.instance.GetCurrentTeamExceptNone ().Count - 1) {
				NextCharBtnObj.GetComponent<UIButton> ().normalSprite = "btn_page_arrow_d";
			}

			SoundManager.instance.PlayUISFX (UISoundType.sfx_normal_btn);


		} else {

			int currentIndex = CharSettingManager.instance.GetCurrentSortCharListIndexByCharId (GD_Char.CharId);

			if (currentIndex >= CharSettingManager.instance.GDCharList.Count - 1) {
				SoundManager.instance.PlayUISFX (UISoundType.sfx_cancel_btn);
				return;
			}

			currentIndex++;

			GD_Char gd_char = CharSettingManager.instance.GDCharList [currentIndex];

			GD_Char = gd_char;

			CharSettingManager.instance.CurrentSelectChar = CharSettingManager.instance.FindCharObjByCharId (gd_char.CharId);


			CheckUpgradeable ();

			if (charDetailObj.activeSelf) {
				ShowCharDetail ();

				if(GameData.instance.charList.Exists(x => x.objectId== GD_Char.objectId)){
					charInfoPivot.SetActive (true);
					newCharPivot.SetActive (false);
					transform.localScale = Vector3.one;
					TabBtns [1].gameObject.SetActive (true);

					if (_type == PopupCharInfoType.HasChar) {
						charDetailButtons.SetActive (true);
					}

					upSpriteObj.SetActive (true);
				} 
				else{
					charInfoPivot.SetActive (true);
					newCharPivot.SetActive (false);
					transform.localScale = Vector3.one;
					TabBtns [1].gameObject.SetActive (true);
					charDetailButtons.SetActive (false);
					upSpriteObj.SetActive (false);
				}
			} else {
				charUpgradeObj.GetComponent<CharUpgrade> ().DestroyCharUpgrade ();
				charUpgradeObj.SetActive (false);
				charUpgradeScrollBoxObj.SetActive (false);
				ShowCharUpgrade ();
			}

			// Reaching the last entry of the sorted list dims the next arrow.
			if (currentIndex >= CharSettingManager.instance.GDCharList.Count - 1) {
				NextCharBtnObj.GetComponent<UIButton> ().normalSprite = "btn_page_arrow_d";
				SoundManager.instance.PlayUISFX (UISoundType.sfx_normal_btn);
				return;
			}
		}
	}

	/// <summary>
	/// Shown only for HasChar and BattleChar. It dims an arrow when the current index sits at
	/// either end of the list, the team or the sorted list, that navigation would use.
	/// </summary>
	public void SetMoveButton(){
		if (_type == PopupCharInfoType.HasChar || _type == PopupCharInfoType.BattleChar) {
			PrevCharBtnObj.SetActive (true);
			NextCharBtnObj.SetActive (true);

			if (GameData.instance.IsCharInDeck (GD_Char.objectId)) {

				int currentIndex = GameData.instance.GetCharIndexInCurrentTeam (GD_Char.objectId);

				if (currentIndex <= 0) {
					PrevCharBtnObj.GetComponent<UIButton> ().normalSprite = "btn_page_arrow_d";
				}

				if (currentIndex >= GameData.instance.GetCurrentTeamExceptNone ().Count - 1) {
					NextCharBtnObj.GetComponent<UIButton> ().normalSprite = "btn_page_arrow_d";
				}

			} else {

				int currentIndex = CharSettingManager.instance.GetCurrentSortCharListIndexByCharId (GD_Char.CharId);

				if (currentIndex <= 0) {
					PrevCharBtnObj.GetComponent<UIButton> ().normalSprite = "btn_page_arrow_d";
				}

				if (currentIndex >= CharSettingManager.instance.GDCharList.Count - 1) {
					NextCharBtnObj.GetComponent<UIButton> ().normalSprite = "btn_page_arrow_d";
				}

			}


		} else {
			PrevCharBtnObj.SetActive (false);
			NextCharBtnObj.SetActive (false);
		}
	}

	public void CloseCharInfo(){
		DestroyMe ();
	}

	/// <summary>
	/// The character must already be in GD_Char, since InitCharInfoDetails reads the property.
	/// </summary>
	public void SetGetNewChar(GD_Char gd_char){
		InitCharInfoDetails (gd_char);
	}


	/// <summary>
	/// With three queued characters, the first close drops element 0 and shows the second, and the
	/// next close shows the third. The close after that empties the list and calls DestroyMe. An
	/// empty queue closes at once.
	/// </summary>
	public void OnCloseButtonClick(){

		if (NewGetCharList.Count > 0) {
			NewGetCharList.RemoveAt (0);
			if (NewGetCharList.Count > 0) {
				GD_Char = NewGetCharList [0];
				SetGetNewChar (NewGetCharList [0]);
			} else {
				DestroyMe ();
			}
		} else {
			DestroyMe ();
		}
	}


	/// <summary>
	/// Team power is refreshed before closing, then the popup slides out and is marked inactive.
	/// Its panels are torn down, and the callback fires last with true.
	/// </summary>
	private void DestroyMe(){
        
        CharSettingManager.instance.UpdateTeamPower();

        CharDetail.instance.IsTalk = false;
		MyUtils.MoveToHidePosX (transform);

		NewGetCharList.Clear ();

		IsCharInfoManagerActive = false;

		RemoveCharInfo ();

		if (_callbackFunc != null) {
			_callbackFunc (true);
		}
	}



	/// <summary>
	/// Shows the ticker only for an owned character below the maximum transcend for its grade when
	/// one upgrade is affordable. Either evolve is possible, when the character is not yet evolved
	/// with enough enhance and total cash covering the evolve cost, or transcend is possible, with
	/// enough enhance for the current transcend and enough cash.
	/// </summary>
	public void CheckUpgradeable(){

		upgradeableTicker.enabled = false;

        CharInfo charInfo = CharTable.instance.GetCharInfo(GD_Char.CharId);

		bool isOwnChar = GameData.instance.charList.Exists (x => x.objectId == GD_Char.objectId);
		if (isOwnChar == false) {
			return;
		}

        if(GD_Char.Transcend >= CharSettingManager.instance.MaxTranscendByGrade(CharTable.instance.GetCharInfo(GD_Char.CharId).Grade)){
            return;
        }

		if (GD_Char.IsEvolve == false) {
            if(GD_Char.Enhance - CharSettingManager.instance.EvolveEnhanceByGrade(charInfo.Grade) >= 0){
                int cash = CharSettingManager.instance.EvolveCachByGrade(charInfo.Grade);
                if (GameData.instance.GetTotalCash() - cash >= 0)
                {
                    upgradeableTicker.enabled = true;
                    return;
                }
            }
		}


		// The test inside does not depend on i. For example, with a maximum of 3 and Transcend 1,
		// the first true case is i = 1. The result equals one check made while Transcend is below
		// the maximum.
		for (int i = 0; i < CharSettingManager.instance.MaxTranscendByGrade (CharTable.instance.GetCharInfo (GD_Char.CharId).Grade); i++) {
			if (GD_Char.Transcend < (i + 1)) {
				if (GD_Char.Enhance - CharSettingManager.instance.TranscendEnhanceByTransend (GD_Char.Transcend, charInfo.Grade) >= 0) {
                    int cash = CharSettingManager.instance.TranscendCashByGrade(charInfo.Grade, GD_Char);
                    if (GameData.instance.GetTotalCash() - cash >= 0)
                    {
                        upgradeableTicker.enabled = true;
                        return;
                    }
                }
			}
		}
	}












	#region onButtonClick
	/// <summary>
	/// Closes directly without walking the queue; DestroyMe clears any characters still queued.
	/// </summary>
	public void OnNewCharOkButtonClick(){
		DestroyMe ();
	}

	#endregion


}
