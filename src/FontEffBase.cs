/*
 * Plays a Spine effect once and returns it to its pool when the animation fires a "playCompleted"
 * event. Init must run on every spawn, and its UI flag decides both the render layer and which
 * pool the effect goes back to.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using PathologicalGames;

public class FontEffBase : MonoBehaviour {
	private Transform _tr;
	private SkeletonAnimation _skelAnim;
	//===============
	private const string str_play = "play";
	private const string str_playCompleted = "playCompleted";
	private BattleManager _bm;
	private bool _isShowInUI;
	private string _strEvent;

	public void Init (bool isShowInUI) {
		if (_tr == null) {
			_tr = gameObject.GetComponent<Transform> ();
		}
		if (_bm == null) {
			_bm  = BattleManager.instance;
		}
		_isShowInUI = isShowInUI;
		// Subscribing and layering happen only on the first Init, so reuse from the pool adds no
		// duplicate handler; the flag from later calls changes only the pool chosen in DestroyMe.
		if (_skelAnim == null) {
			_skelAnim = gameObject.GetComponent<SkeletonAnimation> ();
			_skelAnim.state.Event += AnimEvent;
			if (_isShowInUI) {
				SpineUtils.SetSpineLayer (_tr, LayerMask.NameToLayer ("NGUI"), 230);
			} else {
				SpineUtils.SetSpineLayer (_tr, LayerMask.NameToLayer ("Default"), BattleUtils._defaultEffSpineLayer);
			}
		}
		_skelAnim.timeScale = Mathf.Clamp ((float)_bm.BattleSpeed, 1.0f, 2.0f);
		_skelAnim.state.SetAnimation (0, str_play, false);
	}

	public void AnimEvent (Spine.TrackEntry trackEntry, Spine.Event e) {
		_strEvent = e.ToString ();
		if (_strEvent.Equals (str_playCompleted)) {
			DestroyMe ();
		}
	}

	private void DestroyMe () {
		if (_isShowInUI) {
			PoolManager.Pools ["CharUI"].Despawn (_tr, Pool_CharUI.instance.transform);
		} else {
			PoolManager.Pools ["Eff"].Despawn (_tr, Pool_Eff.instance.transform);
		}

	}
}
