using UnityEngine;

/// <summary>
/// A difficulty tab of the stage select (StageInfoManager.difficultyTabButtons): a coloured tab
/// that can be locked. Selecting it shows the stages of its difficulty.
/// </summary>
public class ColorTabBtn : MonoBehaviour
{
    public DifficultyType difficultyType;

    public UISprite tabSprite;
    public UILabel tabLabel;
    public UISprite lockSprite;

    public Color selectColor = Color.white;
    public Color unselectColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    private bool _isLock = false;
    public bool IsLock
    {
        get
        {
            return _isLock;
        }
        set
        {
            _isLock = value;
        }
    }

    /// <summary>
    /// Marks this tab open and the other difficulty tabs closed, then shows its difficulty's
    /// chapter. Without isForce, pressing the difficulty already shown does nothing; the lock is
    /// checked by the button handler, not here, as StageInfoManager selects before it locks.
    /// </summary>
    public void SelectTab(bool isForce, bool isButtonSound)
    {
        StageInfoManager stageInfoManager = StageInfoManager.instance;

        if (!isForce && stageInfoManager.CurrDifficultyType == difficultyType)
        {
            return;
        }

        for (int i = 0; i < stageInfoManager.difficultyTabButtons.Length; i++)
        {
            stageInfoManager.difficultyTabButtons[i].SetSelect(stageInfoManager.difficultyTabButtons[i] == this);
        }

        if (isButtonSound)
        {
            SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        }

        stageInfoManager.ChangeStageDifficuity(difficultyType);
    }

    void SetSelect(bool isSelect)
    {
        if (isSelect)
        {
            tabSprite.color = selectColor;
            CommonData.ChangeLabel(tabLabel, LabelSize.Normal, LabelType.TabPoint, true);
        }
        else
        {
            tabSprite.color = unselectColor;
            CommonData.ChangeLabel(tabLabel, LabelSize.Normal, LabelType.TabNormal, true);
        }
    }

    public void OnTabButtonClick()
    {
        if (IsLock)
        {
            SoundManager.instance.PlayUISFX(UISoundType.sfx_cancel_btn);
            return;
        }

        SelectTab(false, true);
    }
}
