/*
 * When MyUtils.IsLikeIPhoneXRatio returns true, shifts an NGUI sprite or widget by half of the
 * configured per-side offsets, applied once from Awake. Each offset moves both anchors on its axis
 * by the same amount, so the element moves without changing size.
 */
using UnityEngine;

public class IPhoneXRatio : MonoBehaviour
{
    public bool useTopOffset = false;
    public int topOffsetValue = 0;
    public bool useBottomOffset = false;
    public int bottomOffsetValue = 0;
    public bool useLeftOffset = false;
    public int leftOffsetValue = 0;
    public bool useRightOffset = false;
    public int rightOffsetValue = 0;

	void Awake()
	{
		UpdateOffset();
	}

	/// <summary>
	/// Adds to the anchors' current absolute values, so each further call shifts the element again
	/// by the same amount.
	/// </summary>
	public void UpdateOffset()
	{
		// Values are halved and truncated toward zero: 45 gives 22 and 1 gives 0.
		int offsetY_Up = (int)(topOffsetValue * 0.5f);
		int offsetY_Down = (int)(bottomOffsetValue * 0.5f);
		int offsetX_Left = (int)(leftOffsetValue * 0.5f);
		int offsetX_Right = (int)(rightOffsetValue * 0.5f);

		if (true == MyUtils.IsLikeIPhoneXRatio())	// 아이폰X, 아이폰XS 비율 체크
		{
			// NGUI 고려
			UISprite uiSprite = gameObject.GetComponent<UISprite>();
			// A UISprite is preferred, and the UIWidget lookup runs only when none is found; with
			// neither component present the call changes nothing.
			if (null != uiSprite)
			{
				if (true == useTopOffset)
				{
					// Top moves the element down and bottom moves it up. With both flags set, top
					// 40 and bottom 20 give a net shift of -20 + 10 = -10.
					uiSprite.topAnchor.absolute -= offsetY_Up;
					uiSprite.bottomAnchor.absolute -= offsetY_Up;
				}
				if (true == useBottomOffset)
				{
					uiSprite.topAnchor.absolute += offsetY_Down;
					uiSprite.bottomAnchor.absolute += offsetY_Down;
				}
				if (true == useLeftOffset)
				{
					uiSprite.leftAnchor.absolute += offsetX_Left;
					uiSprite.rightAnchor.absolute += offsetX_Left;
				}
				if (true == useRightOffset)
				{
					uiSprite.leftAnchor.absolute -= offsetX_Right;
					uiSprite.rightAnchor.absolute -= offsetX_Right;
				}
			}
			else
			{
				UIWidget uiWidget = gameObject.GetComponent<UIWidget>();
				if (null != uiWidget)
				{
					if (true == useTopOffset)
					{
						uiWidget.topAnchor.absolute -= offsetY_Up;
						uiWidget.bottomAnchor.absolute -= offsetY_Up;
					}
					if (true == useBottomOffset)
					{
						uiWidget.topAnchor.absolute += offsetY_Down;
						uiWidget.bottomAnchor.absolute += offsetY_Down;
					}
					if (true == useLeftOffset)
					{
						uiWidget.leftAnchor.absolute += offsetX_Left;
						uiWidget.rightAnchor.absolute += offsetX_Left;
					}
					if (true == useRightOffset)
					{
						uiWidget.leftAnchor.absolute -= offsetX_Right;
						uiWidget.rightAnchor.absolute -= offsetX_Right;
					}
				}
			}
		}
	}
}
