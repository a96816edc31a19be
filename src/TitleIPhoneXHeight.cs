/*
 * On iPhone X-like screen ratios, grows this object's sprite width and height by addSize.
 */
using UnityEngine;

public class TitleIPhoneXHeight : MonoBehaviour 
{
	public int addSize = 0;

	void Awake()
	{
		UISprite sprite = this.gameObject.GetComponent<UISprite>();
		if(MyUtils.IsLikeIPhoneXRatio())
		{
			sprite.width += addSize;
			sprite.height += addSize;
		}
	}
}
