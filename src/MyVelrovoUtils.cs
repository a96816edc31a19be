/*
 * Gathers store, social, support and promotion links for the game and opens them through
 * MyUtils.MoveToUrl, checks on Android whether another package is installed, and keeps a first-run
 * flag in PlayerPrefs. Store links are built from Application.identifier or a given bundle id,
 * partly with a shared StringBuilder that is emptied after each use. A reward query posts the
 * device's last twelve ID characters and a game id in a coroutine, and hands the parsed reward to
 * a callback held in one field until it is used. VelrovoDownloader reads the more-game list
 * address and the cross-promotion URL from here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using U3D.Threading;
using UnityEngine;
using UnityEngine.Networking;

public class MyVelrovoUtils : Singleton<MyVelrovoUtils>
{
    /// <summary>
    /// Package name of the promoted app; both the store-page button and the installed check use it.
    /// </summary>
    public static string _crossPromotionAppBundle = "com.example.defenseking";

    public const string apple_app_id = "YOUR_APPLE_APP_ID";
    public const string velrovo_gameId = "YOUR_GAME_ID";

    /// <summary>
    /// Downloaded by VelrovoDownloader as the JSON list that drives the more-game images.
    /// </summary>
    public const string velrovo_moregame_list_url = "https://cdn.studio.example/new_morelist/hard/morelist.json";

    public const string velrovo_facebook_url = "https://www.facebook.com/studioplaygames";
    public const string velrovo_youtube_url = "https://www.youtube.com/channel/YOUR_CHANNEL_ID";
    public const string velrovo_zendesk_url_ko = "https://support.studio.example/hc/ko";
    public const string velrovo_zendesk_url_en = "https://support.studio.example/hc/en-us";
    public const string velrovo_moregame_google_url = "https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID";
    public const string velrovo_moregame_ios_over_12_url = "itms-apps://geo.itunes.apple.com/developer/studio/idYOUR_DEVELOPER_ID";
    public const string velrovo_moregame_ios_over_11_url = "itms-apps://itunes.apple.com/developer/studio/idYOUR_DEVELOPER_ID";
    public const string velrovo_moregame_ios_below_11_url = "itms-apps://appstore.com/studio";
    public const string velrovo_moregame_web_url = "https://www.studio.example/";

    public const string velrovo_aos_gdpr_url = "http://gdprinfo.studio.example:33364/GdprServer/aosdesc.html";
    public const string velrovo_ios_gdpr_url = "http://gdprinfo.studio.example:33364/GdprServer/iosdesc.html";

    public const string velrovo_refund_policy_url_ko = "http://www.studio.example/refundkr.html";

    /// <summary>
    /// StartInqueryVelrovoDoor posts its form to this address.
    /// </summary>
    const string _velrovo_door_server_url = "http://reward.studio.example:33364/GameData/GameReward.aspx";

    /// <summary>
    /// Holds the callback of the latest InqueryVelrovoDoor call; it is cleared once invoked, so
    /// each stored callback fires at most once.
    /// </summary>
    Action<int> _callbackVelrovoDoorReward;

    /// <summary>
    /// PlayerPrefs key for the first-run flag, stored as 1 or 0.
    /// </summary>
    const string _PP_IS_APP_FIRST_RUN = "IsAppFirstRun";

    /// <summary>
    /// Reused by GetMarketUrl and reset to length zero after each build.
    /// </summary>
    StringBuilder _sb = new StringBuilder();

    protected MyVelrovoUtils() {}

    public void SetiCloudNoBackupFlag()
    {
    }

    public void OpenFacebookPage()
    {
        MyUtils.MoveToUrl(velrovo_facebook_url);
    }

    public void OpenYouTubePage()
    {
        MyUtils.MoveToUrl(velrovo_youtube_url);
    }

    /// <summary>
    /// Web store link for this app, built from Application.identifier; OpenNativeShare also uses it
    /// as the share text.
    /// </summary>
    public string GetShareAppUrl()
    {
        return string.Format("https://play.google.com/store/apps/details?id={0}", Application.identifier);
    }

    public string GetMarketAppUrl()
    {
        return string.Format("market://details?id={0}", Application.identifier);
    }

    /// <summary>
    /// Opens the web store link, while OpenReviewPage opens the market: scheme link from
    /// GetMarketUrl.
    /// </summary>
    public void OpenMarketPage()
    {
        string url = GetShareAppUrl();
        MyUtils.MoveToUrl(url);
    }

    public void OpenReviewPage()
    {
        string url = GetMarketUrl(Application.identifier);

        MyUtils.MoveToUrl(url);
    }

    // 고객센터(젠데스크) 페이지 열기
    public void OpenZendeskPage()
    {
        // The option language is compared with the enum name of LanguageCode.KO; every other value
        // goes to the English support page.
        string language = PPManager.GetOptionLanguage();
        if (language == LanguageCode.KO.ToString())
        {
            MyUtils.MoveToUrl(velrovo_zendesk_url_ko);
        }
        else
        {
            MyUtils.MoveToUrl(velrovo_zendesk_url_en);
        }
    }

    // 환불규정 (한국어만) 페이지 열기
    public void OpenShopRefundPolicyPage()
    {
        // For any non-Korean language nothing opens.
        if (MyUtils.IsKoreaLanguage() == true)
        {
            MyUtils.MoveToUrl(velrovo_refund_policy_url_ko);
        }
    }

    // 명작시리즈 게임 모두 보기 
    public void OpenMoreGameURL()
    {
        MyUtils.MoveToUrl(velrovo_moregame_google_url);
    }

    // 네이티브 공유창 열기.
    public void OpenNativeShare()
    {
        // The URL is built on the calling thread; only creating and showing the share sheet is
        // queued to Unity's main thread through the Dispatcher.
        var content = GetShareAppUrl();

        Dispatcher.instance.ToMainThread(() =>
        {
            new NativeShare()
               .SetText(content)
               .Share();
        });
    }


    /// <summary>
    /// Asks the Android package manager for a launch intent for bundleID; a non-null intent counts
    /// as installed. A package with no launch intent, or any exception from the Java calls, which
    /// is logged, gives false.
    /// </summary>
    public bool IsAppInstalled(string bundleID)
    {
        bool isInstalled = false;

        try
        {
            AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
            AndroidJavaObject launchIntent = null;

            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);

            if (launchIntent != null)
            {
                isInstalled = true;
            }
        }
        catch (Exception e)
        {
            Debug.Log("IsAppInstalled try catch exception" + e.Message);
            isInstalled = false;
        }

        return isInstalled;
    }


    /// <summary>
    /// Fixes os to aos and adds this app's identifier and the plugin's country code; for identifier
    /// com.a.b and country KR the query reads os=aos&amp;id=com.a.b&amp;country=KR&amp;screen=row.
    /// VelrovoDownloader fetches the cross-promotion JSON from this URL.
    /// </summary>
    public string GetVelrovoCrossPromotionUrl()
    {
        string OS = "aos";
        string bundleID = Application.identifier;
        string countryCode = MyPluginManager.GetCountryCode();
        OS = "aos";

        string url = string.Format("http://cross.studio.example/ExtNotify/ExtNotify.aspx?os={0}&id={1}&country={2}&screen=row", OS, bundleID, countryCode);


        return url;
    }


    public string GetMarketUrl(string bundleId)
    {
        string url = string.Empty;

        // Length = 0 empties the shared builder so the next caller starts from a blank buffer.
        url = _sb.AppendFormat("market://details?id={0}", bundleId).ToString();
        _sb.Length = 0;

        return url;
    }

    /// <summary>
    /// Takes the last 12 characters of SystemInfo.deviceUniqueIdentifier in upper case: an
    /// identifier ending in a1b2c3d4e5f6 gives A1B2C3D4E5F6. An identifier shorter than 12
    /// characters makes Substring throw ArgumentOutOfRangeException.
    /// </summary>
    public string GetVelrovo12UUID()
    {
        string idString = SystemInfo.deviceUniqueIdentifier;
        string last12StringID = idString.Substring(idString.Length - 12);
        last12StringID = last12StringID.ToUpper();
        return last12StringID;
    }

    /// <summary>
    /// Only one callback is held: a second call before the first request finishes replaces it, so
    /// the first reply reaches the newer callback and the later reply finds none to call.
    /// </summary>
    public void InqueryVelrovoDoor(string last_12_uuid, string gameId, Action<int> callbackVelrovoDoorReward)
    {
        _callbackVelrovoDoorReward = callbackVelrovoDoorReward;

        StartCoroutine(StartInqueryVelrovoDoor(last_12_uuid, gameId));
    }

    /// <summary>
    /// Sends idx and gameId as a form post and reports through the stored callback: a body that
    /// parses to a positive integer is passed on, so 150 gives 150. A network or HTTP error, null
    /// text, a body such as 0 or -5, or text that int.Parse rejects such as abc all give 0.
    /// </summary>
    IEnumerator StartInqueryVelrovoDoor(string last_12_uuid, string gameId)
    {
        List<IMultipartFormSection> formData = new List<IMultipartFormSection>();

        Dictionary<string, string> formField = new Dictionary<string, string>();

        formField.Add("idx", last_12_uuid);
        formField.Add("gameId", gameId);

        UnityWebRequest www = UnityWebRequest.Post(_velrovo_door_server_url, formField);

        // Marks the body as a URL-encoded form.
        www.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");

        yield return www.Send();

        if (www.isNetworkError || www.isHttpError)
        {
            if (_callbackVelrovoDoorReward != null)
            {
                _callbackVelrovoDoorReward.Invoke(0);
                _callbackVelrovoDoorReward = null;
            }
        }
        else
        {
            if (www.downloadHandler.text == null)
            {
                if (_callbackVelrovoDoorReward != null)
                {
                    _callbackVelrovoDoorReward.Invoke(0);
                    _callbackVelrovoDoorReward = null;
                }
            }
            else
            {
                try
                {
                    // int.Parse throws on non-numeric or out-of-range text; the catch below turns
                    // both into a reward of 0.
                    int rewardGPoint = int.Parse(www.downloadHandler.text);
                    if (rewardGPoint > 0)
                    {
                        if (_callbackVelrovoDoorReward != null)
                        {
                            _callbackVelrovoDoorReward.Invoke(rewardGPoint);
                            _callbackVelrovoDoorReward = null;
                        }
                    }
                    else
                    {
                        if (_callbackVelrovoDoorReward != null)
                        {
                            _callbackVelrovoDoorReward.Invoke(0);
                            _callbackVelrovoDoorReward = null;
                        }
                    }
                }
                catch (Exception)
                {
                    if (_callbackVelrovoDoorReward != null)
                    {
                        _callbackVelrovoDoorReward.Invoke(0);
                        _callbackVelrovoDoorReward = null;
                    }
                }
            }
        }

        yield return null;
    }


    /// <summary>
    /// Stores 1 for true and 0 for false under the first-run key.
    /// </summary>
    public static void SetIsAppFirstRun(bool isOn)
    {
        PlayerPrefs.SetInt(_PP_IS_APP_FIRST_RUN, isOn == true ? 1 : 0);
    }

    /// <summary>
    /// A missing key is first written as 1, so the flag reads true until SetIsAppFirstRun(false) is
    /// called; only a stored 1 counts as true.
    /// </summary>
    public static bool IsAppFirstRun()
    {
        if (PlayerPrefs.HasKey(_PP_IS_APP_FIRST_RUN) == false)
        {
            PlayerPrefs.SetInt(_PP_IS_APP_FIRST_RUN, 1);
        }

        int appFirstRun = PlayerPrefs.GetInt(_PP_IS_APP_FIRST_RUN);
        if (appFirstRun == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Opens the market: store page of the promoted package rather than of this app.
    /// </summary>
    public void OnGoToCrossPromotionAppStoreButtonClick()
    {
        var url = Singleton<MyVelrovoUtils>.Instance.GetMarketUrl(_crossPromotionAppBundle);
        MyUtils.MoveToUrl(url);
    }

    /// <summary>
    /// Returns whatever IsAppInstalled gives, so a failing Java call also reads as not installed.
    /// </summary>
    public bool IsCrossPromotionAppInstalled()
    {
        return Singleton<MyVelrovoUtils>.Instance.IsAppInstalled(_crossPromotionAppBundle);
    }

}
