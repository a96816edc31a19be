/*
 * Plays a skill effect in one of two modes: it loops until DestroyMe is called from outside, or,
 * in auto-destroy mode, it plays once and despawns on the "playCompleted" event. Init resets
 * per-use state so pooled instances can be reused, and a flag keeps DestroyMe from despawning
 * twice.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using PathologicalGames;

public class SkillEffBase : MonoBehaviour {
	private Transform _tr;
	private SkeletonAnimation _skelAnim;
	//===============
	private const string str_play = "play";
	private const string str_play_S = "play_S";
	private const string str_play_M = "play_M";
	private const string str_play_L = "play_L";
	private const string str_playCompleted = "playCompleted";
	private BattleManager _bm;
	private bool _isAutoDestroy;
	private bool _isDestroyed;
	private bool _isShowInUI;
	private string _strEvent;

	public void Init (CharSize size, bool isAutoDestroy) {
		// Shorthand for an effect on the battle layer rather than in the UI.
		Init (size, isAutoDestroy, false);
	}

	public void Init (CharSize size, bool isAutoDestroy, bool isShowInUI) {
		if (_tr == null) {
			_tr = gameObject.GetComponent<Transform> ();
		}
		if (_bm == null) {
			_bm  = BattleManager.instance;
		}
		_isShowInUI = isShowInUI;
		if (_skelAnim == null) {
			_skelAnim = gameObject.GetComponent<SkeletonAnimation> ();
			_skelAnim.state.Event += AnimEvent;
			// The layer is set only on the first Init; the UI flag from later calls affects only
			// the pool chosen in DestroyMe.
			if (_isShowInUI) {
				SpineUtils.SetSpineLayer (_tr, LayerMask.NameToLayer ("NGUI"), 230);
			} else {
				SpineUtils.SetSpineLayer (_tr, LayerMask.NameToLayer ("Default"), BattleUtils._defaultEffSpineLayer);
			}
		}
		_isAutoDestroy = isAutoDestroy;
		_isDestroyed = false;
		_skelAnim.timeScale = Mathf.Clamp ((float)_bm.BattleSpeed, 1.0f, 2.0f);
		// A generic "play" animation wins over the size-specific ones, and the loop flag is the
		// inverse of auto-destroy. With no "play" animation and a size outside the three, no
		// animation is set.
		if (_skelAnim.skeleton.data.FindAnimation (str_play) != null) {
			_skelAnim.state.SetAnimation (0, str_play, !isAutoDestroy);
		} else if (size == CharSize.Small) {
			_skelAnim.state.SetAnimation (0, str_play_S, !isAutoDestroy);
		} else if (size == CharSize.Mid) {
			_skelAnim.state.SetAnimation (0, str_play_M, !isAutoDestroy);
		} else if (size == CharSize.Large) {
			_skelAnim.state.SetAnimation (0, str_play_L, !isAutoDestroy);
		}

	}

	public void AnimEvent (Spine.TrackEntry trackEntry, Spine.Event e) {
		_strEvent = e.ToString ();
		if (_isAutoDestroy && _strEvent.Equals (str_playCompleted)) {
			DestroyMe ();
		}
	}

	public void DestroyMe () {
		if (!_isDestroyed) {
			_isDestroyed = true;
			if (_isShowInUI) {
				PoolManager.Pools ["CharUI"].Despawn (_tr, Pool_CharUI.instance.transform);
			} else {
				PoolManager.Pools ["Eff"].Despawn (_tr, Pool_Eff.instance.transform);
			}
		}

	}
}
