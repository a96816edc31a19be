/*
 * Fills one reward-ticket widget: the ticket grade picks one of six coin sprites, and the reward
 * amount goes into the count label. SetCharTicket writes a plain "x{amount}" count.
 * SetCharTicketFromInfo formats the amount with a localized UIShop string chosen by grade: tickets
 * 1 to 3 share one text, and 4, 5 and 6 each have their own. Both methods reuse one StringBuilder
 * and set its length to zero after every read, so each later Append starts from an empty buffer.
 */
using System.Text;
using UnityEngine;

public class CharTicket : MonoBehaviour
{
	public UISprite gradeSprite;

	public UILabel countLabel;

	/// <summary>
	/// Shared scratch buffer. Every use ends with Length = 0 so the next Append or AppendFormat
	/// picks up no leftover text.
	/// </summary>
	private StringBuilder _sb = new StringBuilder();

	public void SetCharTicket(RewardListItem info)
	{
		// A reward type outside the six ticket grades matches no case, so the sprite keeps
		// whatever it showed before and only the count is rewritten.
		switch (info.RewardType)
		{
		case RewardType.CharGradeFixTicket1:
			gradeSprite.spriteName = _sb.Append("ico_unit_coin_01").ToString();
			_sb.Length = 0;
			break;
		case RewardType.CharGradeFixTicket2:
			gradeSprite.spriteName = _sb.Append("ico_unit_coin_02").ToString();
			_sb.Length = 0;
			break;
		case RewardType.CharGradeFixTicket3:
			gradeSprite.spriteName = _sb.Append("ico_unit_coin_03").ToString();
			_sb.Length = 0;
			break;
		case RewardType.CharGradeFixTicket4:
			gradeSprite.spriteName = _sb.Append("ico_unit_coin_04").ToString();
			_sb.Length = 0;
			break;
		case RewardType.CharGradeFixTicket5:
			gradeSprite.spriteName = _sb.Append("ico_unit_coin_05").ToString();
			_sb.Length = 0;
			break;
		case RewardType.CharGradeFixTicket6:
			gradeSprite.spriteName = _sb.Append("ico_unit_coin_06").ToString();
			_sb.Length = 0;
			break;
		}
		// A RewardValue of 3 gives "x3".
		countLabel.text = _sb.AppendFormat("x{0}", info.RewardValue).ToString();
		_sb.Length = 0;
	}

	public void SetCharTicketFromInfo(RewardListItem info)
	{
		string text = string.Empty;
		switch (info.RewardType)
		{
		case RewardType.CharGradeFixTicket1:
			gradeSprite.spriteName = _sb.Append("ico_unit_coin_01").ToString();
			_sb.Length = 0;
			text = "SHOP_CHEST_INFO_LBL_NormalChar";
			break;
		case RewardType.CharGradeFixTicket2:
			gradeSprite.spriteName = _sb.Append("ico_unit_coin_02").ToString();
			_sb.Length = 0;
			text = "SHOP_CHEST_INFO_LBL_NormalChar";
			break;
		case RewardType.CharGradeFixTicket3:
			gradeSprite.spriteName = _sb.Append("ico_unit_coin_03").ToString();
			_sb.Length = 0;
			text = "SHOP_CHEST_INFO_LBL_NormalChar";
			break;
		case RewardType.CharGradeFixTicket4:
			gradeSprite.spriteName = _sb.Append("ico_unit_coin_04").ToString();
			_sb.Length = 0;
			text = "SHOP_CHEST_INFO_LBL_RareChar";
			break;
		case RewardType.CharGradeFixTicket5:
			gradeSprite.spriteName = _sb.Append("ico_unit_coin_05").ToString();
			_sb.Length = 0;
			text = "SHOP_CHEST_INFO_LBL_EpicChar";
			break;
		case RewardType.CharGradeFixTicket6:
			gradeSprite.spriteName = _sb.Append("ico_unit_coin_06").ToString();
			_sb.Length = 0;
			text = "SHOP_CHEST_INFO_LBL_LegendChar";
			break;
		}
		// The localized string is the format and the amount is argument 0. For ticket 4 this fills
		// the RareChar text with RewardValue.
		countLabel.text = _sb.AppendFormat(Language.Get(text, "UIShop"), info.RewardValue).ToString();
		_sb.Length = 0;
	}
}
