/*
 * Drives a loading overlay shown between battle scenes. Awake shows a first background with a
 * notice label, Start loads seven localized tips and shuffles them, Init activates the object and
 * plays the start tweens with the next tip, and Stop plays an end tween and then hides the object.
 * Every Stop after the first waits one extra second before closing.
 */
using System.Collections.Generic;
using UnityEngine;
using MEC;

public class BattleSceneWarp : MonoBehaviour
{
	/// <summary>
	/// Set by the first instance to wake; any later instance leaves it unchanged.
	/// </summary>
	public static BattleSceneWarp instance = null;

	public UILabel descLabel;
	public GameObject loadingEfPivot;
	public GameObject firstBgObj;
	public GameObject startBgObj;
	public GameObject endBgObj;
	public TweenScale startBgTweenScale;
	public TweenAlpha[] loadingTweenAlphaArray;
	public TweenRotation[] loadingTweenRotationArray;
	public TweenScale endBgTweenScale;

	private int _tipIndex = 0;
	private List<string> _tipList = new List<string>();
	private bool _isFirstLoading = true;	//첫 진입시 true

	void Awake()
	{
		if( instance == null )
		{
			instance = this;
		}

		descLabel.text = Language.Get("PU_MSGBOX_TITLE_Notice", "UICommon");
		
		firstBgObj.SetActive( true );
		descLabel.gameObject.SetActive( true );
		loadingEfPivot.SetActive( true );
	}

	void Start()
	{
		string tipConnectedText = string.Empty;
		// Reads keys 10001 through 10007, so seven tips; the bound 10008 is exclusive.
		for( int i = 10001; i < 10008; i++ )
		{
			tipConnectedText = Language.Get( i.ToString(), "Tip" );
			_tipList.Add( tipConnectedText );
		}
		
		// Shuffled once per instance, so the order differs between runs but then repeats in that
		// fixed order.
		ListHelper.Shuffle<string>( _tipList );
	}

	public void Init()
	{
		gameObject.SetActive( true );
		Timing.RunCoroutine( _StartLoading() );
	}

	private IEnumerator<float> _StartLoading()
	{
		// Shows the tip at the current index; the index only advances at the end of this
		// coroutine.
		descLabel.text = _tipList[ _tipIndex ];

		firstBgObj.SetActive( false );
		// One frame passes between hiding the first background and showing the start visuals.
		yield return Timing.WaitForOneFrame;

		descLabel.gameObject.SetActive( true );
		loadingEfPivot.SetActive( true );
		
		
		startBgObj.SetActive( true );
		startBgTweenScale.ResetToBeginning();
		startBgTweenScale.PlayForward();
		
		for( int i = 0; i < loadingTweenAlphaArray.Length; i++ )
		{
			loadingTweenAlphaArray[ i ].ResetToBeginning();
			loadingTweenAlphaArray[ i ].PlayForward();
		}


		for( int i = 0; i < loadingTweenRotationArray.Length; i++ )
		{
			loadingTweenRotationArray[ i ].ResetToBeginning();
			loadingTweenRotationArray[ i ].PlayForward();
		}

		// Wraps to 0 after the last tip; with seven tips the index runs 0 to 6 and then back to 0.
		_tipIndex++;
		if( _tipIndex > _tipList.Count -1 )
		{
			_tipIndex = 0;
		}
	}

	public void Stop()
	{
		Timing.RunCoroutine( _StopAndCancel() );
	}

	private IEnumerator<float> _StopAndCancel()
	{
		// The first Stop skips the one-second wait so the initial loading screen closes at once;
		// later stops keep the screen up for one more second.
		if( _isFirstLoading )
		{
			_isFirstLoading = false;
		}
		else
		{
			yield return Timing.WaitForSeconds( 1.0f );	
		}

		// The object is deactivated only after the whole end sequence, including its 0.4 second
		// wait, has finished.
		yield return Timing.WaitUntilDone( _StartStop() );

		gameObject.SetActive( false );
		yield return 0;
	}

	/// <summary>
	/// Hides the tip label and plays the end scale tween, then hides the start and first
	/// backgrounds after one frame. After 0.4 seconds it hides the effects and rewinds both scale
	/// tweens so the next Init plays them from the start.
	/// </summary>
	private IEnumerator<float> _StartStop()
	{
		descLabel.gameObject.SetActive( false );


		endBgTweenScale.ResetToBeginning();
		endBgTweenScale.PlayForward();
		endBgObj.SetActive( true );
		
		yield return Timing.WaitForOneFrame;
		startBgObj.SetActive( false );
		firstBgObj.SetActive( false );
		
		loadingEfPivot.SetActive( true );

		// 종료 효과가 순간적으로 보여서 0.4초정도 기다린 후 종료 효과를 없앤다.
		yield return Timing.WaitForSeconds( 0.4f );

		loadingEfPivot.SetActive( false );
		endBgObj.SetActive( false );
		endBgTweenScale.ResetToBeginning();
		startBgTweenScale.ResetToBeginning();
	}
}
