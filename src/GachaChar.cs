/*
 * Fills one gacha result card with a character's sprite, id, attack, HP and grade. The character
 * and its table CharInfo are kept for other code to read.
 */
using System.Text;
using UnityEngine;

public class GachaChar : MonoBehaviour
{
    public UISprite charSprite;
    public UILabel nameLabel;
    public UILabel AtkLabel;
    public UILabel hpLabel;
    public UILabel gradeLabel;

    private GD_Char _gd_char_r;
    private CharInfo _charInfo;
    private StringBuilder _sb = new StringBuilder();

    public GD_Char GD_Char_r
    {
        get
        {
            return _gd_char_r;
        }
        set
        {
            _gd_char_r = value;
        }
    }
    public CharInfo CharInfo_r
    {
        get
        {
            return _charInfo;
        }
        set
        {
            _charInfo = value;
        }
    }

    public void SetGacharChar(GD_Char gd_char)
    {
        GD_Char_r = gd_char;
        CharInfo_r = CharTable.instance.GetCharInfo(gd_char.CharId);

        // The sprite name is the character's atlas id followed by _2 when evolved or _1 otherwise,
        // as in "X_2".
        charSprite.spriteName = _sb.AppendFormat("{0}_{1}", MyStrings.GetCharAtlasCharId(CharInfo_r.CharId), CharInfo_r.IsEvolve == true ? 2 : 1).ToString();
        _sb.Length = 0;
        // The name label shows the raw CharId, not a localized name.
        nameLabel.text = GD_Char_r.CharId;
        AtkLabel.text = CharInfo_r.Atk.ToString();
        hpLabel.text = CharInfo_r.Hp.ToString();
        gradeLabel.text = CharInfo_r.Grade.ToString();
    }
}
