using System.Text;
using UnityEngine;

/// <summary>
/// Small card of an enemy a stage sends: portrait, grade frame, tribe, level and a mark for an
/// enemy not met before; a tap shows its details.
/// </summary>
public class CharMiniEnemyItem : MonoBehaviour
{
	public UISprite bgSprite;

	public UISprite faceSprite;

	public UISprite faceBgSprite;

	public UISprite typeSprite;

	public UISprite starSprite;

	public UILabel levelLabel;

	public UISprite newSprite;

	private GD_Char _gd_char;

	public CharInfo charInfo;

	private StringBuilder _sb = new StringBuilder();

	public void SetCharMiniItem(GD_Char gd_char)
	{
		this._gd_char = gd_char;
		this.charInfo = CharTable.instance.GetCharInfo(gd_char.CharId);

		this.faceSprite.spriteName = this._sb.AppendFormat("{0}_{1}", MyStrings.GetCharAtlasCharId(this.charInfo.CharId), (!this.charInfo.IsEvolve) ? "1" : "2").ToString();
		this._sb.Length = 0;
		switch (this.charInfo.Tribe)
		{
		case Tribe.Heaven:
			this.typeSprite.spriteName = "ico_heaven";
			break;
		case Tribe.Middle:
			this.typeSprite.spriteName = "ico_middle";
			break;
		case Tribe.Devil:
			this.typeSprite.spriteName = "ico_devil";
			break;
		}
		this.bgSprite.spriteName = this._sb.AppendFormat("img_frame_class_mini_0{0}", this.charInfo.Grade).ToString();
		this._sb.Length = 0;
		this.faceBgSprite.spriteName = this._sb.AppendFormat("img_frame_bg_0{0}", this.charInfo.Grade).ToString();
		this._sb.Length = 0;
		this.starSprite.spriteName = this._sb.AppendFormat("img_stargrade_0{0}", this.charInfo.Grade).ToString();
		this._sb.Length = 0;

		this.levelLabel.text = this._sb.AppendFormat("Lv.{0}", gd_char.Level).ToString();
		this._sb.Length = 0;

		// Enemies still in NewEnemyList have not been seen in a stage yet.
		this.newSprite.enabled = GameData.instance.userInfo.NewEnemyList.Exists(x => x == this.charInfo.CharId);
	}

	public void OnShowCharInfo()
	{
		SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

		PopupManager.instance.ShowCharInfoManager(this.charInfo.IsBoss ? PopupCharInfoType.BossEnemyChar : PopupCharInfoType.EnemyChar,
			this._gd_char,
			delegate(bool bRc)
			{
			});
	}
}
