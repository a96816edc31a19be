/*
 * Fills a small character card from a GD_Char: face, tribe, class, attack type, grade frames,
 * population and MP cost. SetCharMiniItem stores the character and its table info first, because
 * CheckNeedMp and the GD_Char property depend on them. The MP cost is the base MP reduced by a
 * percentage. That percentage adds up team evolve and transcend buffs plus the character's own
 * buffs, and is capped at the common table maximum.
 */
using System.Text;
using UnityEngine;

public class CharMiniItem : MonoBehaviour
{
	public UISprite bgSprite;

	public UISprite faceSprite;

	public UISprite faceBgSprite;

	public UILabel unitCountLabel;

	public UILabel mpLabel;

	public UISprite typeSprite;

	public UISprite typeBgSprite;

	private GD_Char _gd_char;

	public CharInfo charInfo;

	private int _needMp;

	public UISprite atkTypeSprite;

	public UISprite starSprite;

	public UISprite charTypeSprite;

	private StringBuilder _sb = new StringBuilder();

	public GD_Char GD_Char
	{
		get
		{
			return this._gd_char;
		}
		set
		{
			this._gd_char = value;
		}
	}

	public int NeedMp
	{
		get
		{
			return this._needMp;
		}
		set
		{
			this._needMp = value;
		}
	}

	/// <summary>
	/// Must run before CheckNeedMp, which reads charInfo and GD_Char.
	/// </summary>
	public void SetCharMiniItem(GD_Char gd_char)
	{
		this._gd_char = gd_char;
		this.charInfo = CharTable.instance.GetCharInfo(gd_char.CharId);
		// The face sprite ends in "_2" for evolved characters and "_1" otherwise.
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
		this.typeBgSprite.spriteName = this._sb.AppendFormat("img_class_bg_{0}", this.charInfo.CharType.ToString()).ToString();
		this._sb.Length = 0;
		if (this.charInfo.AtkType == AtkType.Physical)
		{
			this.atkTypeSprite.spriteName = "ico_stat_atk";
		}
		else if (this.charInfo.AtkType == AtkType.Magic)
		{
			this.atkTypeSprite.spriteName = "ico_stat_magic_atk";
		}
		// Grade is appended after "0", so grade 3 gives "img_frame_class_mini_03".
		this.bgSprite.spriteName = this._sb.AppendFormat("img_frame_class_mini_0{0}", this.charInfo.Grade).ToString();
		this._sb.Length = 0;
		this.faceBgSprite.spriteName = this._sb.AppendFormat("img_frame_bg_0{0}", this.charInfo.Grade).ToString();
		this._sb.Length = 0;
		this.starSprite.spriteName = this._sb.AppendFormat("img_stargrade_0{0}", this.charInfo.Grade).ToString();
		this._sb.Length = 0;
		this.charTypeSprite.spriteName = this.GetCharTypeSpriteName(this.charInfo.CharType);
		this.NeedMp = this.CheckNeedMp();
		// Clamped so the label never shows a negative cost.
		if (this.NeedMp < 0)
		{
			this.NeedMp = 0;
		}
		this.mpLabel.text = this.NeedMp.ToString();
		this.unitCountLabel.text = this.charInfo.Population.ToString();
	}

	public string GetCharTypeSpriteName(CharType type)
	{
		return "img_class_" + type;
	}

	/// <summary>
	/// Sums CharMp buffs as percentages: team evolve and transcend lists always count, and the
	/// character's own buffs targeting itself count only when it is evolved.
	/// </summary>
	public int CheckNeedMp()
	{
		int result = 0;
		AllyBuffInfo allyBuffInfo = GameMaster.instance.GetAllyBuffInfo(GameData.instance.userInfo.UserId, BuffTeamType.StageTeam);
		double num = 0.0;
		for (int i = 0; i < allyBuffInfo.evolveBuffInfoList.Count; i++)
		{
			if (allyBuffInfo.evolveBuffInfoList[i].BuffType == BuffType.CharMp)
			{
				num += (double)allyBuffInfo.evolveBuffInfoList[i].BuffValue;
			}
		}
		for (int j = 0; j < allyBuffInfo.transcendBuffInfoList.Count; j++)
		{
			if (allyBuffInfo.transcendBuffInfoList[j].BuffType == BuffType.CharMp)
			{
				num += (double)allyBuffInfo.transcendBuffInfoList[j].BuffValue;
			}
		}
		if (this.GD_Char.IsEvolve)
		{
			for (int k = 0; k < this.charInfo.AbilityBuffInfoList.Count; k++)
			{
				if (this.charInfo.AbilityBuffInfoList[k].BuffTarget == TargetType.Me && this.charInfo.AbilityBuffInfoList[k].BuffType == BuffType.CharMp)
				{
					num += (double)this.charInfo.AbilityBuffInfoList[k].BuffValue;
				}
			}
			// Only the first Transcend levels count; Transcend 2 adds levels 0 and 1.
			if (this.GD_Char.Transcend > 0)
			{
				for (int l = 0; l < this.charInfo.TranscendBuffInfoList.Count; l++)
				{
					if (l >= this.GD_Char.Transcend)
					{
						break;
					}
					for (int m = 0; m < this.charInfo.TranscendBuffInfoList[l].BuffInfoList.Count; m++)
					{
						BuffInfo buffInfo = this.charInfo.TranscendBuffInfoList[l].BuffInfoList[m];
						if (buffInfo.BuffTarget == TargetType.Me && buffInfo.BuffType == BuffType.CharMp)
						{
							num += (double)buffInfo.BuffValue;
						}
					}
				}
			}
		}
		if (num >= (double)CommonTable.instance.MaxCharMp)
		{
			num = (double)CommonTable.instance.MaxCharMp;
		}
		// The result is truncated: MP 100 with 12.5 percent gives 87.5, which becomes 87.
		result = (int)((int)this.charInfo.MP - (int)this.charInfo.MP * num * 0.01);
		return result;
	}
}
