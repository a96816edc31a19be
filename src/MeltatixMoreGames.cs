/*
 * Fills a "more games" panel from downloaded data and handles its buttons. Init stores a close
 * callback and assigns four common textures from the VelrovoDownloader singleton. It then shuffles
 * the downloaded package list and shows as many grid items as both the grid and the list allow,
 * giving each item one package. Closing calls the callback with true, may show a cross-promotion
 * popup once, and then deactivates the panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(UITexture))]
public class MeltatixMoreGames : MonoBehaviour
{
    //--------------------------------------------------------------------------------
    // static
    //--------------------------------------------------------------------------------

    public static MeltatixMoreGames instance = null;

    //--------------------------------------------------------------------------------
    // const
    //--------------------------------------------------------------------------------
                                           
    //--------------------------------------------------------------------------------
    // delegate
    //--------------------------------------------------------------------------------

    //--------------------------------------------------------------------------------
    // private
    //--------------------------------------------------------------------------------
    private System.Action<bool> _callbackFunc;

    private System.Text.StringBuilder _sb = new System.Text.StringBuilder();
    List<MoreGamePackageInfo> _moreGamePackageList = new List<MoreGamePackageInfo>();

    //--------------------------------------------------------------------------------
    // public
    //--------------------------------------------------------------------------------
    [SerializeField]
    public UITexture bgImageTexture;
    [SerializeField]
    public UITexture xBtnTexture;
    [SerializeField]
    public UITexture moreBtnTexture;
    [SerializeField]
    public UITexture startBtnTexture;

    // moregame
    public GameObject moreGameItemObj;
    [SerializeField]
    public UIGrid moreGameGrid;
    private VelrovoGameItem[] _moreGameItemsArray;

    public bool _isFade = false;

    //--------------------------------------------------------------------------------
    // property
    //--------------------------------------------------------------------------------

    //--------------------------------------------------------------------------------
    // field
    //--------------------------------------------------------------------------------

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
        bgImageTexture.mainTexture = Singleton<VelrovoDownloader>.Instance.moreGameCommonImages.BG_IMG_URL_ROW;
        xBtnTexture.mainTexture = Singleton<VelrovoDownloader>.Instance.moreGameCommonImages.X_IMG_URL;
        moreBtnTexture.mainTexture = Singleton<VelrovoDownloader>.Instance.moreGameCommonImages.MORE_IMG_URL;
        startBtnTexture.mainTexture = Singleton<VelrovoDownloader>.Instance.moreGameCommonImages.START_IMG_URL;

        // Without includeInactive, only children active at this moment are collected, so items
        // hidden by an earlier Init are not found again.
        _moreGameItemsArray = moreGameGrid.GetComponentsInChildren<VelrovoGameItem>();
        // No copy is made here, so this field refers to the same list object the downloader holds.
        _moreGamePackageList = Singleton<VelrovoDownloader>.Instance.moreGamePackageList;
        ListHelper.Shuffle(_moreGamePackageList);

        // 비활성화
        for(int i=0; i < _moreGameItemsArray.Length; i++)
        {
            _moreGameItemsArray[i].gameObject.SetActive(false);
        }

        // With 6 grid items and 4 packages, the length is 4: items 0 to 3 are shown, and items 4
        // and 5 stay hidden.
        int _length = Math.Min(_moreGameItemsArray.Length, _moreGamePackageList.Count);
        // 활성화
        for(int i=0; i < _length ; i++)
        {
            _moreGameItemsArray[i].gameObject.SetActive(true);
            _moreGameItemsArray[i].Init(_moreGamePackageList[i]);
        }
    }

    public void UpdateGotIt()
    {
        // This runs over every collected item, hidden ones included, and needs Init to have filled
        // the array first.
        for(int i=0;i < _moreGameItemsArray.Length; i++)
        {
            _moreGameItemsArray[i].UpdateGotIt();
        }
    }
    
    public void OnMoreGameButtonClick()
    {
        Singleton<MyVelrovoUtils>.Instance.OpenMoreGameURL();
    }


    public void OnCloseButtonClick()
    {
       DestroyMe(); 
    }

    private void DestroyMe()
    {
        // The callback runs before the cross-promotion check, whether or not that popup is shown.
        if(_callbackFunc != null)
        {
            _callbackFunc(true);
        }
        // Cross Promotion
        if(MenuManager.instance.IsAbleShowCrossPromotion == true && Singleton<VelrovoDownloader>.Instance.IsReadyCrossPromotion())
        {
            MenuManager.instance.IsAbleShowCrossPromotion = false;

            if(Singleton<MyVelrovoUtils>.Instance.IsCrossPromotionAppInstalled() == false)
            {
                // The popup's result is ignored here.
                System.Action<bool> whenUserDo = delegate(bool bRc)
                {  
                };
                PopupManager.instance.ShowVelrovoCrossPromotion(whenUserDo);
            }
        }
        // The panel is only hidden; its GameObject is not destroyed here.
        gameObject.SetActive(false);
    }
}
