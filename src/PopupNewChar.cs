using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Announces a hero the player has just got. Heroes that arrive while one is showing wait in turn;
/// each close answers its own caller and shows the next.
/// </summary>
public class PopupNewChar : MonoBehaviour
{
    public static PopupNewChar instance;

    public CharItem charItem;
    public UILabel titleLabel;
    public UILabel nameLabel;
    public UILabel descLabel;
    public UILabel touchInfoLabel;

    private struct NewCharEntry
    {
        public GD_Char gd_char;
        public Action<bool> callback;
    }

    /// <summary>
    /// The head is the hero on screen.
    /// </summary>
    private Queue<NewCharEntry> _newCharQueue = new Queue<NewCharEntry>();

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void InitPopupNewChar(GD_Char gd_char, Action<bool> callback)
    {
        _newCharQueue.Enqueue(new NewCharEntry { gd_char = gd_char, callback = callback });

        if (_newCharQueue.Count == 1)
        {
            ShowNewChar(gd_char);
        }
    }

    void ShowNewChar(GD_Char gd_char)
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_newchar);

        titleLabel.text = Language.Get(MyUIStrings.MS_NEWCHAR_TITLE, "UIUnit");
        nameLabel.text = Language.Get(gd_char.CharId, "CharName");
        descLabel.text = Language.Get(MyUIStrings.NEWCHAR_Desc, "UIUnit");
        touchInfoLabel.text = Language.Get(MyUIStrings.NEWCHAR_TouchInfo, "UIUnit");

        charItem.SetHaveCharItem(gd_char, true);
    }

    public void OnCloseButtonClick()
    {
        if (_newCharQueue.Count == 0)
        {
            gameObject.SetActive(false);
            return;
        }

        NewCharEntry entry = _newCharQueue.Dequeue();

        if (_newCharQueue.Count > 0)
        {
            ShowNewChar(_newCharQueue.Peek().gd_char);
        }
        else
        {
            gameObject.SetActive(false);
        }

        if (entry.callback != null)
        {
            entry.callback(true);
        }
    }
}
