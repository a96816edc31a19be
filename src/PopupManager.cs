/*
 * Tracks which popup windows are open, opens each popup panel and message box, and decides what
 * the Escape (Android back) key does. Every Show method activates a panel, or finds a tagged
 * message box, pushes a StackPopupItem, and then initialises the panel with a completion callback.
 * That callback pops the stack before passing the result on, so the stack matches what is on
 * screen as long as each panel invokes its callback once when it closes. Update reads the top of
 * the stack on Escape, but first handles the tutorial, battle pause and stage-result screens in a
 * fixed priority order. Static message-box helpers reach the live manager through the static
 * instance; with no instance they still show the box but leave the stack alone.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class PopupManager : MonoBehaviour
{
    /// <summary>
    /// Singleton reference. Only the first PopupManager to run Awake assigns it, and later ones
    /// leave it unchanged. The static helpers test it before pushing or popping, so they still work
    /// before any manager exists.
    /// </summary>
    public static PopupManager instance;
    /// <summary>
    /// Parent that ShowLoading reattaches the loading overlay under, so the overlay follows the UI
    /// camera.
    /// </summary>
    public Transform uiCameraTr;
    /// <summary>
    /// Loading overlay. While it is active in the hierarchy, Update ignores Escape for every case
    /// checked after the stage-result screens.
    /// </summary>
    public GameObject popupLoading;
    public GameObject popupAdminModePrefab;
    public bool isShowingMsgPopup;

    private StringBuilder _sb;
    /// <summary>
    /// True while the lobby quit confirmation is open. Update sets it just before showing the box,
    /// and it is cleared either by the box's callback or when Escape closes the top popup.
    /// </summary>
    private bool _isShowingQuitMsgBox;

    /// <summary>
    /// The top is the most recently opened popup, and Escape always targets it. Items with isRoot
    /// set mark the boundary that PopToNearestRoot unwinds to. The field initialiser creates it
    /// before Awake, so pushes from other scripts never hit a null stack.
    /// </summary>
    private Stack<StackPopupItem> _popupStack = new Stack<StackPopupItem>();
    /// <summary>
    /// Scene-assigned panels. Each has one Show method that activates it and calls its component
    /// without a null check, so an unassigned reference throws when that Show method runs.
    /// </summary>
    public GameObject settingManagerObj;
    public GameObject charSettingManagerObj;
    public GameObject charInfoManagerObj;
    public GameObject popupNewCharObj;
    public GameObject shopManagerObj;
    public GameObject shopManager_MoneyObj;
    public GameObject shopManager_PackageObj;
    public GameObject shopManager_ChestObj;
    public GameObject dailyRewardManagerObj;
    public GameObject missionManagerObj;
    public GameObject laboratoryManagerObj;
    public GameObject stageInfoManager;
    public GameObject stageCharInfoManager;
    public GameObject getChestCharsObj;
    public GameObject popupAdLabBuffLevelUpObj;
    public GameObject popupCampLevelUpDescObj;
    public GameObject popupCharGetInfoObj;
    public GameObject popupStarInfoObj;
    public GameObject popupCrossPromotionObj;
    public GameObject popupCestBoxDescObj;
    public GameObject velrovoMoreGamesObj;
    public GameObject velrovoCrossPromotionObj;
    public GameObject popupGDPR_velrovoObj;
    public GameObject popupInquire;
    public GameObject popupLanguage;
    public GameObject popupHelp;

    /// <summary>
    /// The first manager to wake becomes the instance. The StringBuilder is created only once and
    /// emptied, so a repeated Awake does not reallocate it.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        if (_sb == null)
        {
            _sb = new StringBuilder();
        }

        _sb.Length = 0;
    }

    /// <summary>
    /// Empties the stack when the scene starts, so anything pushed before this object's Start runs
    /// is discarded.
    /// </summary>
    void Start()
    {
        ClearPopupStack();
    }

    /// <summary>
    /// Runs every frame but returns at once unless Escape went down this frame. The checks below
    /// run in priority order, and the first one that applies handles the key and returns, so at
    /// most one action happens per press.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) == false)
            return;
        // 튜토리얼
        if (MenuManager.instance.tutorialManagerObj.activeSelf)
        {
            //적진을 원래 위치로
            if (MenuManager.instance.tutorialManagerObj.GetComponent<TutorialManager>().enemyCamp != null)
            {
                // Moves the enemy camp back to the position the tutorial stored, before the
                // tutorial object is hidden.
                MenuManager.instance.tutorialManagerObj.GetComponent<TutorialManager>().enemyCamp.transform.position =
                    MenuManager.instance.tutorialManagerObj.GetComponent<TutorialManager>().EnemyCampOrgPos;
            }

            // Escape during the tutorial ends it. It sets the IsTutorial flag, hides the auto
            // button, clears the loading flag, pauses the stage and hides the tutorial, all
            // without touching the popup stack.
            GameData.instance.userInfo.IsTutorial = true;
            PuzzleManager.instance.autoButton.SetActive(false);
            PuzzleManager.instance.IsLoading = false;
            PuzzleManager.instance.StagePause();
            MenuManager.instance.tutorialManagerObj.SetActive(false);
            return;
        }

        // While the battle scene warp object is active, Escape is ignored completely. The operator
        // bool check also covers a destroyed or missing instance.
        if (BattleSceneWarp.instance && BattleSceneWarp.instance.gameObject.activeInHierarchy)
        {
            return;
        }

        // In an unfinished battle outside slow motion, the first Escape pauses the stage.
        if (!BattleManager.instance.IsBattleDone && !PuzzleManager.instance.IsCameraSlowMotion && !PuzzleManager.instance.IsPause)
        {
            PuzzleManager.instance.StagePause();
            return;
        }

        // A second Escape in the same battle releases the pause. If the pause came from the
        // new-enemy info, or the camera is in slow motion, neither branch matches and the press
        // falls through to the result-screen and stack handling below. Example: battle running, so
        // press one pauses and press two resumes.
        if (!BattleManager.instance.IsBattleDone && !PuzzleManager.instance.IsCameraSlowMotion && PuzzleManager.instance.IsPause && !PuzzleManager.instance.IsNewEnemyInfoPause)
        {
            PuzzleManager.instance.ReleaseStagePause();
            return;
        }

        // Stage clear screen. If the stage character panel is open, Escape first closes the
        // character info and character setting sub-panels if they are active. It then hides the
        // clear screen, closes the stage character panel, returns to the menu and shows stage
        // info.
        if (PuzzleManager.instance.stageClearInfoObj.activeSelf)
        {
            if (stageCharInfoManager.activeSelf)
            {
                if (charInfoManagerObj.GetComponent<CharInfoManager>().IsCharInfoManagerActive)
                {
                    charInfoManagerObj.GetComponent<CharInfoManager>().CloseCharInfo();
                }

                if (charSettingManagerObj.GetComponent<CharSettingManager>().IsCharSettingManagerActive)
                {
                    charSettingManagerObj.GetComponent<CharSettingManager>().CloseCharSetting();
                }

                PuzzleManager.instance.stageClearInfoObj.SetActive(false);
                stageCharInfoManager.GetComponent<StageCharInfoManager>().OnCloseButtonClick();
                PuzzleManager.instance.stageClearInfoObj.GetComponent<StageClearInfo>().GoMenu();
                MenuManager.instance.ShowStageInfo();
                return;
            }
            // These two cases apply only when no popup is stacked. Otherwise the press falls
            // through to the stack handling, which closes the top popup instead.
            if (_popupStack.Count <= 0)
            {
                //stageInfo 보고 있으면 OnShowNextStageInfo
                if (PuzzleManager.instance.stageClearInfoObj.GetComponent<StageClearInfo>().clearInfoObj.activeSelf)
                {
                    if (!stageCharInfoManager.activeSelf)
                    {
                        // On the clear-info view, Escape moves on to the next stage's info.
                        PuzzleManager.instance.stageClearInfoObj.GetComponent<StageClearInfo>().OnShowNextStageInfo();
                        return;
                    }
                    else
                    {
                        PuzzleManager.instance.stageClearInfoObj.SetActive(false);
                        stageCharInfoManager.GetComponent<StageCharInfoManager>().OnCloseButtonClick();
                        PuzzleManager.instance.stageClearInfoObj.GetComponent<StageClearInfo>().GoMenu();
                        MenuManager.instance.ShowStageInfo();
                        return;
                    }
                }
                //reward 보고 있으면 
                if (PuzzleManager.instance.stageClearInfoObj.GetComponent<StageClearInfo>().clearRewardObj.activeSelf)
                {
                    // On the reward view, Escape swaps back to the clear-info view instead of
                    // leaving the screen.
                    PuzzleManager.instance.stageClearInfoObj.GetComponent<StageClearInfo>().clearRewardObj.SetActive(false);
                    PuzzleManager.instance.stageClearInfoObj.GetComponent<StageClearInfo>().clearInfoObj.SetActive(true);
                    return;
                }
            }
        }

        // The stage fail screen follows the same close sequence, but leaves through
        // StageFailInfo.OnGoMenuButtonClick.
        if (PuzzleManager.instance.stageFailInfoObj.activeSelf)
        {
            if (stageCharInfoManager.activeSelf)
            {
                if (charInfoManagerObj.GetComponent<CharInfoManager>().IsCharInfoManagerActive)
                {
                    charInfoManagerObj.GetComponent<CharInfoManager>().CloseCharInfo();
                }

                if (charSettingManagerObj.GetComponent<CharSettingManager>().IsCharSettingManagerActive)
                {
                    charSettingManagerObj.GetComponent<CharSettingManager>().CloseCharSetting();
                }

                // Hiding the result screen comes first, then the stage character panel closes,
                // then the menu transition runs, and stage info is shown last.
                PuzzleManager.instance.stageFailInfoObj.SetActive(false);
                stageCharInfoManager.GetComponent<StageCharInfoManager>().OnCloseButtonClick();
                PuzzleManager.instance.stageFailInfoObj.GetComponent<StageFailInfo>().OnGoMenuButtonClick();
                MenuManager.instance.ShowStageInfo();
                return;
            }

            if (_popupStack.Count <= 0)
            {
                if (!stageCharInfoManager.activeSelf)
                {
                    PuzzleManager.instance.stageClearInfoObj.GetComponent<StageClearInfo>().OnShowNextStageInfo();
                    return;
                }
                else
                {
                    PuzzleManager.instance.stageFailInfoObj.SetActive(false);
                    stageCharInfoManager.GetComponent<StageCharInfoManager>().OnCloseButtonClick();
                    PuzzleManager.instance.stageFailInfoObj.GetComponent<StageFailInfo>().OnGoMenuButtonClick();
                    MenuManager.instance.ShowStageInfo();
                    return;
                }
            }
        }

        // The first-fail screen uses the same pattern again, leaving through
        // StageFirstFailInfo.OnGoMenuButtonClick.
        if (PuzzleManager.instance.stageFirstFailInfoObj.activeSelf)
        {
            if (stageCharInfoManager.activeSelf)
            {
                if (charInfoManagerObj.GetComponent<CharInfoManager>().IsCharInfoManagerActive)
                {
                    charInfoManagerObj.GetComponent<CharInfoManager>().CloseCharInfo();
                }

                if (charSettingManagerObj.GetComponent<CharSettingManager>().IsCharSettingManagerActive)
                {
                    charSettingManagerObj.GetComponent<CharSettingManager>().CloseCharSetting();
                }

                PuzzleManager.instance.stageFirstFailInfoObj.SetActive(false);
                stageCharInfoManager.GetComponent<StageCharInfoManager>().OnCloseButtonClick();
                PuzzleManager.instance.stageFirstFailInfoObj.GetComponent<StageFirstFailInfo>().OnGoMenuButtonClick();
                MenuManager.instance.ShowStageInfo();
                return;
            }

            if (_popupStack.Count <= 0)
            {
                if (!stageCharInfoManager.activeSelf)
                {
                    PuzzleManager.instance.stageClearInfoObj.GetComponent<StageClearInfo>().OnShowNextStageInfo();
                    return;
                }
                else
                {
                    PuzzleManager.instance.stageFirstFailInfoObj.SetActive(false);
                    stageCharInfoManager.GetComponent<StageCharInfoManager>().OnCloseButtonClick();
                    PuzzleManager.instance.stageFirstFailInfoObj.GetComponent<StageFirstFailInfo>().OnGoMenuButtonClick();
                    MenuManager.instance.ShowStageInfo();
                    return;
                }
            }
        }

        // This check sits after the stage-result handling, so those screens still react to Escape
        // while the loading overlay is showing, but stacked popups and the quit box do not.
        if (popupLoading.activeInHierarchy)
        {
            return;
        }

        // Closes the top popup by sending it OnCloseButtonClick. DontRequireReceiver keeps an
        // object without that method from logging an error.
        if (_popupStack.Count > 0)
        {
            DumpPopupStack();
            // Peek, not Pop: the entry is removed only when the panel's own completion callback
            // calls PopPopupStack. A destroyed object compares equal to null, so nothing is sent
            // for it and its entry stays on the stack.
            StackPopupItem item = _popupStack.Peek();
            if (item.go != null)
            {
                item.go.SendMessage("OnCloseButtonClick", SendMessageOptions.DontRequireReceiver);
                // When the quit confirmation is the top entry, this press closes it, so the flag
                // is reset here as well.
                if (_isShowingQuitMsgBox)
                {
                    _isShowingQuitMsgBox = false;
                }
            }
        }
        else
        {
            // With nothing stacked, Escape asks whether to quit, but only in the menu. The battle
            // manager must exist because the yes branch writes to it.
            if (BattleManager.instance == null)
                return;

            if (!MenuManager.instance.IsMenu)
                return;

            // The red-button box pushes itself onto the stack, so a further Escape while it is
            // open closes it through the branch above rather than opening a second box.
            _isShowingQuitMsgBox = true;
            string msgTitle = Language.Get("MS_TITLE_Normal", "UICommon");
            string msgDesc = Language.Get("LOBBY_EXIT_DESC", "UILobby");
            string yesString = Language.Get("BTN_Yes", "UICommon");
            // Background music is paused while the quit question is up and resumed in the callback
            // if the player declines.
            SoundManager.instance.PauseBgm();
            ShowPopupMsgBoxRedButton(msgTitle, msgDesc, null, true, false, yesString, bRc =>
            {
                _isShowingQuitMsgBox = false;
                if (bRc)
                {
                    // On yes, the battle is marked done and PPManager is flushed before
                    // Application.Quit is called.
                    BattleManager.instance.IsBattleDone = true;
                    PPManager.Flush();
                    Application.Quit();
                }
                else
                {
                    // On no, lobby music resumes only if the game is still in the menu at the
                    // moment the box closes.
                    if (MenuManager.instance.IsMenu)
                    {
                        SoundManager.instance.ResumeBgm(BgmType.Lobby);
                    }
                }
            });
        }
    }

    /// <summary>
    /// Returns the live stack, not a copy, so a caller that pushes or pops through it changes what
    /// Escape will close.
    /// </summary>
    public Stack<StackPopupItem> GetPopupStack()
    {
        return _popupStack;
    }

    /// <summary>
    /// An optional UI sound plays before the push, and none skips the sound. Duplicates are
    /// allowed: pushing the same object twice gives two entries.
    /// </summary>
    public void PushPopupStack(StackPopupItem item, UISoundType sound = UISoundType.none)
    {
        if (sound != UISoundType.none)
        {
            SoundManager.instance.PlayUISFX(sound);
        }
        _popupStack.Push(item);
    }

    /// <summary>
    /// An empty stack makes this a no-op, and the sound is skipped too, so the sound plays only
    /// when an entry is actually removed.
    /// </summary>
    public void PopPopupStack(UISoundType sound = UISoundType.none)
    {
        if (_popupStack.Count > 0)
        {
            if (sound != UISoundType.none)
            {
                SoundManager.instance.PlayUISFX(sound);
            }
            _popupStack.Pop();
        }
    }

    public void ClearPopupStack()
    {
        _popupStack.Clear();
    }

    /// <summary>
    /// True only when the stack is empty. It does not look at any item's isRoot flag.
    /// </summary>
    public bool IsRootPopup()
    {
        if (_popupStack.Count == 0) return true;
        return false;
    }

    public void DumpPopupStack()
    {
        _sb.Length = 0;
        _sb.Append("DumpPopupStack: ");

        foreach (StackPopupItem item in _popupStack)
        {
            _sb.AppendFormat(", {0}", item.go.name);
        }

        _sb.Length = 0;
    }

    /// <summary>
    /// Walks the stack from the top down, which is how Stack enumerates, counting entries until the
    /// first one with isRoot set. Example, top to bottom [C, B, A(root)]: the count is 2 and the
    /// root is A, so passing C pops C and B and leaves A on top, while passing A pops only one
    /// entry (C). With no root entry, rootGo stays null and the count is the whole stack, so a live
    /// go pops everything. go must not be null, because Equals is called on it.
    /// </summary>
    public void PopToNearestRoot(GameObject go, bool noCloseSound = false)
    {
        int stackCount = 0;
        int stackRootCount = 0;
        GameObject rootGo = null;
        foreach (StackPopupItem item in _popupStack)
        {
            if (item.isRoot)
            {
                rootGo = item.go;
                break;
            }

            stackRootCount++;
        }

        if (go.Equals(rootGo))
        {
            if (noCloseSound)
            {
                PopPopupStack(UISoundType.none);
            }
            else
            {
                PopPopupStack(UISoundType.none);
            }

            return;
        }

        for (int i = 0; i < stackRootCount; i++)
        {
            if (noCloseSound)
            {
                PopPopupStack(UISoundType.none);
            }
            else
            {
                PopPopupStack(UISoundType.none);
            }
        }
    }

    /// <summary>
    /// Matches by object name, not by reference, so a different object with the same name counts as
    /// present. It stops at the first match and returns false on an empty stack.
    /// </summary>
    public bool IsExistInPopupStack(GameObject go)
    {
        bool isExist = false;
        foreach (StackPopupItem item in _popupStack)
        {
            if (item.go.name.Equals(go.name))
            {
                isExist = true;
                break;
            }
        }
        return isExist;
    }

    /// <summary>
    /// Does nothing when no overlay is assigned. Assigning transform.parent keeps the world
    /// position, so the local rotation and position are reset afterwards to centre the overlay on
    /// the camera, and its first child is zeroed too. This requires the overlay to have at least
    /// one child.
    /// </summary>
    public void ShowLoading()
    {
        if (popupLoading != null)
        {
            popupLoading.SetActive(true);
            popupLoading.transform.parent = uiCameraTr;
            popupLoading.transform.localRotation = Quaternion.Euler(Vector3.zero);
            popupLoading.transform.localPosition = Vector3.zero;
            popupLoading.transform.GetChild(0).localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Deactivates the overlay. Once it is inactive, Update again handles Escape for the stack and
    /// the quit box.
    /// </summary>
    public void HideLoading()
    {
        popupLoading.SetActive(false);
    }

    public void ShowPoupAdminMode()
    {
    }

    /// <summary>
    /// FindGameObjectWithTag returns only an active object with the "MsgBox" tag. If there is none,
    /// nothing is shown, nothing is pushed and the callback never runs. Scale and position are
    /// reset so the box appears at full size in the centre.
    /// </summary>
    public static void ShowPopupMsgBox(MsgBoxTitleType titleType, string desc1, string desc2, bool isEscapeClose, PopupMsgBoxType type, bool alreadyBBCode, Action<bool> callback, string yesString = null, string noString = null)
    {
        GameObject go = GameObject.FindGameObjectWithTag("MsgBox");
        if (go)
        {
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            // The box is pushed before Init, so an Escape pressed while it is open targets this
            // box.
            if (instance)
            {
                StackPopupItem item = new StackPopupItem
                {
                    go = go,
                    isRoot = false
                };
                instance.PushPopupStack(item);
            }

            PopupMsgBox msgBox = go.GetComponentInChildren<PopupMsgBox>();

            // The title comes from titleType: Notice, Alert and Error each map to their own key,
            // and any other value leaves the title empty.
            string title = string.Empty;
            if (titleType == MsgBoxTitleType.Notice)
            {
                title = Language.Get("MS_TITLE_Normal", "UICommon");
            }
            else if (titleType == MsgBoxTitleType.Alert)
            {
                title = Language.Get("MS_TITLE_Alert", "UICommon");
            }
            else if (titleType == MsgBoxTitleType.Error)
            {
                title = Language.Get("MS_TITLE_Error", "UICommon");
            }
            // The wrapper pops the stack before invoking the caller's callback, so a popup the
            // caller opens from inside the callback lands on top of a clean stack. callback is
            // invoked directly and must not be null.
            msgBox.Init(title, desc1, desc2, isEscapeClose, type, alreadyBBCode, bRc =>
            {
                if (instance)
                {
                    instance.PopPopupStack();
                }
                callback.Invoke(bRc);
            }, yesString, noString);
        }
    }

    /// <summary>
    /// Same flow as the overload above, but the caller supplies the title text, and the button
    /// labels are always passed as null.
    /// </summary>
    public static void ShowPopupMsgBox(string title, string desc1, string desc2, bool isEscapeClose, PopupMsgBoxType type, bool alreadyBBCode, Action<bool> callback)
    {
        GameObject go = GameObject.FindGameObjectWithTag("MsgBox");
        if (go)
        {
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            if (instance)
            {
                StackPopupItem item = new StackPopupItem
                {
                    go = go,
                    isRoot = false
                };
                instance.PushPopupStack(item);
            }

            PopupMsgBox msgBox = go.GetComponentInChildren<PopupMsgBox>();
            msgBox.Init(title, desc1, desc2, isEscapeClose, type, alreadyBBCode, bRc =>
            {
                if (instance)
                {
                    instance.PopPopupStack();
                }
                callback.Invoke(bRc);
            }, null, null);
        }
    }

    /// <summary>
    /// Red-button variant found by the "MsgBoxRedButton" tag. The caller supplies the label for the
    /// red button, and Update uses this variant for the quit confirmation.
    /// </summary>
    public static void ShowPopupMsgBoxRedButton(string title, string desc1, string desc2, bool isEscapeClose, bool alreadyBBCode, string redButtonTitle, Action<bool> callback)
    {
        GameObject go = GameObject.FindGameObjectWithTag("MsgBoxRedButton");
        if (go)
        {
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            if (instance)
            {
                StackPopupItem item = new StackPopupItem
                {
                    go = go,
                    isRoot = false
                };
                instance.PushPopupStack(item);
            }

            PopupMsgBoxRedButton msgBox = go.GetComponentInChildren<PopupMsgBoxRedButton>();
            msgBox.Init(title, desc1, desc2, isEscapeClose, alreadyBBCode, redButtonTitle, bRc =>
            {
                if (instance)
                {
                    instance.PopPopupStack();
                }

                callback.Invoke(bRc);
            });
        }
    }

    /// <summary>
    /// Closes the red-button box through its own OnCloseButtonClick only if it is active in the
    /// hierarchy. Any stack pop is left to that close path, not done here.
    /// </summary>
    public static void HideShowPopupMsgBoxRedButton()
    {
        GameObject go = GameObject.FindGameObjectWithTag("MsgBoxRedButton");
        if (go && go.activeInHierarchy)
        {
            PopupMsgBoxRedButton msgBoxRedButton = go.GetComponentInChildren<PopupMsgBoxRedButton>();
            if (msgBoxRedButton != null)
            {
                msgBoxRedButton.OnCloseButtonClick();
            }
        }
    }

    /// <summary>
    /// Network variant found by the "NetworkMsgBox" tag. It has no alreadyBBCode option and follows
    /// the same push, init and pop-then-callback order.
    /// </summary>
    public static void ShowPopupNetworkMsgBox(string title, string desc1, string desc2, bool isEscapeClose, PopupMsgBoxType type, Action<bool> callback)
    {
        GameObject go = GameObject.FindGameObjectWithTag("NetworkMsgBox");
        if (go)
        {
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            if (instance)
            {
                StackPopupItem item = new StackPopupItem
                {
                    go = go,
                    isRoot = false
                };
                instance.PushPopupStack(item);
            }

            PopupNetworkMsgBox msgBox = go.GetComponentInChildren<PopupNetworkMsgBox>();
            msgBox.Init(title, desc1, desc2, isEscapeClose, type, bRc =>
            {
                if (instance)
                {
                    instance.PopPopupStack();
                }
                callback.Invoke(bRc);
            });
        }
    }

    /// <summary>
    /// The "ErrMsgBox" object carries a PopupMsgBox component, and alreadyBBCode is always false
    /// here.
    /// </summary>
    public static void ShowPopupErrMsgBox(string title, string desc1, string desc2, bool isEscapeClose, PopupMsgBoxType type, Action<bool> callback)
    {
        GameObject go = GameObject.FindGameObjectWithTag("ErrMsgBox");
        if (go)
        {
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            if (instance)
            {
                StackPopupItem item = new StackPopupItem
                {
                    go = go,
                    isRoot = false
                };
                instance.PushPopupStack(item);
            }

            PopupMsgBox msgBox = go.GetComponentInChildren<PopupMsgBox>();
            msgBox.Init(title, desc1, desc2, isEscapeClose, type, false, bRc =>
            {
                if (instance)
                {
                    instance.PopPopupStack();
                }
                callback.Invoke(bRc);
            }, null, null);
        }
    }

    /// <summary>
    /// One-button notice whose result is ignored, so closing it only pops the stack.
    /// </summary>
    public static void ShowPopupMsgBoxCashNotEnough()
    {
        string desc = Language.Get("MyUIStrings.PU_MSG_NC_DESC", "UICommon");
        ShowPopupMsgBox(MsgBoxTitleType.Notice, desc, null, true, PopupMsgBoxType.oneButton, false, bRc =>
        {
        }, null, null);
    }

    /// <summary>
    /// Same as the notice above, with a different description key.
    /// </summary>
    public static void ShowPopupMsgBoxOrbNotEnough()
    {
        string desc = Language.Get("MyUIStrings.PU_MSG_NO_DESC", "UICommon");
        ShowPopupMsgBox(MsgBoxTitleType.Notice, desc, null, true, PopupMsgBoxType.oneButton, false, bRc =>
            {
            }
            , null, null);
    }

    // 서버 config 파일 받아오기 실패 했을 경우 띄워주는 팝업
    public static void ShowPopupMsgBoxErrorServerGetConfig(Action callback)
    {
        // Alert-titled one-button box that uses the two strings as desc1 and desc2. The caller's
        // callback runs after the box closes, whichever button closed it.
        string title = Language.Get("MyUIStrings.PU_MC_DESC_Main", "UICommon");
        string desc = Language.Get("MyUIStrings.PU_MC_DESC_sub", "UICommon");
        ShowPopupMsgBox(MsgBoxTitleType.Alert, title, desc, true, PopupMsgBoxType.oneButton, false, bRc =>
        {
            callback();
        }, null, null);
    }

    //서버 점검 팝업
    public static void ShowPopupMsgBoxServerMaintenance(Action callback)
    {
        // Uses the explicit-title overload, so the title comes from a language key rather than
        // from a MsgBoxTitleType.
        string title = Language.Get("MyUIStrings.PU_MC_TITLE", "UICommon");
        string desc_main = Language.Get("MyUIStrings.PU_MC_DESC_Main", "UICommon");
        string desc_sub = Language.Get("MyUIStrings.PU_MC_DESC_sub", "UICommon");

        ShowPopupMsgBox(title, desc_main, desc_sub, true, PopupMsgBoxType.oneButton, false, bRc =>
        {
            callback();
        });
    }

    //새로운 버젼 존재 이동 팝업 
    public static void ShowPopupMsgBoxNewVersionExist(Action callback)
    {
        // Same explicit-title form. The caller's parameterless callback runs once the box closes,
        // ignoring the bool result.
        string title = Language.Get("MyUIStrings.PU_UD_TITLE", "UICommon");
        string desc_main = Language.Get("MyUIStrings.PU_UD_DESC_Main", "UICommon");
        string desc_sub = Language.Get("MyUIStrings.PU_UD_DESC_Sub", "UICommon");

        ShowPopupMsgBox(title, desc_main, desc_sub, true, PopupMsgBoxType.oneButton, false, bRc =>
        {
            callback();
        });
    }

    /// <summary>
    /// Two-button notice whose yes/no result is passed to the caller.
    /// </summary>
    public static void ShowPopupMsgBoxGuestCantBuyIAP(Action<bool> callback)
    {
        string desc = string.Empty;

        desc = Language.Get("MyUIStrings.BTN_GuestPurchase_Desc_aos", "UICommon");

        ShowPopupMsgBox(MsgBoxTitleType.Notice, desc, null, true, PopupMsgBoxType.twoButton, false, bRc =>
        {
            callback(bRc);
        }, null, null);
    }

    /// <summary>
    /// One-button notice with an empty callback, so the only effect of closing it is the stack pop.
    /// </summary>
    public static void ShowPopupInternetUnconnection()
    {
        string desc = Language.Get("MS_DESC_INTERNET_NEED", "UICommon");
        ShowPopupMsgBox(MsgBoxTitleType.Notice, desc, null, true, PopupMsgBoxType.oneButton, false, bRc =>
        {
        }, null, null);
    }

    /// <summary>
    /// Pattern shared by every panel opener below: activate the panel, push it as a non-root entry,
    /// then initialise it with a callback that pops before forwarding the result. Opening the same
    /// panel again while it is already open pushes a second entry.
    /// </summary>
    public void ShowSettingManager(Action<bool> callback)
    {
        settingManagerObj.SetActive(true);

        StackPopupItem item = new StackPopupItem
        {
            go = settingManagerObj,
            isRoot = false
        };
        PushPopupStack(item);

        settingManagerObj.GetComponent<SettingManager>().InitSetting(bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        });
    }

    /// <summary>
    /// Update closes this panel through IsCharSettingManagerActive and CloseCharSetting when Escape
    /// leaves a stage-result screen.
    /// </summary>
    public void ShowCharSettingManager(Action<bool> callback)
    {
        charSettingManagerObj.SetActive(true);

        StackPopupItem item = new StackPopupItem
        {
            go = charSettingManagerObj,
            isRoot = false
        };
        PushPopupStack(item);

        charSettingManagerObj.GetComponent<CharSettingManager>().InitShowChars(bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        });
    }

    /// <summary>
    /// The panel type and the character data are passed straight to InitCharInfo, ahead of the
    /// completion callback.
    /// </summary>
    public void ShowCharInfoManager(PopupCharInfoType type, GD_Char gd_char, Action<bool> callback)
    {
        charInfoManagerObj.SetActive(true);

        StackPopupItem item = new StackPopupItem
        {
            go = charInfoManagerObj,
            isRoot = false
        };
        PushPopupStack(item);

        charInfoManagerObj.GetComponent<CharInfoManager>().InitCharInfo(type, gd_char, bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        });
    }

    /// <summary>
    /// The character to announce goes to InitPopupNewChar together with the close callback.
    /// </summary>
    public void ShowPopupNewChar(GD_Char gd_char, Action<bool> callback)
    {
        popupNewCharObj.SetActive(true);

        StackPopupItem item = new StackPopupItem
        {
            go = popupNewCharObj,
            isRoot = false
        };
        PushPopupStack(item);

        popupNewCharObj.GetComponent<PopupNewChar>().InitPopupNewChar(gd_char, bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        });
    }

    /// <summary>
    /// The tab type is forwarded to InitShop. Unlike the three shop variants below, this opener
    /// plays no button sound itself.
    /// </summary>
    public void ShowShopManager(ShopTabType type, Action<bool> callback)
    {
        shopManagerObj.SetActive(true);

        StackPopupItem item = new StackPopupItem
        {
            go = shopManagerObj,
            isRoot = false
        };
        PushPopupStack(item);
        shopManagerObj.GetComponent<ShopManager>().InitShop(type, bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        });
    }

    /// <summary>
    /// The money, package and chest shop openers each play the normal button sound before
    /// activating, so a caller should not play it again.
    /// </summary>
    public void ShowShopManager_Money(ShopTabType type, Action<bool> callback)
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        shopManager_MoneyObj.SetActive(true);

        StackPopupItem item = new StackPopupItem
        {
            go = shopManager_MoneyObj,
            isRoot = false
        };
        PushPopupStack(item);

        shopManager_MoneyObj.GetComponent<ShopManager_Money>().InitShop(type, bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        });
    }

    public void ShowShopManager_Package(ShopTabType type, Action<bool> callback)
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        shopManager_PackageObj.SetActive(true);

        StackPopupItem item = new StackPopupItem
        {
            go = shopManager_PackageObj,
            isRoot = false
        };
        PushPopupStack(item);

        shopManager_PackageObj.GetComponent<ShopManager_Package>().InitShop(type, bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        });
    }

    /// <summary>
    /// Chest shop. Same sound-then-open order as the money and package shops.
    /// </summary>
    public void ShowShopManager_Chest(ShopTabType type, Action<bool> callback)
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        shopManager_ChestObj.SetActive(true);

        StackPopupItem item = new StackPopupItem
        {
            go = shopManager_ChestObj,
            isRoot = false
        };
        PushPopupStack(item);

        shopManager_ChestObj.GetComponent<ShopManager_Chest>().InitShop(type, bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        });
    }

    /// <summary>
    /// No arguments beyond the callback; the stack handling is identical to the other panels.
    /// </summary>
    public void ShowDailyRewardManager(Action<bool> callback)
    {
        dailyRewardManagerObj.SetActive(true);

        StackPopupItem item = new StackPopupItem
        {
            go = dailyRewardManagerObj,
            isRoot = false
        };
        PushPopupStack(item);

        dailyRewardManagerObj.GetComponent<DailyRewardManager>().InitDailyReward(bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        });
    }

    /// <summary>
    /// The component is MissionManager_P, and its InitMission receives the close callback.
    /// </summary>
    public void ShowMissionManager(Action<bool> callback)
    {
        missionManagerObj.SetActive(true);

        StackPopupItem item = new StackPopupItem
        {
            go = missionManagerObj,
            isRoot = false
        };
        PushPopupStack(item);
        missionManagerObj.GetComponent<MissionManager_P>().InitMission(bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        });
    }

    /// <summary>
    /// type defaults to Battle and is passed after the callback, the reverse of most openers here.
    /// </summary>
    public void ShowLaboratoryManager(Action<bool> callback, PopupLaboratoryType type = PopupLaboratoryType.Battle)
    {
        laboratoryManagerObj.SetActive(true);

        StackPopupItem item = new StackPopupItem
        {
            go = laboratoryManagerObj,
            isRoot = false
        };
        PushPopupStack(item);

        laboratoryManagerObj.GetComponent<LaboratoryManager>().InitLaboratory(bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        }, type);
    }

    /// <summary>
    /// Uses the same stageInfoManager object that Update checks indirectly through
    /// MenuManager.ShowStageInfo when leaving result screens.
    /// </summary>
    public void ShowStageInfoManager(Action<bool> callback)
    {
        stageInfoManager.SetActive(true);

        StackPopupItem item = new StackPopupItem
        {
            go = stageInfoManager,
            isRoot = false
        };
        PushPopupStack(item);

        stageInfoManager.GetComponent<StageInfoManager>().InitStageInfo(bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        });
    }

    /// <summary>
    /// Stage character panel. Update checks whether it is active to decide how Escape leaves a
    /// stage-result screen.
    /// </summary>
    public void ShowStageCharInfoManager(Action<bool> callback)
    {
        stageCharInfoManager.SetActive(true);

        StackPopupItem item = new StackPopupItem
        {
            go = stageCharInfoManager,
            isRoot = false
        };
        PushPopupStack(item);

        stageCharInfoManager.GetComponent<StageCharInfoManager>().InitStageCharInfo(bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        });
    }

    /// <summary>
    /// The chest shop item is passed to InitGetChestChars before the close callback.
    /// </summary>
    public void ShowGetChestChars(ChestShopItem chestShopItem, Action<bool> callback)
    {
        getChestCharsObj.SetActive(true);

        StackPopupItem item = new StackPopupItem
        {
            go = getChestCharsObj,
            isRoot = false
        };
        PushPopupStack(item);

        getChestCharsObj.GetComponent<GetChestChars>().InitGetChestChar(chestShopItem, bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        });
    }

    /// <summary>
    /// The lab object passed in goes unchanged to the popup's Init, ahead of the callback.
    /// </summary>
    public void ShowPopupAdLabBuffLevelUpObj(GameObject labObj, Action<bool> callback)
    {
        popupAdLabBuffLevelUpObj.SetActive(true);

        StackPopupItem item = new StackPopupItem
        {
            go = popupAdLabBuffLevelUpObj,
            isRoot = false
        };
        PushPopupStack(item);

        popupAdLabBuffLevelUpObj.GetComponent<PopupAdLabBuffLevelUp>().Init(labObj, bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        });
    }

    public void ShowpopupCampLevelUpDescObj(Action<bool> callback)
    {
        popupCampLevelUpDescObj.SetActive(true);

        StackPopupItem item = new StackPopupItem
        {
            go = popupCampLevelUpDescObj,
            isRoot = false
        };
        PushPopupStack(item);

        popupCampLevelUpDescObj.GetComponent<PopupCampLevelUpDesc>().Init(bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        });
    }

    /// <summary>
    /// The character info is forwarded to the popup's Init, ahead of the callback.
    /// </summary>
    public void ShowPopupCharGetInfo(CharInfo charInfo, Action<bool> callback)
    {
        popupCharGetInfoObj.SetActive(true);

        StackPopupItem item = new StackPopupItem
        {
            go = popupCharGetInfoObj,
            isRoot = false
        };
        PushPopupStack(item);

        popupCharGetInfoObj.GetComponent<PopupCharGetInfo>().Init(charInfo, bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        });
    }

    public void ShowpopupStarInfoObj(Action<bool> callback)
    {
        popupStarInfoObj.SetActive(true);

        StackPopupItem item = new StackPopupItem
        {
            go = popupStarInfoObj,
            isRoot = false
        };
        PushPopupStack(item);

        popupStarInfoObj.GetComponent<PopupStarInfo>().Init(bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        });
    }

    public void ShowPopupCrossPromotion(Action<bool> callback)
    {
        popupCrossPromotionObj.SetActive(true);
        StackPopupItem item = new StackPopupItem
        {
            go = popupCrossPromotionObj,
            isRoot = false
        };
        PushPopupStack(item);

        popupCrossPromotionObj.GetComponent<PopupCrossPromotion>().Init(bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        });
    }

    /// <summary>
    /// The chest box info type is passed after the callback, as in the laboratory opener.
    /// </summary>
    public void ShowpopupChestBoxDescObj(Action<bool> callback, ChestBoxInfoType type)
    {
        popupCestBoxDescObj.SetActive(true);

        StackPopupItem item = new StackPopupItem
        {
            go = popupCestBoxDescObj,
            isRoot = false
        };
        PushPopupStack(item);

        popupCestBoxDescObj.GetComponent<PopupChestBoxDesc>().Init(bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        }, type);
    }

    /// <summary>
    /// Opens the more-games panel through its own Init with the usual pop-then-forward callback.
    /// </summary>
    public void ShowMeltatixMoreGames(Action<bool> callback)
    {
        velrovoMoreGamesObj.SetActive(true);

        StackPopupItem item = new StackPopupItem
        {
            go = velrovoMoreGamesObj,
            isRoot = false
        };
        PushPopupStack(item);

        velrovoMoreGamesObj.GetComponent<MeltatixMoreGames>().Init(bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        });
    }

    public void ShowVelrovoCrossPromotion(Action<bool> callback)
    {
        velrovoCrossPromotionObj.SetActive(true);

        StackPopupItem item = new StackPopupItem
        {
            go = velrovoCrossPromotionObj,
            isRoot = false
        };
        PushPopupStack(item);

        velrovoCrossPromotionObj.GetComponent<VelrovoCrossPromotion>().Init(bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        });
    }

    /// <summary>
    /// The GDPR popup type is passed before the callback.
    /// </summary>
    public void ShowPopupGDPR_velrovo(GDPRPopupType type, Action<bool> callback)
    {
        popupGDPR_velrovoObj.SetActive(true);
        StackPopupItem item = new StackPopupItem
        {
            go = popupGDPR_velrovoObj,
            isRoot = false
        };
        PushPopupStack(item);

        popupGDPR_velrovoObj.GetComponent<PopupGDPR_velrovo>().Init(type, bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        });
    }

    /// <summary>
    /// Same activate, push and init order; the inquiry panel's result is forwarded unchanged.
    /// </summary>
    public void ShowPopupInquire(Action<bool> callback)
    {
        popupInquire.SetActive(true);
        StackPopupItem item = new StackPopupItem
        {
            go = popupInquire,
            isRoot = false
        };
        PushPopupStack(item);

        popupInquire.GetComponent<PopupInquire>().Init(bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        });
    }

    /// <summary>
    /// Language selection panel. Its result is forwarded after the entry is popped.
    /// </summary>
    public void ShowPopupLanguage(Action<bool> callback)
    {
        popupLanguage.SetActive(true);
        StackPopupItem item = new StackPopupItem
        {
            go = popupLanguage,
            isRoot = false
        };
        PushPopupStack(item);

        popupLanguage.GetComponent<PopupLanguage>().Init(bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        });
    }

    /// <summary>
    /// Help panel, opened with the same pattern as the other panels.
    /// </summary>
    public void ShowPopupHelp(Action<bool> callback)
    {
        popupHelp.SetActive(true);
        StackPopupItem item = new StackPopupItem
        {
            go = popupHelp,
            isRoot = false
        };
        PushPopupStack(item);

        popupHelp.GetComponent<PopupHelp>().Init(bRc =>
        {
            PopPopupStack();
            callback.Invoke(bRc);
        });
    }
}
