/*
 * Downloads the more-game list and the cross-promotion list as JSON, then fetches each image they
 * call for and keeps the textures in public lists and a common-image holder. Init starts both list
 * requests side by side; each successful parse starts a coroutine that launches one download per
 * image, and each success bumps a counter. IsReadyMoreGame and IsReadyCrossPromotion compare those
 * counters with the list sizes, so readiness comes only after every needed image has loaded.
 * Images are cached as files under persistentDataPath/moregame, keyed by the last URL segment, and
 * read from there instead of downloaded when present.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

public class VelrovoDownloader : Singleton<VelrovoDownloader>
{
    /// <summary>
    /// Set on the first Init call and never cleared, so Init does its work once per run.
    /// </summary>
    bool _isInit;

    /// <summary>
    /// Receives the seven shared textures; each slot is written by LoadMoreGameCommonTextureFromWeb
    /// for its type.
    /// </summary>
    public MoreGameCommonImages moreGameCommonImages;
    /// <summary>
    /// Entries are added as cache reads run or downloads finish, so the order follows completion,
    /// not the order in the JSON.
    /// </summary>
    public List<MoreGamePackageInfo> moreGamePackageList = new List<MoreGamePackageInfo>();
    MoreGameTotalJson _moreGameTotalJson;
    /// <summary>
    /// Counts packages that are done, whether skipped or successfully loaded; a failed download
    /// never adds, so the count then stays below the package total.
    /// </summary>
    int _downloadCount_PackageImage;
    /// <summary>
    /// Counts successful common-image loads; seven means all of them are in.
    /// </summary>
    int _downloadCount_CommonImage;

    /// <summary>
    /// Filled in completion order, like moreGamePackageList.
    /// </summary>
    public List<CrossPromotionItemInfo> crossPromotionItemList = new List<CrossPromotionItemInfo>();
    CrossPromotionTotalJson _crossPromotionTotalJson;
    /// <summary>
    /// Counts successful cross-promotion image loads.
    /// </summary>
    int _downloadCount_CrossPromotion;

    protected VelrovoDownloader() {}

    /// <summary>
    /// Keeps this object across scene loads so its downloads and textures survive scene changes.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// The flag is set before the reachability check, so a call made while offline still uses up
    /// the single initialization and later calls do nothing. The two list requests run
    /// concurrently, and each starts its image coroutine only when its JSON arrived and parsed.
    /// </summary>
    public void Init()
    {
        if (_isInit)
            return;
        _isInit = true;

        if (Application.internetReachability == NetworkReachability.NotReachable) return;

        LoadMoreGamesResultFromWeb(
            (success) =>
            {
                if (success)
                {
                    StartCoroutine(LoadAllMoreGameImages());
                }
            }
            );
        LoadCrossPromotionFromWeb(
            (success) =>
            {
                if (success)
                {
                    StartCoroutine(LoadAllCrossPromotionImages());
                }
            }
            );
    }

    StringBuilder _sb = new StringBuilder();

    /// <summary>
    /// Passes the body text to callback, or null on a network or HTTP error. The try wraps the
    /// callback itself, so if the callback throws, for example when JsonUtility.FromJson meets
    /// malformed JSON, the callback runs a second time with null and the caller reports failure.
    /// </summary>
    IEnumerator LoadTextFromWeb(string url, System.Action<string> callback)
    {
        UnityWebRequest www = UnityWebRequest.Get(url);
        yield return www.Send();

        if (www.isNetworkError || www.isHttpError)
        {
            callback(null);
        }
        else
        {
            Debug.Log("LoadTextFromWeb result: " + www.downloadHandler.text);
            try
            {
                callback(www.downloadHandler.text);
            }
            catch
            {
                callback(null);
            }
        }

        yield return null;
    }


    /// <summary>
    /// The common-image check runs first, and that count can only rise after the list JSON has
    /// parsed, so _moreGameTotalJson is read only once set. With isCheckShowRate, Random.Range(0,
    /// 100) gives 0 to 99 and the menu shows when the roll is at most RATE: RATE 30 shows on 31 of
    /// 100 rolls, RATE 99 or more always shows.
    /// </summary>
    public bool IsReadyMoreGame(bool isCheckShowRate)
    {
        if (_downloadCount_CommonImage < 7)
        {
            return false;
        }

        if (_downloadCount_PackageImage < _moreGameTotalJson.PACKAGE.Count)
        {
            return false;
        }

        // The deny list can block this app either by its identifier or by the apple_app_id
        // constant.
        if (_moreGameTotalJson.DENY_APPID.Contains(Application.identifier) || _moreGameTotalJson.DENY_APPID.Contains(MyVelrovoUtils.apple_app_id))
        {
            return false;
        }

        if (isCheckShowRate && UnityEngine.Random.Range(0, 100) > _moreGameTotalJson.RATE)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// On success the parsed list replaces _moreGameTotalJson before callback(true) runs, so the
    /// image step reads the new data.
    /// </summary>
    private void LoadMoreGamesResultFromWeb(System.Action<bool> callback)
    {
        StartCoroutine(LoadTextFromWeb
            (
            MyVelrovoUtils.velrovo_moregame_list_url,
            jsonResult =>
            {
                if (jsonResult != null)
                {
                    _moreGameTotalJson = JsonUtility.FromJson<MoreGameTotalJson>(jsonResult);
                    callback(true);
                }
                else
                {
                    callback(false);
                }
            }));
    }

    private void LoadCrossPromotionFromWeb(System.Action<bool> callback)
    {
        // The URL carries this app's identifier and country code, built in MyVelrovoUtils.
        string url = Singleton<MyVelrovoUtils>.Instance.GetVelrovoCrossPromotionUrl();
        StartCoroutine(LoadTextFromWeb
            (
            url,
            jsonResult =>
            {
                if (jsonResult != null)
                {
                    _crossPromotionTotalJson = JsonUtility.FromJson<CrossPromotionTotalJson>(jsonResult);
                    callback(true);
                }
                else
                {
                    callback(false);
                }
            }));
    }

    /// <summary>
    /// The folder is created before any image is saved. The seven common images and the package
    /// images all download in parallel; this coroutine only starts them and ends at once without
    /// waiting.
    /// </summary>
    IEnumerator LoadAllMoreGameImages()
    {
        CreateMoreGameFolder();

        StartCoroutine(LoadMoreGameCommonTextureFromWeb(_moreGameTotalJson.BG_IMG_URL_ROW, MoreGameTotalImgType.BG_IMG_URL_ROW,
            success =>
            {
                if (success == true)
                    ++_downloadCount_CommonImage;
            }));
        StartCoroutine(LoadMoreGameCommonTextureFromWeb(_moreGameTotalJson.BG_IMG_URL_COL, MoreGameTotalImgType.BG_IMG_URL_COL,
          success =>
          {
              if (success == true)
                  ++_downloadCount_CommonImage;
          }));
        StartCoroutine(LoadMoreGameCommonTextureFromWeb(_moreGameTotalJson.GOTIT_IMG_URL, MoreGameTotalImgType.GOTIT_IMG_URL,
          success =>
          {
              if (success == true)
                  ++_downloadCount_CommonImage;
          }));
        StartCoroutine(LoadMoreGameCommonTextureFromWeb(_moreGameTotalJson.ICONBACK_IMG_URL, MoreGameTotalImgType.ICONBACK_IMG_URL,
          success =>
          {
              if (success == true)
                  ++_downloadCount_CommonImage;
          }));
        StartCoroutine(LoadMoreGameCommonTextureFromWeb(_moreGameTotalJson.MORE_IMG_URL, MoreGameTotalImgType.MORE_IMG_URL,
          success =>
          {
              if (success == true)
                  ++_downloadCount_CommonImage;
          }));
        StartCoroutine(LoadMoreGameCommonTextureFromWeb(_moreGameTotalJson.START_IMG_URL, MoreGameTotalImgType.START_IMG_URL,
          success =>
          {
              if (success == true)
                  ++_downloadCount_CommonImage;
          }));
        StartCoroutine(LoadMoreGameCommonTextureFromWeb(_moreGameTotalJson.X_IMG_URL, MoreGameTotalImgType.X_IMG_URL,
          success =>
          {
              if (success == true)
                  ++_downloadCount_CommonImage;
          }));

        // Every package is counted once, either here when skipped or later in its download
        // callback, so a full count equals PACKAGE.Count.
        for (int i = 0; i < _moreGameTotalJson.PACKAGE.Count; ++i)
        {
            if (_moreGameTotalJson.PACKAGE[i].AOS_PACKAGE.Equals(Application.identifier) ||                         // Here is own. Don't show
                  _moreGameTotalJson.PACKAGE[i].AOS_PACKAGE.Equals(string.Empty) ||                                 // Don't have a Platform
                  _moreGameTotalJson.PACKAGE[i].AOS_PACKAGE.Equals("empty"))
            {
                // A skipped package still bumps the counter so it never holds readiness back.
                ++_downloadCount_PackageImage;
                continue;
            }

            string countryCode = MyPluginManager.GetCountryCode();

            // When the country code is the literal "empty", any package with an allow or deny list
            // is skipped, as neither list can be checked.
            if (countryCode == "empty")
            {
                if (_moreGameTotalJson.PACKAGE[i].AOS_ALLOW_CONTRY_CODE.Equals(string.Empty) == false ||
                       _moreGameTotalJson.PACKAGE[i].AOS_DENY_CONTRY_CODE.Equals(string.Empty) == false)
                {
                    ++_downloadCount_PackageImage;
                    continue;
                }
            }
            else
            {
                // A non-empty allow list must contain the country and the deny list must not: with
                // an allow list naming KR and JP, a KR device keeps the package and a US device
                // skips it.
                if (_moreGameTotalJson.PACKAGE[i].AOS_ALLOW_CONTRY_CODE.Equals(string.Empty) == false)
                {
                    if (_moreGameTotalJson.PACKAGE[i].AOS_ALLOW_CONTRY_CODE.Contains(countryCode) == false)
                    {
                        ++_downloadCount_PackageImage;
                        continue;
                    }
                }
                if (_moreGameTotalJson.PACKAGE[i].AOS_DENY_CONTRY_CODE.Contains(countryCode))
                {
                    ++_downloadCount_PackageImage;
                    continue;
                }
            }
            StartCoroutine(LoadPackageTextureFromWeb(_moreGameTotalJson.PACKAGE[i],
                success =>
                {
                    if (success == true)
                        ++_downloadCount_PackageImage;
                }));
        }

        yield return null;
    }

    /// <summary>
    /// A cached file wins over the network. The request adds .png to IMG_URL while the cache name
    /// is the bare last URL segment, so both branches use the same name. A failed request or
    /// texture read adds nothing to the list and reports false.
    /// </summary>
    private IEnumerator LoadPackageTextureFromWeb(MoreGamePackageJson packageJson, System.Action<bool> callback)
    {
        string imgName = Path.GetFileName(packageJson.IMG_URL);
        if (IsExistMoreGameImage(imgName))
        {
            Texture2D texture = LoadMoreGameImage(imgName);
            MoreGamePackageInfo packageInfo = new MoreGamePackageInfo();
            packageInfo.packageJson = packageJson;
            packageInfo.texture = texture;
            moreGamePackageList.Add(packageInfo);
            callback(true);
            yield break;
        }

        string url = _sb.AppendFormat("{0}.png", packageJson.IMG_URL).ToString();
        _sb.Length = 0;

        UnityWebRequest www = UnityWebRequestTexture.GetTexture(url);
        yield return www.Send();

        if (www.isNetworkError || www.isHttpError)
        {
            callback(false);
        }
        else
        {
            Debug.Log("LoadPackageTextureFromWeb OK url: " + url);
            try
            {
                Texture2D texture = DownloadHandlerTexture.GetContent(www);

                MoreGamePackageInfo packageInfo = new MoreGamePackageInfo();
                packageInfo.packageJson = packageJson;
                packageInfo.texture = texture;

                moreGamePackageList.Add(packageInfo);
                SaveMoreGameImage(imgName, texture);
                callback(true);
            }
            catch
            {
                callback(false);
            }
        }

        yield return null;
    }

    /// <summary>
    /// Same cache-then-download flow as packages, but the texture goes into the
    /// moreGameCommonImages slot picked by type instead of into a list.
    /// </summary>
    private IEnumerator LoadMoreGameCommonTextureFromWeb(string imgUrl, MoreGameTotalImgType type, System.Action<bool> callback)
    {
        string imgName = Path.GetFileName(imgUrl);
        if (IsExistMoreGameImage(imgName))
        {
            Texture2D tex = LoadMoreGameImage(imgName);

            switch (type)
            {
                case MoreGameTotalImgType.BG_IMG_URL_ROW:
                    moreGameCommonImages.BG_IMG_URL_ROW = tex;
                    break;
                case MoreGameTotalImgType.BG_IMG_URL_COL:
                    moreGameCommonImages.BG_IMG_URL_COL = tex;
                    break;
                case MoreGameTotalImgType.GOTIT_IMG_URL:
                    moreGameCommonImages.GOTIT_IMG_URL = tex;
                    break;
                case MoreGameTotalImgType.ICONBACK_IMG_URL:
                    moreGameCommonImages.ICONBACK_IMG_URL = tex;
                    break;
                case MoreGameTotalImgType.MORE_IMG_URL:
                    moreGameCommonImages.MORE_IMG_URL = tex;
                    break;
                case MoreGameTotalImgType.START_IMG_URL:
                    moreGameCommonImages.START_IMG_URL = tex;
                    break;
                case MoreGameTotalImgType.X_IMG_URL:
                    moreGameCommonImages.X_IMG_URL = tex;
                    break;
            }
            callback(true);
            yield break;
        }


        string url = _sb.AppendFormat("{0}.png", imgUrl).ToString();
        _sb.Length = 0;

        UnityWebRequest www = UnityWebRequestTexture.GetTexture(url);
        yield return www.Send();

        if (www.isNetworkError || www.isHttpError)
        {
            callback(false);
        }
        else
        {
            Debug.Log("LoadMoreGameCommonTextureFromWeb OK url: " + url);
            try
            {
                Texture2D tex = DownloadHandlerTexture.GetContent(www);
                switch (type)
                {
                    case MoreGameTotalImgType.BG_IMG_URL_ROW:
                        moreGameCommonImages.BG_IMG_URL_ROW = tex;
                        break;
                    case MoreGameTotalImgType.BG_IMG_URL_COL:
                        moreGameCommonImages.BG_IMG_URL_COL = tex;
                        break;
                    case MoreGameTotalImgType.GOTIT_IMG_URL:
                        moreGameCommonImages.GOTIT_IMG_URL = tex;
                        break;
                    case MoreGameTotalImgType.ICONBACK_IMG_URL:
                        moreGameCommonImages.ICONBACK_IMG_URL = tex;
                        break;
                    case MoreGameTotalImgType.MORE_IMG_URL:
                        moreGameCommonImages.MORE_IMG_URL = tex;
                        break;
                    case MoreGameTotalImgType.START_IMG_URL:
                        moreGameCommonImages.START_IMG_URL = tex;
                        break;
                    case MoreGameTotalImgType.X_IMG_URL:
                        moreGameCommonImages.X_IMG_URL = tex;
                        break;
                }

                // A null downloaded texture is not saved and counts as a failure.
                if (tex != null)
                {
                    SaveMoreGameImage(imgName, tex);
                    callback(true);
                }
                else
                {
                    callback(false);
                }
            }
            catch
            {
                callback(false);
            }
        }

        yield return null;
    }

    /// <summary>
    /// Before the list has loaded the count is zero, so the first check returns false without
    /// reading _crossPromotionTotalJson. An empty notilist also keeps it false, and one failed
    /// image keeps the count below the list size for the rest of the run.
    /// </summary>
    public bool IsReadyCrossPromotion()
    {
        if (_downloadCount_CrossPromotion <= 0)
        {
            return false;
        }

        if (_downloadCount_CrossPromotion < _crossPromotionTotalJson.notilist.Count)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Starts one download per notilist entry and returns at once; the counter rises as each one
    /// succeeds.
    /// </summary>
    IEnumerator LoadAllCrossPromotionImages()
    {
        for (int i = 0; i < _crossPromotionTotalJson.notilist.Count; ++i)
        {
            StartCoroutine(LoadCrossPromotionTextureFromWeb(_crossPromotionTotalJson.notilist[i],
                success =>
                {
                    if (success == true)
                        ++_downloadCount_CrossPromotion;
                }));
        }

        yield return null;
    }

    /// <summary>
    /// Cross-promotion images share the moregame cache folder and its file-name keys with the
    /// more-game images, so equal last URL segments map to one file.
    /// </summary>
    IEnumerator LoadCrossPromotionTextureFromWeb(CrossPromotionItem item, System.Action<bool> callback)
    {
        string imgName = Path.GetFileName(item.url);
        if (IsExistMoreGameImage(imgName))
        {
            Texture2D texture = LoadMoreGameImage(imgName);
            CrossPromotionItemInfo itemInfo = new CrossPromotionItemInfo();
            itemInfo.id = item.id;
            itemInfo.texture = texture;
            crossPromotionItemList.Add(itemInfo);
            callback(true);
            yield break;
        }

        string url = _sb.AppendFormat("{0}.png", item.url).ToString();
        _sb.Length = 0;

        UnityWebRequest www = UnityWebRequestTexture.GetTexture(url);
        yield return www.Send();

        if (www.isNetworkError || www.isHttpError)
        {
            callback(false);
        }
        else
        {
            Debug.Log("LoadCrossPromotionTextureFromWeb OK url: " + url);
            try
            {
                Texture2D texture = DownloadHandlerTexture.GetContent(www);

                CrossPromotionItemInfo itemInfo = new CrossPromotionItemInfo();
                itemInfo.id = item.id;
                itemInfo.texture = texture;

                crossPromotionItemList.Add(itemInfo);
                SaveMoreGameImage(imgName, texture);
                callback(true);
            }
            catch
            {
                callback(false);
            }
        }

        yield return null;
    }

    /// <summary>
    /// An IOException while creating the folder is only logged and the downloads carry on.
    /// </summary>
    public void CreateMoreGameFolder()
    {
        string path = Application.persistentDataPath + "/moregame";
        try
        {
            if (Directory.Exists(path) == false)
                Directory.CreateDirectory(path);
        }
        catch (IOException e)
        {
            Debug.LogWarning(e.Message);
        }
    }

    /// <summary>
    /// An existing file is never overwritten, so a cached image stays as first saved; an
    /// IOException on write is only logged.
    /// </summary>
    public void SaveMoreGameImage(string imgName, Texture2D texture)
    {
        try
        {
            string path = Application.persistentDataPath + "/moregame/" + imgName;

            if (File.Exists(path) == false)
                File.WriteAllBytes(path, texture.EncodeToPNG());
        }
        catch (IOException e)
        {
            Debug.LogWarning(e.Message);
        }
    }

    /// <summary>
    /// Returns null for a missing file or an IOException. The 1x1 texture is only a holder:
    /// LoadImage replaces its size and contents with the decoded image.
    /// </summary>
    public Texture2D LoadMoreGameImage(string imgName)
    {
        try
        {
            string path = Application.persistentDataPath + "/moregame/" + imgName;

            if (File.Exists(path) == false)
                return null;

            byte[] fileData = File.ReadAllBytes(path);
            Texture2D texture = new Texture2D(1, 1, TextureFormat.ARGB32, false, false);
            texture.LoadImage(fileData); // this autoresizes the texture

            return texture;
        }
        catch (IOException e)
        {
            Debug.LogWarning(e.Message);
            return null;
        }
    }

    /// <summary>
    /// A file under 10 bytes is deleted and reported missing, so callers download the image again
    /// instead of using it.
    /// </summary>
    public bool IsExistMoreGameImage(string imgName)
    {
        string path = Application.persistentDataPath + "/moregame/" + imgName;


        if (File.Exists(path) == true)
        {
            byte[] fileData = File.ReadAllBytes(path);

            if (fileData.Length < 10)
            {
                File.Delete(path);
                return false;
            }

            return true;
        }
        else
            return false;
    }
}
