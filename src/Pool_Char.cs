/*
 * Loads a battle character's Spine prefabs from asset bundles into the "Char" pool and keeps a
 * list of the names already pooled. _PrepareBattleCharAllPrefab runs as a MEC coroutine. It
 * resolves the animation id, then loads the character, then its bullet and its skill bullet when
 * the character and skill info say they have them, waiting for each bundle load to finish. The
 * name list is static, so every instance shares it, and each load is skipped when its name is
 * already listed. ClearPool empties the list and destroys the pool together.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using MEC;
using PathologicalGames;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
public class Pool_Char : MonoBehaviour
{
	/// <summary>
	/// Becomes true once CachingVar has run.
	/// </summary>
	public bool isReady = false;
	/// <summary>
	/// Because the list is static it outlives any single instance; OnDestroy clears and nulls it,
	/// and CachingVar rebuilds it when it is null.
	/// </summary>
	public static List<string> _poolItemNameList = null;			// 캐릭터 이름 리스트 (보스, 캠프)
	public static Pool_Char instance = null;						// 인스턴스
	private GameMaster _gm = null;									// 게임 마스터
	private StringBuilder _sb = null;								// 문자열

	private System.Action _callbackFunc = null;         // 캐릭터 준비 되었을때 호출되는 콜백 함수

	private int _preloadCharCount = 1;          // 캐릭터 몇마리를 미리 프리로드할 것인지
	private int _preloadBulletCount = 1;        // 캐릭터 만들어지는 총알개수

	private void Awake ()
	{
		// The first instance to wake becomes the singleton, and later ones leave it unchanged.
		if ( instance == null )
			instance = this;
	}

	private void Start ()
	{
		CachingVar();
	}

	private void OnDestroy()
    {
		if ( _poolItemNameList != null )
        {
			_poolItemNameList.Clear();
			_poolItemNameList = null;
        }
    }

	/// <summary>
	/// 변수 캐싱하기
	/// </summary>
	private void CachingVar ()
	{
		// Each field is filled only when it is null, so repeated calls from PrepareBattle or the
		// coroutine redo no setup beyond resetting the builder.
		if ( instance == null )
			instance = this;

		if ( _gm == null )
			_gm = GameMaster.instance;

		if ( _poolItemNameList == null )
			_poolItemNameList = new List<string>();

		if ( _sb == null )
			_sb = new StringBuilder();

		_sb.Length = 0;

		isReady = true;
	}

	public void PrepareBattle ( System.Action callbackFunc )
	{
		_callbackFunc = callbackFunc;

		CachingVar();
	}

	/// <summary>
	/// 캐릭터 풀 만들기
	/// </summary>
	/// <param name="prefab"></param>
	/// <param name="count"></param>
	private void CreateCharPool ( GameObject prefab, int count )
	{
		SpineUtils.SetSpineLayer(prefab.transform , LayerMask.NameToLayer("Default"), 0);

		PrefabPool prefabPool = new PrefabPool(prefab.transform);
		// Copies are created up front, so a count of 3 leaves three instances ready before the
		// first spawn.
		prefabPool.preloadAmount = count;
		PoolManager.Pools["Char"].CreatePrefabPool(prefabPool);
	}
	
	/// <summary>
	/// 풀에 캐릭터가 존재하는지 검사
	/// </summary>
	/// <param name="itemName"></param>
	/// <returns></returns>
	public bool IsExistInPoolList ( string itemName )
	{
		// This is a linear scan using exact, case-sensitive equality. The list must exist first,
		// which CachingVar ensures.
		for (int i = 0; i < _poolItemNameList.Count; i++)
        {
			if ( _poolItemNameList[i].Equals(itemName) )
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// 캠프, 보스 등장에 필요한 캐릭터
	/// </summary>
	/// <param name="charInfo"></param>
	/// <param name="count"></param>
	/// <returns></returns>
	public IEnumerator<float> _PrepareBattleCharAllPrefab(CharInfo charInfo , int count)
    {
		CachingVar();

		string animCharId = MyStrings.GetAnimCharId(charInfo.CharId);
		string bundleName = animCharId.ToLower();

		SkillInfo skillInfo = default(SkillInfo);
		_gm.skillTable.GetSkillInfo(animCharId, out skillInfo);

		bool hasBullet = charInfo.HasBullet;
		bool hasSkillBullet = skillInfo.HasBullet;

		// Camps never load a skill bullet, even when the skill table reports one.
		if ( charInfo.IsCamp )
			hasSkillBullet = false;

		if ( IsExistInPoolList(animCharId) == false )
		{
			// The bundle name is the lower-case animation id, and the character, bullet and skill
			// bullet loads all share it.
			yield return Timing.WaitUntilDone(Singleton<MyAssetBundleManager>.Instance._LoadAssetBundleCharSpine(bundleName, animCharId, 1, AssetType.Char, (prefab) =>
			{
				if (prefab != null)
				{
					// The name is checked again inside the callback because another coroutine may
					// have pooled the same name while this load was waiting.
					if (IsExistInPoolList(animCharId) == false)
					{
						this.CreateCharPool(prefab, count);
						_poolItemNameList.Add(animCharId);
					}
				}

				return;
			}));
		}

		if (hasBullet)
		{
			string tempString = MyStrings.GetBulletName(animCharId);
			if (IsExistInPoolList(tempString) == false)
			{
				yield return Timing.WaitUntilDone(Singleton<MyAssetBundleManager>.Instance._LoadAssetBundleCharSpine(bundleName, tempString, 1, AssetType.Char, (prefab) =>
					{
						if (prefab != null)
						{
							if ( IsExistInPoolList(tempString) == false)
							{
								this.CreateCharPool(prefab, count);
								_poolItemNameList.Add(tempString);
							}
						}
						return;
					}));
			}
		}

		if (hasSkillBullet)
		{
			string tempString = MyStrings.GetSkillBulletName(animCharId);
			if (IsExistInPoolList(tempString) == false)
			{
				yield return Timing.WaitUntilDone(Singleton<MyAssetBundleManager>.Instance._LoadAssetBundleCharSpine(bundleName, tempString, 1, AssetType.Char, (prefab) =>
				{
					if (prefab != null)
					{
						if (IsExistInPoolList(tempString) == false)
						{
							this.CreateCharPool(prefab, count);
							_poolItemNameList.Add(tempString);
						}
					}

					return;
				}));
			}
		}

		yield return 0f;
	}

	public void ClearPool()
    {
		// Clearing the names together with the pool keeps IsExistInPoolList from reporting prefabs
		// that no longer exist.
		_poolItemNameList.Clear();
		PoolManager.Pools.Destroy("Char");
	}
}


/// <summary>
/// 캠프 소환
/// </summary>
public class CampSpawnInfo
{
    public ObscuredString Camp_CharId;          // 캠프 id
    public ObscuredInt Camp_Lv;                 // 캠프 레벨
}
