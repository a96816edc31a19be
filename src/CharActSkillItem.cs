using System.Text;
using UnityEngine;

/// <summary>
/// Caption that shows a unit's active skill description next to its unit item.
/// </summary>
public class CharActSkillItem : MonoBehaviour
{
	public UILabel actSkillLabel;

	public UISprite bgSprite;

	public CharItem charA;

	private StringBuilder _sb = new StringBuilder();

	public void SetCharActSkillItem(GD_Char gd_char)
	{
		CharInfo charInfo = CharTable.instance.GetCharInfo(gd_char.CharId);
		SkillInfo skillInfo = new SkillInfo();
		SkillTable.instance.GetSkillInfo(MyStrings.GetAnimCharId(charInfo.CharId), out skillInfo);
		// The description text is looked up by the unit's anim id under the "SkillDesc" key, filled
		// with the skill's values as CharDetail fills it: a zero is empty, others without sign.
		object[] skillValues = skillInfo.SkillItemList.ConvertAll(x => (object)(x.SkillValue == 0 ? string.Empty : System.Math.Abs(x.SkillValue).ToString())).ToArray();
		this.actSkillLabel.text = _sb.AppendFormat(Language.Get(MyStrings.GetAnimCharId(charInfo.CharId), "SkillDesc"), skillValues).ToString();
		_sb.Length = 0;
		this.charA.SetHaveCharItem(gd_char, false);
	}
}
