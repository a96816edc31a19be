using UnityEngine;

/// <summary>
/// One slot background of the hero screen's deck. Slots past the team's slot count are locked.
/// While a hero waits to join the deck (CharDetail's use button), tapping a free slot adds it.
/// </summary>
public class InDeckCharBg : MonoBehaviour
{
    public UISprite lockSprite;
    public UISprite selectPointSprite;

    private int _index;

    private bool _isLock;
    public bool IsLock
    {
        get { return _isLock; }
        set { _isLock = value; }
    }

    public void InitInDeckCharBg(int index)
    {
        _index = index;
        // The slots are copies of one object; each takes its index in its name to be told apart.
        gameObject.name = "InDeckCharBg" + index;
        IsLock = index >= CommonTable.instance.MaxTeamCharSlotCount;

        lockSprite.gameObject.SetActive(IsLock);
        selectPointSprite.gameObject.SetActive(false);
    }

    /// <summary>
    /// A tap outside the joining mode, on a locked slot, or on a slot a hero already holds does
    /// nothing; a hero in a slot takes the tap itself (CharItem.SelectChar).
    /// </summary>
    public void OnClick()
    {
        if (CharSettingManager.instance.IsUseRelease == false)
            return;

        if (IsLock)
        {
            SoundManager.instance.PlayUISFX(UISoundType.sfx_cancel_btn);
            return;
        }

        if (_index < GameData.instance.GetCurrentTeamExceptNone().Count)
            return;

        // The selection markers go off as they do when a hero is swapped in.
        for (int i = 0; i < CharSettingManager.instance.deckCharsGrid.GetChildList().Count; i++)
        {
            CharSettingManager.instance.deckCharsGrid.GetChild(i).GetComponent<CharItem>().selectSprite.gameObject.SetActive(false);
        }

        for (int i = 0; i < CharSettingManager.instance.deckCharsBgGrid.GetChildList().Count; i++)
        {
            CharSettingManager.instance.deckCharsBgGrid.GetChild(i).GetComponent<InDeckCharBg>().selectPointSprite.gameObject.SetActive(false);
        }

        // The hero joins at the end of the team, whichever free slot was tapped.
        GameData.instance.userInfo.Team1.Add(CharSettingManager.instance.CurrentSelectChar.GetComponent<CharItem>().GD_Char_r.objectId);

        // 덱 버프 정보 갱신
        GameMaster.instance.UpdateAllyBuffInfoList();

        CharSettingManager.instance.IsUseRelease = false;
        CharSettingManager.instance.CurrentSelectChar = null;

        CharSettingManager.instance.DestroyDeckChar();
        CharSettingManager.instance.ShowDeckChar();

        CharSettingManager.instance.DestroyChars();
        CharSettingManager.instance.ShowChars();

        SoundManager.instance.PlayUISFX(UISoundType.sfx_slot_mount);
        SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.DeckSetting);
    }
}
