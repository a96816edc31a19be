/*
 * Shows a singleton panel with two text views of one character's stats. SetDetailDechChar resets
 * the scroll view, then asks statUtils for the character's stats in the CharDetails context and in
 * the StageBattle context. Each set goes into its own label, so the two can be compared.
 */
using System;
using System.Text;
using UnityEngine;

public class DetailDeckChar : MonoBehaviour
{
    public static DetailDeckChar instance = null;

    public UILabel detailLabel1;
    public UILabel detailLabel2;

    public UIPanel detailScrollViewPanel;

    private float _detailScrollViewStartPosY;
    private float _detailScrollViewStartOffsetY;
    private StringBuilder _sb = new StringBuilder();

	void Awake()
	{
		// The first instance becomes the singleton, and any later copy destroys its own
		// GameObject.
		if (instance == null)
			instance = this;
		else
			GameObject.Destroy(gameObject);
	}

    public void CloseDetailDeckChar()
    {
        gameObject.SetActive(false);
    }

    public void SetDetailDechChar(GD_Char gd_char)
    {
        // NGUI scroll panels move by shifting the transform and clipOffset together. Both are set
        // back to their stored start values so each character opens at the same scroll position.
        Vector3 v = detailScrollViewPanel.transform.localPosition;
        v.y = _detailScrollViewStartPosY;
        detailScrollViewPanel.transform.localPosition = v;
        Vector2 v2 = detailScrollViewPanel.clipOffset;
        v2.y = _detailScrollViewStartOffsetY;
        detailScrollViewPanel.clipOffset = v2;

        CharInfo charInfo = CharTable.instance.GetCharInfo(gd_char.CharId);
        // The same character is evaluated in two contexts. The second, StageBattle, is shown under
        // the team-buff heading.
        CharStat charStat = GameMaster.instance.statUtils.GetBattleCharStat(StatUseType.CharDetails, GameData.instance.userInfo.UserId, charInfo, gd_char);
        CharStat charStat2 = GameMaster.instance.statUtils.GetBattleCharStat(StatUseType.StageBattle, GameData.instance.userInfo.UserId, charInfo, gd_char);

        // The "CharName" slot is filled with gd_char.objectId.
        detailLabel1.text = _sb.AppendFormat("[Char Detail]\n" +
            "CharName : {0} \n" +
            "Atk : {1} \n" +
            "Hp : {2} \n" +
            "PhyDef : {3} \n" +
            "MagDef : {4} \n" +
            "CriDamage : {5} \n" +
            "Evade : {6} \n" +
            "CharInterval : {7} \n" +
            "MoveSpeed : {8} \n" +
            "AtkSpeed : {9} \n" +
            "AtkRange : {10} \n"
            , gd_char.objectId, charStat.Atk, charStat.Hp, charStat.PhyDef, charStat.MagDef, charStat.CriDamage
            , charStat.Evade, charStat.CharInterval, charStat.MoveSpeed, charStat.AtkSpeed, charStat.AtkRange).ToString();
        // The builder is cleared between the two labels so the second text doesn't include the
        // first.
        _sb.Length = 0;

        detailLabel2.text = _sb.AppendFormat("[BattleStage Team Buff]\n" +
            "CharName : {0} \n" +
            "Atk : {1} \n" +
            "Hp : {2} \n" +
            "PhyDef : {3} \n" +
            "MagDef : {4} \n" +
            "CriDamage : {5} \n" +
            "Evade : {6} \n" +
            "CharInterval : {7} \n" +
            "MoveSpeed : {8} \n" +
            "AtkSpeed : {9} \n" +
            "AtkRange : {10} \n"
            , gd_char.objectId, charStat2.Atk, charStat2.Hp, charStat2.PhyDef, charStat2.MagDef, charStat2.CriDamage
            , charStat2.Evade, charStat2.CharInterval, charStat2.MoveSpeed, charStat2.AtkSpeed, charStat2.AtkRange).ToString();
        _sb.Length = 0;
    }
}
