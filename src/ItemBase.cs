/*
 * Plays a pooled Spine animation for a user skill and turns its animation events into battle
 * effects. Init stores the skill type, caches components on first use, sets the playback speed to
 * the battle speed and starts the "play" animation. AnimEvent calls BattleManager on "shake" or
 * "buffevent" and returns the object to the "Eff" pool on "playCompleted". The object is reused
 * from the pool, so cached fields and the sound index carry over between uses; only the skill
 * type, layer, speed and pose are set again on each Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MEC;
using PathologicalGames;
using Spine;
using Spine.Unity;

public class ItemBase : MonoBehaviour
{
	private Transform _tr;
	private SkeletonAnimation _skelAnim;
	private Material _material;
	private BattleManager _bm;
	private GameMaster _gm;
	/// <summary>
	/// Overwritten by each Init, so a reused object can serve a different skill type.
	/// </summary>
	public UserSkillType _skillType;
	private Spine.Slot _atkPosSlot; 
	/// <summary>
	/// Alternates between the two meteor hit sounds across shake events.
	/// </summary>
	private int _meteoSfxIndex = 0;


	private void CachingVar()
	{
		if( _tr == null )
		{
			_tr = gameObject.GetComponent<Transform>();	
		}

		if( _gm == null )
		{
			_gm = GameMaster.instance;
		}

		if( _bm == null )
		{
			_bm = BattleManager.instance;
		}

		// The handler is subscribed only when the component is first cached, so reusing the pooled
		// object does not add it a second time.
		if( _skelAnim == null )
		{
			_skelAnim = gameObject.GetComponent<SkeletonAnimation>();
			_skelAnim.state.Event += AnimEvent;

			_material = _skelAnim.skeletonDataAsset.atlasAssets[ 0 ].materials[ 0 ];
		}

		// Meteo and Freeze draw on the Default layer at the battle's over-bullet sorting order;
		// every other type draws on the NGUI layer at order 90. This runs on every Init because
		// the type can change.
		if( _skillType == UserSkillType.Meteo || _skillType == UserSkillType.Freeze )
		{
			int sortingLayer = BattleUtils.defaultOverBulletSpineLayer;
			SpineUtils.SetSpineLayer( _tr, LayerMask.NameToLayer( "Default" ), sortingLayer);
		}
		else
		{
			int sortingLayer = 90;
			SpineUtils.SetSpineLayer( _tr, LayerMask.NameToLayer( "NGUI" ), sortingLayer);
		}
	}

	public void Init( UserSkillType skillType )
	{
		_skillType = skillType;

		CachingVar();
		// Sets the speed before the animation starts; for example, a BattleSpeed of 2 plays it
		// twice as fast.
		UpdateBattleSpeed( (float)_bm.BattleSpeed );
		Timing.RunCoroutine( _StartAnim() );
	}

	public void UpdateBattleSpeed( float newSpeed )
	{
		_skelAnim.timeScale = newSpeed;
	}

	private IEnumerator<float> _StartAnim()
	{
		// Resets the pose and clears the tracks so a reused object does not continue its previous
		// animation.
		_skelAnim.skeleton.SetToSetupPose();
		_skelAnim.state.ClearTracks ();

		if( _skillType == UserSkillType.Meteo )
		{
			_skelAnim.state.SetAnimation(0, "play", false);
		}
		else if( _skillType == UserSkillType.Freeze )
		{
			_skelAnim.state.SetAnimation(0, "play", false);
		}
		else if( _skillType == UserSkillType.Heal )
		{
			_skelAnim.state.SetAnimation(0, "play", false);
		}
		else if( _skillType == UserSkillType.Fear )
		{
			_skelAnim.state.SetAnimation(0, "play", false);
		}
		else if( _skillType == UserSkillType.Invincible )
		{
			// Only Invincible loops. Every listed type plays "play" on track 0, and a type outside
			// these five gets no animation.
			_skelAnim.state.SetAnimation(0, "play", true);
		}
			
		yield return 0; 
	}

	public void AnimEvent( TrackEntry trackEntry, Spine.Event e )
	{
		// Events are matched by the string form of the event.
		string eventName = e.ToString ();

        if (_skillType == UserSkillType.Meteo) 
        {
			if (eventName.Equals ("shake")) 
            {
				MyCameraShake.instance.ShakeMeteo ();

				// The hit lands where the skeleton's AtkPos slot is at the moment of the shake.
				Vector3 atkPos = GetAtkPos ();
				_bm.HitMeteoSkill(atkPos);

				// The first shake plays sound 1_2, the second 1_3, and then the cycle repeats:
				// index 0, 1, 0, 1.
				if (_meteoSfxIndex == 0) 
                {
					SoundManager.instance.PlayBattleSFX (SfxType.sfx_userskill1_2);
				} 
                else 
                {
					SoundManager.instance.PlayBattleSFX (SfxType.sfx_userskill1_3);
				}

				_meteoSfxIndex++;
				if (_meteoSfxIndex > 1) {
					_meteoSfxIndex = 0;
				}
			}
		} 
        else if (_skillType == UserSkillType.Freeze) 
        {
		} 
        else if (_skillType == UserSkillType.Invincible) 
        {
			if (eventName.Equals ("buffevent")) 
            {
				_bm.InvincibleSkill();
			}
		} 
        else if (_skillType == UserSkillType.Heal) 
        {
			if (eventName.Equals ("buffevent")) 
            {
				_bm.HealSkill();
			}
		} 
        else if (_skillType == UserSkillType.Fear) 
        {
			if (eventName.Equals ("buffevent")) 
            {
				_bm.FearSkill();
			}
		}

		// Checked after the type-specific events. For all five types the object is released only
		// when the animation fires "playCompleted", including the looping Invincible animation.
		if( eventName.Equals( "playCompleted" ) )
		{
			if( _skillType == UserSkillType.Meteo )
			{
				DestroyMe();
			}
			else if( _skillType == UserSkillType.Freeze )
			{
				DestroyMe();
			}
			else if( _skillType == UserSkillType.Heal )
			{
				DestroyMe();
			}
			else if( _skillType == UserSkillType.Invincible )
			{
				DestroyMe();
			}
			else if( _skillType == UserSkillType.Fear )
			{
				DestroyMe();
			}
		}
	}

	private void DestroyMe()
	{
		if( _skillType == UserSkillType.Meteo )
		{
			// Returns the transform to the "Eff" pool and parents it under Pool_Eff's transform.
			PoolManager.Pools[ "Eff" ].Despawn(_tr, Pool_Eff.instance.transform);
		}
		else if( _skillType == UserSkillType.Freeze )
		{
			PoolManager.Pools[ "Eff" ].Despawn(_tr, Pool_Eff.instance.transform);
		}
		else if( _skillType == UserSkillType.Heal )
		{
			PoolManager.Pools[ "Eff" ].Despawn(_tr, Pool_Eff.instance.transform);
		}
		else if( _skillType == UserSkillType.Invincible )
		{
			PoolManager.Pools[ "Eff" ].Despawn(_tr, Pool_Eff.instance.transform);
		}
		else if( _skillType == UserSkillType.Fear )
		{
			PoolManager.Pools[ "Eff" ].Despawn(_tr, Pool_Eff.instance.transform);
		}
	}

	private Vector3 GetAtkPos()
	{
		if (_atkPosSlot == null) 
        {
			// The slot is looked up once and kept for later shakes.
			_atkPosSlot = _skelAnim.skeleton.FindSlot ("AtkPos");
		}

		// Bone world coordinates are scaled by the item's local scale and offset by its position;
		// for example, WorldX 1.5, scale 2 and position 3 give 6.
		float xPos = _atkPosSlot.bone.WorldX * _tr.localScale.x + _tr.position.x;
		float yPos = _atkPosSlot.bone.WorldY * _tr.localScale.y + _tr.position.y;

		// z is set 0.2 below the item's own z.
		return new Vector3 (xPos, yPos, _tr.position.z - 0.2f);
	}
}
