using UnityEngine;

/// <summary>
/// A hero of the team in the stage's team view; its CharItem is the card, and a tap opens the
/// hero's details where it can be grown before the battle.
/// </summary>
public class StageDeckCharItem : MonoBehaviour
{
	public CharItem charItem;

	public void SetStageDeckCharItem(GD_Char gd_char)
	{
		charItem.SetHaveCharItem(gd_char);
	}

	/// <summary>
	/// The card becomes the current selection, so growing the hero refreshes this item.
	/// </summary>
	public void OnSelectChar()
	{
		CharSettingManager.instance.CurrentSelectChar = charItem.gameObject;

		PopupManager.instance.ShowCharInfoManager(PopupCharInfoType.BattleChar, charItem.GD_Char_r, (bool bRc) =>
		{
		});
	}
}
