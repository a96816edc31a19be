/*
 * Moves a minimap view box in response to pointer press and drag. A press records the pointer x
 * and shifts the box by the pixel gap between the pointer and the box's screen position, scaled
 * into UI root units. A drag then moves the box by the pointer's total travel since that press.
 * Both paths report the box x divided by MiniMapRatio plus CameraCenterDragModify to
 * OnMapBoxMoving. A release clears the box's moving flags. OnDrag reads the x values stored by
 * OnPress, so each drag depends on the press before it.
 */
using UnityEngine;

public class MiniMap : MonoBehaviour 
{
    public UnityEngine.Camera uiCam;
    private float _quickMiniCameraWorldPosX = 0;
    private float _quickMousePosX = 0;
    private float _quickTrX = 0;

	void Start ()
	{
	}
		
	public void RunDirectMiniMapQuikView() {

	}

	public void OnPress(bool isPressed) 
	{
		if(BattleManager.instance == null)
			return;

		if(BattleManager.instance.IsBattleDone)
			return;

		if (isPressed)
		{
			MiniMapBox.instance.IsMapBoxMoving = true;
			MiniMapBox.instance.IsMiniMapQuikView = true;

            _quickMousePosX = Input.mousePosition.x;
            // Converts the box's world position to screen pixels through uiCam, so it can be
            // compared with Input.mousePosition.
            _quickMiniCameraWorldPosX = uiCam.WorldToScreenPoint(MiniMapBox.instance.transform.position).x;

            Vector3 miniCameraPos = MiniMapBox.instance.transform.localPosition;

            //마우스 이동배율에 따라 미니카메라 이동할 좌표
            float movePosDis = _quickMousePosX - _quickMiniCameraWorldPosX;
           
            // Converts the screen-pixel gap into UI root units; with UIRootContentWidth 1280,
            // Screen.width 1920 and a 300 px gap, the box moves 300 * 1280 / 1920 = 200 units.
            float notDragPosX = miniCameraPos.x + movePosDis * MiniMapManager.instance.UIRootContentWidth / Screen.width;
			MiniMapBox.instance.SetMiniCameraPos (new Vector3 (notDragPosX, miniCameraPos.y, miniCameraPos.z), MiniMapManager.instance.MiniMapRightDragMargin);

            // Read back after SetMiniCameraPos so that drags start from the position that was
            // actually applied, not from the requested one.
            _quickTrX = MiniMapBox.instance.transform.localPosition.x;
            MiniMapBox.instance.OnMapBoxMoving(MiniMapBox.instance.transform.localPosition.x / MiniMapManager.instance.MiniMapRatio + MiniMapManager.instance.CameraCenterDragModify);
        }
        else
		{
			MiniMapBox.instance.IsMapBoxMoving = false;
			MiniMapBox.instance.IsMiniMapQuikView = false;
		}
    }

	public void OnDrag (Vector2 delta)
	{
		// Only horizontal motion moves the box, so events with no x change are ignored.
		if(delta.x == 0)
			return;

		if(BattleManager.instance.IsBattleDone)
			return;

        Vector3 miniCameraPos = MiniMapBox.instance.transform.localPosition;

        // Uses the pointer's total travel since the press instead of summing per-event deltas, so
        // rounding errors cannot build up over a long drag.
        float movePosDis = Input.mousePosition.x - _quickMousePosX;
        float dragPosX = _quickTrX + movePosDis * MiniMapManager.instance.UIRootContentWidth / Screen.width;
		MiniMapBox.instance.SetMiniCameraPos (new Vector3 (dragPosX, miniCameraPos.y, miniCameraPos.z), MiniMapManager.instance.MiniMapRightDragMargin);

		MiniMapBox.instance.OnMapBoxMoving (MiniMapBox.instance.transform.localPosition.x / MiniMapManager.instance.MiniMapRatio + MiniMapManager.instance.CameraCenterDragModify);
	}
}
