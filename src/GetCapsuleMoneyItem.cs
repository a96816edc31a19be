/*
 * Fills one capsule reward slot with gold or cash, adds the amount to the user's balance, updates
 * its sprites and labels, refreshes the money display, and replays the child tweens. Every reward
 * type other than Gold goes through the cash branch. rGrade selects the min/max table entry at
 * index rGrade-1 and is also cast to CapsuleType_P to choose the capsule sprite, so grade numbers
 * and enum values must line up.
 */
using UnityEngine;
using System.Text;

public class GetCapsuleMoneyItem : MonoBehaviour 
{
	public UISprite getItemSprite;
	public UILabel nameLabel;
	public UILabel valueLabel;
	public UISprite capsuleSprite;
	private StringBuilder _sb = new StringBuilder();
	
	private TweenAlpha[] _effTweenAlphaArray;
	private TweenScale[] _effTweenScaleArray;
  	private TweenRotation[] _effTweenRotationArray;
	private TweenColor[] _effTweenColorArray;

	public void SetGetCapsuleMoneyItem(RewardType rType, int rGrade)
	{
		// The reward stays 0 when the difficulty matches no case or a table index throws.
		int reward = 0;
		if(rType == RewardType.Gold)
		{
			try
			{
				switch(StageInfoManager.instance.CurrDifficultyType)
				{
					case DifficultyType.Easy:
						// Random.Range with int arguments excludes the maximum; a min of 100 and a
						// max of 200 gives 100 to 199.
						reward = Random.Range(CommonTable.instance.MinStageEasyCapsuleGetGlod[rGrade-1], CommonTable.instance.MaxStageEasyCapsuleGetGlod[rGrade-1]);
						break;
					case DifficultyType.Hard:
						reward = Random.Range(CommonTable.instance.MinStageHardCapsuleGetGlod[rGrade-1], CommonTable.instance.MaxStageHardCapsuleGetGlod[rGrade-1]);
						break;
					case DifficultyType.Hell:
						reward = Random.Range(CommonTable.instance.MinStageHellCapsuleGetGlod[rGrade-1], CommonTable.instance.MaxStageHellCapsuleGetGlod[rGrade-1]);
						break;
				}
        		// This only runs after the roll succeeds; if the index throws, no gold is added
        		// and the icon keeps its old sprite, while the labels below still show 0.
        		GameData.instance.userInfo.Gold += reward;
				getItemSprite.spriteName = _sb.Append("ico_gold_02").ToString();
        		_sb.Length = 0;
			}
			catch(System.IndexOutOfRangeException)
			{
			}
		}
		else
		{
			try
			{
				switch(StageInfoManager.instance.CurrDifficultyType)
				{
					case DifficultyType.Easy:
						reward = Random.Range(CommonTable.instance.MinStageEasyCapsuleGetCash[rGrade-1], CommonTable.instance.MaxStageEasyCapsuleGetCash[rGrade-1]);
						break;
					case DifficultyType.Hard:
						reward = Random.Range(CommonTable.instance.MinStageHardCapsuleGetCash[rGrade-1], CommonTable.instance.MaxStageHardCapsuleGetCash[rGrade-1]);
						break;
					case DifficultyType.Hell:
						reward = Random.Range(CommonTable.instance.MinStageHellCapsuleGetCash[rGrade-1], CommonTable.instance.MaxStageHellCapsuleGetCash[rGrade-1]);
						break;
				}
				// The cash branch credits FreeCash in the same way as gold.
				GameData.instance.userInfo.FreeCash += reward;
				getItemSprite.spriteName = _sb.Append("ico_gem_02").ToString();
        		_sb.Length = 0;
			}
			catch(System.IndexOutOfRangeException)
			{
			}
		}

		// The name label shows the enum name as it stands.
		nameLabel.text = rType.ToString();
		valueLabel.text = reward.ToString();

		// Grades that match none of these cases leave the capsule sprite unchanged.
		switch((CapsuleType_P)rGrade)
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

		// Refreshes the on-screen balance after the change above.
		PuzzleManager.instance.UpdateGameMoneyLabel();
		ShowEff();
	}

	private void InitEff()
	{
		// Searches for child tweens only until a non-empty alpha array is found.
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
}
