/*
 * Fills the description of a character chest from its shop entry. The chest id picks a box sprite
 * and a localized name, and the gold range is shown as "min~max". Each reward in the list feeds
 * one CharTicket widget, and widgets whose reward type is zero are hidden.
 */
using System.Text;
using UnityEngine;

public class ChestBoxDescItem : MonoBehaviour
{
	public UILabel nameLabel;

	public CharTicket[] charTickets;

	public UISprite chestBoxSprite;

	public UILabel goldLabel;

	private StringBuilder _sb = new StringBuilder();

	public void SetChestBoxDescItem(ChestShopInfo info)
	{
		string text = string.Empty;
		// Enum.Parse throws an ArgumentException if ChestShopId is not an ItemType name. Other
		// ItemType values match no case and leave the sprite unchanged.
		switch ((ItemType)System.Enum.Parse(typeof(ItemType), info.ChestShopId))
		{
		case ItemType.NormalCharChest:
			chestBoxSprite.spriteName = _sb.Append("img_treasure_box_01").ToString();
			_sb.Length = 0;
			text = "SHOP_CHEST_INFO_LBL_NormalChest";
			break;
		case ItemType.RareCharChest:
			chestBoxSprite.spriteName = _sb.Append("img_treasure_box_02").ToString();
			_sb.Length = 0;
			text = "SHOP_CHEST_INFO_LBL_RareChest";
			break;
		case ItemType.EpicCharChest:
			chestBoxSprite.spriteName = _sb.Append("img_treasure_box_03").ToString();
			_sb.Length = 0;
			text = "SHOP_CHEST_INFO_LBL_EpicChest";
			break;
		case ItemType.LegendCharChest:
			chestBoxSprite.spriteName = _sb.Append("img_treasure_box_04").ToString();
			_sb.Length = 0;
			text = "SHOP_CHEST_INFO_LBL_LegendChest";
			break;
		}
		nameLabel.text = Language.Get(text, "UIShop");
		// Min 100 and max 500 show as "100~500".
		goldLabel.text = _sb.AppendFormat("{0}~{1}", info.MinRewardGold, info.MaxRewardGold).ToString();
		_sb.Length = 0;
		// Runs up to index Count - 2, so charTickets needs at least Count - 1 slots.
		for (int i = 0; i < info.RewardList.Count - 1; i++)
		{
			if (info.RewardList[i].RewardType != 0)
			{
				charTickets[i].gameObject.SetActive(true);
				charTickets[i].SetCharTicketFromInfo(info.RewardList[i]);
			}
			else
			{
				charTickets[i].gameObject.SetActive(false);
			}
		}
	}
}
