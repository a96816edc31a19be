/*
 * A yes/no dialog with a red confirm button that carries a title from the caller, while the other
 * button reads the localized No. Init fills the texts and shows the panel at depth and sorting
 * order 260. When isEscapeClose is set, it also remembers the current parent and moves the dialog
 * under the UI camera of the main or title popup manager. The red button reports true, and cancel
 * or close report false to the callback after the panel is hidden.
 */
using System;
using System.Text;

using UnityEngine;
using Stopwatch = System.Diagnostics.Stopwatch;

using UnityEngine.SceneManagement;

public class PopupMsgBoxRedButton : MonoBehaviour 
{
    System.Action<bool> _callbackFunc;
	
    public UILabel titleLabel;
    public UILabel descLabel;
    public UILabel redButtonLabel;
    public UILabel cancelButtonLabel;

    public UIPanel uiPanel;

    StringBuilder _sb;

    Transform originParent;

    bool _isOk = true;

    void Awake()
    {
        cancelButtonLabel.text = Language.Get("BTN_No", "UICommon");
    }

    public void Init(string title, string desc1, string desc2, bool isEscapeClose, bool alreadyBBCode, string redButtonTitle, System.Action<bool> callback)
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        }

        this.uiPanel.gameObject.SetActive(true);

        _callbackFunc = callback;

        if (_sb == null)
        {
            _sb = new StringBuilder();
        }

        _sb.Length = 0;

        // Starts as false, so the stored choice is cancel until the red button is pressed.
        _isOk = false;

        redButtonLabel.text = redButtonTitle;

        titleLabel.text = title;
        if (desc2 == null)
        {
            descLabel.text = desc1;
        }
        else
        {
            descLabel.text = _sb.AppendFormat("{0}\n{1}", desc1, desc2).ToString();
            _sb.Length = 0;
        }

        if (isEscapeClose)
        {
            originParent = transform.parent;

            // scMain uses the main popup manager's camera, and any other scene uses the title one.
            if (SceneManager.GetActiveScene().name == "scMain")
            {
                this.transform.parent = PopupManager.instance.uiCameraTr;
            }
            else
            {
                this.transform.parent = PopupManagerForTitle.instance.uiCameraTr;
            }
            // Rotation and position are zeroed so the dialog sits at the camera's origin after
            // reparenting.
            this.transform.localRotation = Quaternion.Euler(Vector3.zero);
            this.transform.localPosition = Vector3.zero;
        }

        // Both values are set so the dialog draws above panels with a lower depth or order.
        this.uiPanel.depth = 260;
        this.uiPanel.sortingOrder = 260;
    }
	
    public void OnCloseButtonClick()
    {
        OnCancelButtonClick();
    }

    public void OnRedButtonClick()
    {
        _isOk = true;
        DestroyMe();
    }

    public void OnCancelButtonClick()
    {
        _isOk = false;
        DestroyMe();
    }
	
	public void OnVelrovoMoreGameButtonClick()
	{
        // Uses the same scene split as Init: the menu manager in scMain and the utility's URL
        // opener elsewhere.
        if(SceneManager.GetActiveScene().name == "scMain")
        {
		    MenuManager.instance.ShowVelrovoMoreGames();
        }
        else
        {
            Singleton<MyVelrovoUtils>.Instance.OpenMoreGameURL();
        }
	}

    void DestroyMe()
    {
        // The saved parent, if any, is restored only in scMain with a landscape battle camera; otherwise
        // the dialog stays under its current parent.
        if (originParent != null && SceneManager.GetActiveScene().name == "scMain" && BattleCamera.instance.IsLandscape)
        {
            this.transform.parent = originParent;
        }

        this.uiPanel.gameObject.SetActive(false);

        // Last, so a callback that shows the next message in this box keeps it shown.
        if (_callbackFunc != null)
        {
            _callbackFunc.Invoke(_isOk);
        }
    }
}
