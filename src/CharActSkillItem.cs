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
		// The description text is looked up by the unit's anim id under the "SkillDesc" key.
		this.actSkillLabel.text = Language.Get(MyStrings.GetAnimCharId(charInfo.CharId), "SkillDesc");
		this.charA.SetHaveCharItem(gd_char, false);
	}
}
