/*
 * Shows a cross-promotion image that moves through the downloader's item list on each Init, with a
 * button to the store page and a close button.
 */
using System;
using System.Text;

using UnityEngine;
using Stopwatch = System.Diagnostics.Stopwatch;

public class VelrovoCrossPromotion : MonoBehaviour 
{
	public static VelrovoCrossPromotion instance = null;

	System.Action<bool> _callbackFunc;
	StringBuilder _sb = new StringBuilder ();

	public bool isReady = false;

	public UITexture imgTexture;

	public UISprite bgSprite;

	int _index = 0;

	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
	}

	public void Init(System.Action<bool> callback)
	{
		_callbackFunc = callback;

		// The index wraps, so with 3 items it goes 1, 2, 0, 1. An empty list leaves the texture
		// unchanged.
		_index ++;
		if (_index > Singleton<VelrovoDownloader>.Instance.crossPromotionItemList.Count - 1)
		{
			_index = 0;
		}
		if (Singleton<VelrovoDownloader>.Instance.crossPromotionItemList.Count > 0)
		{
			imgTexture.mainTexture = Singleton<VelrovoDownloader>.Instance.crossPromotionItemList[_index].texture;
		}
	}

	public void OnCrossPromotionButtonClick()
	{
		Singleton<MyVelrovoUtils>.Instance.OnGoToCrossPromotionAppStoreButtonClick();
	}

	public void OnCloseButtonClick()
	{
		DestroyMe();
	}

	void DestroyMe()
	{
		// The callback always gets true and runs before the object is hidden.
		if (_callbackFunc != null)
		{
			_callbackFunc.Invoke(true);
		}
		this.gameObject.SetActive(false);
	}
}
