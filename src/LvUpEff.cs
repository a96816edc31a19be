/*
 * Replays a child tween effect. Awake caches every TweenAlpha and TweenScale under the object, and
 * ShowEff activates the object and starts an MEC coroutine that restarts each tween from its
 * beginning.
 */
using UnityEngine;
using System.Collections;
using MEC;
using System.Collections.Generic;

public class LvUpEff : MonoBehaviour
{
	TweenAlpha[] _tweenAlphaArray;
	TweenScale[] _tweenScaleArray;
	
	void Awake()
	{
		_tweenAlphaArray = gameObject.GetComponentsInChildren<TweenAlpha>();
		_tweenScaleArray = gameObject.GetComponentsInChildren<TweenScale>();
	}

	public void ShowEff()
	{
		this.gameObject.SetActive(true);
		Timing.RunCoroutine(_StartShowUnitEnhanceEff());
	}

	IEnumerator<float> _StartShowUnitEnhanceEff()
	{
		for (int i = 0; i < _tweenAlphaArray.Length; i++)
		{
			// Alpha is forced to 1 before the reset.
			_tweenAlphaArray[i].value = 1;
			_tweenAlphaArray[i].ResetToBeginning();
			_tweenAlphaArray[i].PlayForward();
		}

		for (int i = 0; i < _tweenScaleArray.Length; i++)
		{
			_tweenScaleArray[i].ResetToBeginning();
			_tweenScaleArray[i].PlayForward();
		}

		yield return 0f;
	}
}
