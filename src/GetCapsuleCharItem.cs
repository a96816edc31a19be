/*
 * Fills one capsule reward slot with a randomly drawn character and plays its appear animation.
 * SetGetCapsuleCharItem rolls a grade from the capsule type's grade table, reads a count for that
 * grade from the current stage difficulty's table, and creates the character. It then sets the
 * labels and the capsule sprite and restarts the child tweens. _charInfo keeps the drawn character
 * so that OnShowCharInfo can open its info popup later, so OnShowCharInfo needs
 * SetGetCapsuleCharItem to have run first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class GetCapsuleCharItem : MonoBehaviour 
{
	public UILabel nameLabel;
	public UILabel valueLabel;
	public UISprite capsuleSprite;
	public CharMiniItem charMiniItem;
	/// <summary>
	/// Reused for sprite names, and cleared by setting Length to 0 after each use so the next
	/// Append starts empty.
	/// </summary>
	private StringBuilder _sb = new StringBuilder();

	/// <summary>
	/// Filled once from child objects by InitEff and replayed by ShowEff.
	/// </summary>
	private TweenAlpha[] _effTweenAlphaArray;
	private TweenScale[] _effTweenScaleArray;
  private TweenRotation[] _effTweenRotationArray;
	private TweenColor[] _effTweenColorArray;

	private CharInfo _charInfo;

	/// <summary>
	/// The cnt argument only survives when the difficulty matches none of the three cases in
	/// RandomGachaChar, which otherwise overwrites it.
	/// </summary>
	public void SetGetCapsuleCharItem(CapsuleType_P type, int cnt = 1)
	{
		GD_Char gachaChar = RandomGachaChar(type, cnt);

		_charInfo = CharTable.instance.GetCharInfo(gachaChar.CharId);
		charMiniItem.SetCharMiniItem(gachaChar);
    	nameLabel.text = gachaChar.objectId;
		// Only these four types set a sprite; any other value leaves the previous sprite shown.
		switch(type)
		{
			case CapsuleType_P.Normal:
				capsuleSprite.spriteName = _sb.Append("img_capsule_01_n").ToString();
				_sb.Length = 0;
				break;
			case CapsuleType_P.Rare:
				capsuleSprite.spriteName = _sb.Append("img_capsule_02_n").ToString();
        		_sb.Length = 0;
				break;
			case CapsuleType_P.SRare:
				capsuleSprite.spriteName = _sb.Append("img_capsule_03_n").ToString();
        		_sb.Length = 0;
				break;
			case CapsuleType_P.URare:
				capsuleSprite.spriteName = _sb.Append("img_capsule_04_n").ToString();
        		_sb.Length = 0;
				break;
		}

		ShowEff();
	}

	/// <summary>
	/// Also writes valueLabel as a side effect. The grade stays 1 if the type matches no case.
	/// </summary>
	public GD_Char RandomGachaChar(CapsuleType_P type, int cnt)
	{
		int grade = 1;
		switch(type)
		{
			case CapsuleType_P.Normal:
				grade = GetCharGrade(CommonTable.instance.NormalCapsuleGetCharGrade);
				break;
			case CapsuleType_P.Rare:
				grade = GetCharGrade(CommonTable.instance.RareCapsuleGetCharGrade);
				break;
			case CapsuleType_P.SRare:
				grade = GetCharGrade(CommonTable.instance.SRareCapsuleGetCharGrade);
				break;
			case CapsuleType_P.URare:
				grade = GetCharGrade(CommonTable.instance.URareCapsuleGetCharGrade);
				break;
		}

		switch(StageInfoManager.instance.CurrDifficultyType)
		{
			case DifficultyType.Easy:
        		// The count tables are indexed by grade-1, so the grade must be from 1 up to the
        		// table length; for example, grade 3 on Hard reads
        		// StageHardCapsuleGetCharCountGrade[2].
        		cnt = CommonTable.instance.StageEasyCapsuleGetCharCountGrade[grade-1];
				break;
			case DifficultyType.Hard:
        		cnt = CommonTable.instance.StageHardCapsuleGetCharCountGrade[grade-1];
				break;
			case DifficultyType.Hell:
        		cnt = CommonTable.instance.StageHellCapsuleGetCharCountGrade[grade-1];
				break;
		}

		valueLabel.text = "x" + cnt.ToString();

		return CommonData.CreateCharByGrade_Capsule(grade, cnt);
	}

	/// <summary>
	/// Works on a copy so the shared CommonTable array is never changed by the adjustment below.
	/// </summary>
	public int GetCharGrade(int[] arrCapsuleGetCharGrade)
	{
		int[] arrFindGetCharGrade = new int[arrCapsuleGetCharGrade.Length];
		System.Array.Copy(arrCapsuleGetCharGrade, arrFindGetCharGrade, arrFindGetCharGrade.Length);

		List<string> legendCharList = CommonData.GetableLegendCharList();
		// When no legend character is obtainable, the last entry's value is moved into the first
		// and the last is zeroed, keeping the sum; for example, {50,30,15,5} becomes {55,30,15,0}.
		if(legendCharList.Count <= 0)
		{
			arrFindGetCharGrade[0] += arrFindGetCharGrade[arrFindGetCharGrade.Length-1];
			arrFindGetCharGrade[arrFindGetCharGrade.Length-1] = 0;
		}
		return CommonData.GetRandomGrade(arrFindGetCharGrade, 1);
	}

	private void InitEff()
	{
		// Looks up the tweens only until a non-empty alpha array has been found; with no
		// TweenAlpha children, every call searches again.
		if(_effTweenAlphaArray != null && _effTweenAlphaArray.Length > 0)
			return;

		_effTweenAlphaArray = GetComponentsInChildren<TweenAlpha>();
		_effTweenScaleArray = GetComponentsInChildren<TweenScale>();
		_effTweenRotationArray = GetComponentsInChildren<TweenRotation>();
		_effTweenColorArray = GetComponentsInChildren<TweenColor>();
	}


	private void ShowEff()
	{
		InitEff();
		// Resetting before enabling makes each tween replay from its start, even if it already
		// played.
		for(int i = 0; i < _effTweenAlphaArray.Length; ++i)
		{
			_effTweenAlphaArray[i].ResetToBeginning();
			_effTweenAlphaArray[i].enabled = true;
		}
		for(int i = 0; i < _effTweenScaleArray.Length; ++i)
		{
			_effTweenScaleArray[i].ResetToBeginning();
			_effTweenScaleArray[i].enabled = true;
		}
		for(int i = 0; i < _effTweenRotationArray.Length; ++i)
		{
			_effTweenRotationArray[i].ResetToBeginning();
			_effTweenRotationArray[i].enabled = true;
		}
		for(int i = 0; i < _effTweenColorArray.Length; ++i)
		{
			_effTweenColorArray[i].ResetToBeginning();
			_effTweenColorArray[i].enabled = true;
		}

	}

	public void OnShowCharInfo()
	{
		// Builds a default character from the table entry rather than reusing the drawn GD_Char;
		// the popup callback ignores its result.
		GD_Char charData = CharSettingManager.instance.DefaultSetGDChar(CharTable.instance.GetCharInfo(this._charInfo.CharId), 0, true);

		PopupManager.instance.ShowCharInfoManager(PopupCharInfoType.DummyChar,
			charData,
			(bool bRc) =>
			{
			});
	}
}
