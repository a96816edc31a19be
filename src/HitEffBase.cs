/*
 * Plays a one-shot hit effect whose animation depends on character size, then returns itself to
 * the "CharUI" or "Eff" pool when the "playCompleted" event fires.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using PathologicalGames;

public class HitEffBase : MonoBehaviour {
	private SkeletonAnimation _skelAnim;
	//===============
	private const string str_play_S = "play_S";
	private const string str_play_M = "play_M";
	private const string str_play_L = "play_L";
	private const string str_playCompleted = "playCompleted";
	private BattleManager _bm;
	private bool _isShowInUI;
	private string _strEvent;

	public void Init (CharSize size, bool isShowInUI) {
		if (_bm == null) {
			_bm  = BattleManager.instance;
		}
		_isShowInUI = isShowInUI;
		if (_skelAnim == null) {
			_skelAnim = gameObject.GetComponent<SkeletonAnimation> ();
			// The handler is subscribed only once per component, so reuse from the pool does not
			// stack handlers.
			_skelAnim.state.Event += AnimEvent;
		}
		if (_isShowInUI) {
			// UI hits ignore battle speed. Battle hits follow it, clamped to 1–2: speed 3 plays at
			// 2 and speed 0.5 plays at 1.
			_skelAnim.timeScale = 1.0f;
		} else {
			_skelAnim.timeScale = Mathf.Clamp ((float)_bm.BattleSpeed, 1.0f, 2.0f);
		}
		if (size == CharSize.Small) {
			_skelAnim.state.SetAnimation (0, str_play_S, false);
		} else if (size == CharSize.Mid) {
			_skelAnim.state.SetAnimation (0, str_play_M, false);
		} else if (size == CharSize.Large) {
			_skelAnim.state.SetAnimation (0, str_play_L, false);
		} else {
			// Any size other than the three named ones falls back to the medium animation.
			_skelAnim.state.SetAnimation (0, str_play_M, false);
		}
	}


	public void AnimEvent (Spine.TrackEntry trackEntry, Spine.Event e) {
		_strEvent = e.ToString ();
		if (_strEvent.Equals (str_playCompleted)) {
			DestroyMe ();
		}
	}

	private void DestroyMe () {
		if (_isShowInUI) {
			PoolManager.Pools ["CharUI"].Despawn (gameObject.transform, Pool_CharUI.instance.transform);
		} else {
			PoolManager.Pools ["Eff"].Despawn (gameObject.transform, Pool_Eff.instance.transform);
		}

	}
}
