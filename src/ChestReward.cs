/*
 * Shows a character won from a chest with its count; a value of 2 shows as "x2".
 */
using System.Text;
using UnityEngine;

public class ChestReward : MonoBehaviour
{
	public CharItem getCharItem;

	public UILabel rewardLabel;

	private StringBuilder _sb = new StringBuilder();

	public void SetChestCharReward(GD_Char gd_char, int value)
	{
		getCharItem.SetHaveCharItem(gd_char, true);
		rewardLabel.text = _sb.AppendFormat("x{0}", value).ToString();
		_sb.Length = 0;
	}
}
