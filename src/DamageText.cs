/*
 * Shows a pooled floating number. ShowText caches its components, gives the text the next battle
 * sorting order and the formatted value, then starts a tween that scales it up, lifts it 7 units
 * and returns it to the "Battle" pool when the lift ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;
using PathologicalGames;
using MEC;

public class DamageText : MonoBehaviour {
	private tk2dTextMesh _textMesh;
	private Transform _tr;
	private BattleManager _bm;
	private float _defaultScaleDuration = 0.3f;
	private float _defaultMoveYDuration = 0.7f;

	public void ShowText (double value) {
		if (_textMesh == null) {
			_textMesh = gameObject.GetComponent<tk2dTextMesh> ();
		}
		if (_tr == null) {
			_tr = gameObject.GetComponent<Transform> ();
		}
		if (_bm == null) {
			_bm = BattleManager.instance;
		}
		// The shared counter wraps so sorting orders stay bounded: 7499 steps to 7500 and is reset
		// to 7000.
		_bm.BattleTextLayer++;
		if (_bm.BattleTextLayer >= 7500) {
			_bm.BattleTextLayer = 7000;
		}
		_textMesh.SortingOrder = _bm.BattleTextLayer;
		_textMesh.text = NumUtils.NumToString (value);

		Timing.RunCoroutine (_StartTween ());
	}

	private IEnumerator<float> _StartTween () {
		// Faster battles shorten both phases, down to set floors: at BattleSpeed 2 the scale takes
		// 0.3/2 = 0.15 s, and the lift takes 0.7/2 = 0.35, which is clamped up to 0.4.
		float scaleDuration = Mathf.Clamp (_defaultScaleDuration / (float)_bm.BattleSpeed, 0.15f, _defaultScaleDuration);
		float moveYDuration = Mathf.Clamp (_defaultMoveYDuration / (float)_bm.BattleSpeed, 0.4f, _defaultMoveYDuration);
		LTSeq seq = LeanTween.sequence (true);
		seq.append (
			LeanTween.scale (gameObject, new Vector3 (1.4f, 1.4f, 1f), scaleDuration).setEase (LeanTweenType.easeInOutBounce)
		);
		seq.append (
			LeanTween.moveLocalY (gameObject, _tr.localPosition.y + 7, moveYDuration).setEase (LeanTweenType.easeInQuad).setOnComplete (LeanTweenComplete)
		);
		yield return 0;
	}

	private void LeanTweenComplete () {
		DestroyMe ();
	}

	private void DestroyMe () {
		PoolManager.Pools ["Battle"].Despawn (transform, Pool_Battle.instance.gameObject.transform);
	}
}
