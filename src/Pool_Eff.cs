/*
 * Builds the shared "Eff" object pool by loading effect prefabs from asset bundles and creating a
 * preloaded prefab pool for each one. Start launches four preparation coroutines. Each records
 * names in a static list so a name is requested only once, and each load's callback creates the
 * pool when the prefab arrives. isReady becomes true when the skill-type coroutine ends; the loads
 * it starts run on in their own coroutines and finish through their callbacks. ClearPool empties
 * both the name list and the pool.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

using System;
using System.Collections.Generic;
using System.Text;
using MEC;

public class Pool_Eff : MonoBehaviour 
{
	public bool isReady = false;

	public static Pool_Eff instance = null;
	private GameMaster _gm;
	/// <summary>
	/// Static, so the names are shared by all four loaders and persist until OnDestroy or ClearPool
	/// clears them.
	/// </summary>
	public static List<string> _poolItemNameList;
	private StringBuilder _sb;
	private Action _callbackFunc;

	void Awake()
	{
		if( instance == null )
		{
			instance = this;
		}
	}
		
	void Start () 
    {
		CachingVar();

		Timing.RunCoroutine( _InitPool() );
	}

	private IEnumerator< float > _InitPool()
	{
		float startTime = Time.realtimeSinceStartup;

		Timing.RunCoroutine( _PrepareAllFontEffPrefab() );
		Timing.RunCoroutine( _PrepareAllUserSkillPrefab() );
		Timing.RunCoroutine( _PrepareAllHitEffPrefab() );
		// Only the skill-type coroutine is awaited; the other three run alongside it.
		yield return Timing.WaitUntilDone( _PrepareAllSkillTypePrefab() );

		float elapsedTime = Time.realtimeSinceStartup - startTime;
		isReady = true;
	}

	void OnDestroy() 
	{
		if( _poolItemNameList != null )
		{
			_poolItemNameList.Clear();
			_poolItemNameList = null;
		}
	}

	private void CachingVar()
	{
		if( _gm == null )
		{
			_gm = GameMaster.instance;
		}

		if( _poolItemNameList == null )
		{
			_poolItemNameList = new List<string>();
		}


		if( _sb == null )
		{
			_sb = new StringBuilder();
		}

		// Resets the builder to empty for reuse.
		_sb.Length = 0;
	}

	/// <summary>
	/// A linear scan with exact, case-sensitive string matching.
	/// </summary>
	private bool IsExistInPoolList( string itemName )
	{
		for( int i = 0; i < _poolItemNameList.Count; i++ )
		{
			if( _poolItemNameList[ i ].Equals( itemName ) )
			{
				return true;
			}
		}

		return false;
	}

	private void CreateEffPool( GameObject prefab, int count )
	{
		// Each prefab is set to the Default layer at sorting order 0 before its pool is made;
		// ItemBase changes the layer again on each Init.
		SpineUtils.SetSpineLayer( prefab.transform, LayerMask.NameToLayer( "Default" ), 0 );
		PoolManager.Pools [ "Eff" ].CreatePrefabPool ( 
			new PrefabPool( prefab.transform ) { preloadAmount = count } );
	}
		
	private IEnumerator< float > _PrepareAllFontEffPrefab()
	{
		string [] effectNames = { "evade_ef", "critical_ef", "immunity_ef" };
		for( int i = 0; i < effectNames.Length; i++ )
		{
			// The name is added before its load finishes, so a second request for the same name is
			// skipped even while the first load is still running, including a repeat within the
			// same array.
			if( IsExistInPoolList( effectNames[ i ] ) == false )
			{
				_poolItemNameList.Add( effectNames[ i ] );
				Timing.RunCoroutine( MyAssetBundleManager.Instance._LoadAssetBundleCharSpine( 
					effectNames[ i ], 
					effectNames[ i ], 
					1, AssetType.Eff,
					(prefab) => 
					{
						if( prefab != null )
						{
							// Preload counts are 5 per font effect, 10 per hit effect and 1 per
							// skill-type or user-skill effect. A null prefab creates no pool, but
							// its name stays in the list, so the load is not retried.
							CreateEffPool( prefab, 5 );
						}
					} ) );
			}
		}

		yield return 0;
	}
	
	private IEnumerator< float > _PrepareAllHitEffPrefab()
	{
		string [] effectNames = { "hit_short_ef", "hit_long_ef", "hit_boom_ef", "hit_fire_ef", "hit_line_ef", "hit_poison_ef", "hit_poison_ef",
			"hit_thunder_ef", "hit_water_ef", "hit_wind_ef", "explosion_ef" };

		for( int i = 0; i < effectNames.Length; i++ )
		{
			if( IsExistInPoolList( effectNames[ i ] ) == false )
			{
				_poolItemNameList.Add( effectNames[ i ] );
				Timing.RunCoroutine( MyAssetBundleManager.Instance._LoadAssetBundleCharSpine(  
					effectNames[ i ], 
					effectNames[ i ], 
					1, AssetType.Eff,
					(prefab) => 
					{
						if( prefab != null )
						{
							CreateEffPool( prefab, 10 );
						}
					} ) );
			}
		}

		yield return 0;
	}

	private IEnumerator< float > _PrepareAllSkillTypePrefab()
	{
		string [] buffArray = { "healing_each_small_ef", "debuff_fear", "buff_invincible", "buff_evade_up", 
			"buff_cripercent_up", "buff_atk_up", 
			"buff_cridamage_up", "debuff_phydef_down", "debuff_stun", "debuff_atkspeed_down", "debuff_movespeed_down",
			"buff_detect", "debuff_curse", "buff_atkspeed_up", "buff_movespeed_up", "buff_physhield", "buff_phydef_up", 
			"buff_magshield", "debuff_silence", "debuff_shield_remove", "debuff_poison_dot", "debuff_magdef_down", 
			"buff_skilltrigger_up", "debuff_atk_down", "debuff_aggro", "buff_reflect", "debuff_cripercent_down", "debuff_evade_down",
			"hit_fixdamage_ef", "debuff_confusion", "buff_allImmunity", "buff_magdef_up", "leafmon_ef_skill", "E_leafmon_ef_skill",
			"E_watersoul_ef_skill", "buff_revive",
			"buff_shotman", "buff_E_shotman"
		};

		for( int i = 0; i < buffArray.Length; i++ )
		{
			if( IsExistInPoolList( buffArray[ i ] ) == false )
			{
				_poolItemNameList.Add( buffArray[ i ] );
				// The bundle name is lowercased while the asset name keeps its case; for example,
				// "buff_allImmunity" loads from bundle "buff_allimmunity".
				Timing.RunCoroutine( MyAssetBundleManager.Instance._LoadAssetBundleCharSpine( 
					buffArray[ i ].ToLower(), 
					buffArray[ i ], 
					1, AssetType.Eff,
					(prefab) => 
					{
						if( prefab != null )
						{
							CreateEffPool( prefab, 1 );
						}
					} ) );
			}
		}

		yield return 0;
	}

	private IEnumerator< float > _PrepareAllUserSkillPrefab()
	{
		string [] effectNames = { "meteo_ef", "invincible_ef", "healing_ef", "fear_ef" };
		for( int i = 0; i < effectNames.Length; i++ )
		{
			if( IsExistInPoolList( effectNames[ i ] ) == false )
			{
				_poolItemNameList.Add( effectNames[ i ] );
				Timing.RunCoroutine( MyAssetBundleManager.Instance._LoadAssetBundleCharSpine( 
					effectNames[ i ], 
					effectNames[ i ], 
					1, AssetType.Eff,
					(prefab) => 
					{
						if( prefab != null )
						{
							CreateEffPool( prefab, 1 );
						}
					} ) );
			}
		}

		yield return 0;
	}

	public void ClearPool()
	{
		// The names are cleared too, so a later preparation would load every effect again.
		_poolItemNameList.Clear();
		PoolManager.Pools.Destroy( "Eff" );
	}
}
