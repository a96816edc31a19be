/*
 * Detects swipe gestures on a puzzle block. OnPress stores the touch id and the start position in
 * PuzzleManager and arms the block. OnDrag builds the swipe vector from that start to the current
 * touch, ignores short movements and sets a single direction from the dominant axis. After setting
 * a direction it disarms the block, so each press yields at most one swipe. PuzzleManager holds
 * the shared state, and both handlers do nothing while the manager is not ready or has no moves
 * left. The hint sprite starts hidden and is toggled through ShowHintEff and HideHintEff.
 */
using UnityEngine;
using System.Collections;

public class PuzzleBlock : MonoBehaviour 
{
	public PuzzlePointType puzzlePointType;

    public GameObject hintSprite;

	private bool _isDragAble;
    /// <summary>
    /// The minimum swipe length, in the same units as UICamera touch positions.
    /// </summary>
    private float _dragSense = 10f;             // 드래그 민감도 설정.

    public void Start()
    {
        HideHintEff();
    }

    public void ShowHintEff()
    {
        if (hintSprite == null)
            return;

        hintSprite.SetActive(true);
    }

    public void HideHintEff()
    {
        if (hintSprite == null)
            return;

        hintSprite.SetActive(false);
    }

    public void OnPress(bool isPressed) 
    {
		if (!PuzzleManager.instance.isReady)
			return;

		if (PuzzleManager.instance.IsNoMoreMoves)
			return;
		
        if (isPressed) {
			// NGUI sends the drag to the block that this touch pressed, so the drag reads the
			// same touch's position.
			PuzzleManager.instance.selectBlockTouchId  = UICamera.currentTouchID;
			PuzzleManager.instance.firstPressPos        = new Vector2 (UICamera.currentTouch.pos.x, UICamera.currentTouch.pos.y);
            PuzzleManager.instance.direction            = PuzzleManager.Direction.NONE;
            _isDragAble                                 = true;

            // Gives visual press feedback by scaling the block.
            MyUtils.ButtonScale(gameObject, 0.15f, 1.1f);
        } else {
            PuzzleManager.instance.direction = PuzzleManager.Direction.NONE;
            _isDragAble = false;
        }

    }

    /// <summary>
    /// Starts a half-second ping-pong scale to 1.2 and yields once, in the IEnumerator&lt;float&gt;
    /// form used by MEC coroutines.
    /// </summary>
    System.Collections.Generic.IEnumerator<float> _BlockPressTween()
    {
        LeanTween.scale(gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.5f).setEase(LeanTweenType.pingPong);
        yield return 0;
    }

    public void OnDrag(Vector2 delta) 
    {
		if (!PuzzleManager.instance.isReady)
			return;
		
		if (PuzzleManager.instance.IsNoMoreMoves)
			return;
		
        // A disarmed block, whether released or already swiped, reports no direction.
        if (!_isDragAble) {
            PuzzleManager.instance.direction = PuzzleManager.Direction.NONE;
            return;
        }

		PuzzleManager.instance.secondPressPos    = new Vector2 (UICamera.currentTouch.pos.x, UICamera.currentTouch.pos.y);
		PuzzleManager.instance.currentSwipe      = new Vector2 (PuzzleManager.instance.secondPressPos.x - PuzzleManager.instance.firstPressPos.x, PuzzleManager.instance.secondPressPos.y - PuzzleManager.instance.firstPressPos.y);

        //make sure it was a legit swipe, not a tap
        if (PuzzleManager.instance.currentSwipe.magnitude < _dragSense) {
            return;
        }

        //스와이프 방향 체크
		if (Mathf.Abs (PuzzleManager.instance.currentSwipe.y) > Mathf.Abs (PuzzleManager.instance.currentSwipe.x)) {
			if (PuzzleManager.instance.currentSwipe.y > 0) {
				Debug.Log ("up swipe");
				PuzzleManager.instance.direction   = PuzzleManager.Direction.UP;
                _isDragAble                 = false;
            } else {
				Debug.Log ("down swipe");
                PuzzleManager.instance.direction   = PuzzleManager.Direction.DOWN;
                _isDragAble                 = false;
            }
        } else {
			if (PuzzleManager.instance.currentSwipe.x < 0) {
				Debug.Log ("left swipe");
                PuzzleManager.instance.direction   = PuzzleManager.Direction.LEFT;
                _isDragAble                 = false;
            } else {
				Debug.Log ("right swipe");
                PuzzleManager.instance.direction   = PuzzleManager.Direction.RIGHT;
                _isDragAble                 = false;
            }
        }
    }
}
