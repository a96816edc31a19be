using UnityEngine;

/// <summary>
/// One game of the more-games panel: its icon on the common icon frame, a "got it" mark once the
/// game is installed, and a tap that opens its store page.
/// </summary>
public class VelrovoGameItem : MonoBehaviour
{
    public UITexture iconTexture;
    public UITexture iconBackTexture;
    public UITexture gotItTexture;

    private MoreGamePackageInfo _packageInfo;

    public void Init(MoreGamePackageInfo packageInfo)
    {
        _packageInfo = packageInfo;

        iconTexture.mainTexture = packageInfo.texture;
        iconBackTexture.mainTexture = Singleton<VelrovoDownloader>.Instance.moreGameCommonImages.ICONBACK_IMG_URL;
        gotItTexture.mainTexture = Singleton<VelrovoDownloader>.Instance.moreGameCommonImages.GOTIT_IMG_URL;

        UpdateGotIt();
    }

    /// <summary>
    /// Checked again each time, since the player may have installed the game in the meantime.
    /// </summary>
    public void UpdateGotIt()
    {
        bool isInstalled = Singleton<MyVelrovoUtils>.Instance.IsAppInstalled(_packageInfo.packageJson.AOS_PACKAGE);
        gotItTexture.gameObject.SetActive(isInstalled);
    }

    public void OnClick()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        MyUtils.MoveToUrl(Singleton<MyVelrovoUtils>.Instance.GetMarketUrl(_packageInfo.packageJson.AOS_PACKAGE));
    }
}
