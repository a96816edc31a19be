/*
 * Caches loaded Unity AssetBundles in one static dictionary keyed by a path with the version
 * appended, so a bundle is opened from disk once and then reused. Each loader builds a path and
 * looks up the key. On a hit it loads the named asset from the cached bundle. On a miss it calls
 * AssetBundle.LoadFromFile and registers the new bundle. Either way it passes the asset to a
 * callback before its single yield. The IEnumerator loaders read from persistent data, while the
 * underscore-prefixed IEnumerator<float> ones for MEC read from streaming assets. The unload
 * methods remove entries from the same dictionary, which is static and so outlives scene changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.Networking;
using MEC;
using AssetBundles;

/// <summary>
/// Lazily finds or creates one component of type T. Static fields in a generic class are separate
/// for each T, so each subclass gets its own instance and its own quit flag.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;

    static readonly object _lock = new object();
    /// <summary>
    /// Set by OnDestroy of any T component; from then on Instance returns null and never creates
    /// another object.
    /// </summary>
    static bool applicationIsQuitting = false;
    public static T Instance
    {
        get
        {
            if (applicationIsQuitting)
            {
                return null;
            }
            // Lookup and creation happen under the lock, so callers that arrive together see one
            // result.
            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = (T) FindObjectOfType(typeof(T));
                    // When the scene holds two or more T components, the first one found is
                    // returned and nothing is created.
                    if (FindObjectsOfType(typeof(T)).Length > 1)
                    {
                        return _instance;
                    }
                    // If none exists, a new GameObject named like "(singleton)
                    // MyAssetBundleManager" is built and kept across scene loads by
                    // DontDestroyOnLoad.
                    if (_instance == null)
                    {
                        GameObject singleton = new GameObject();
                        _instance = singleton.AddComponent<T>();
                        singleton.name = "(singleton) " + typeof(T);

                        DontDestroyOnLoad(singleton);
                    }
                }
                return _instance;
            }
        }
    }

    /// <summary>
    /// Destroying any T, including a duplicate, sets the quit flag for the whole type.
    /// </summary>
    public void OnDestroy()
    {
        applicationIsQuitting = true;
    }

}

/// <summary>
/// AssetBunlde manager
/// </summary>
public class MyAssetBundleManager : Singleton<MyAssetBundleManager>
{
    /// <summary>
    /// AssetBundle info
    /// </summary>
    class AssetBundleRef
    {
        public AssetBundle assetBundle;
        public int version;
        public string url;
        public AssetType assetType;

        public AssetBundleRef(string strUrlIn, int intVersionIn, AssetType type)
        {
            url = strUrlIn;
            version = intVersionIn;
            assetType = type;
        }
    };

    /// <summary>
    /// Static cache of loaded bundles keyed by url plus version text. For example,
    /// ".../AssetBundles/Android/db" with version 2 gives ".../AssetBundles/Android/db2". Every
    /// method must build keys the same way to find an entry.
    /// </summary>
    static Dictionary<string, AssetBundleRef> dictAssetBundleRefs = new Dictionary<string, AssetBundleRef>();

    const string _sd = "-sd";

    /// <summary>
    /// AssetBunlde name list
    /// </summary>
    public string[] assetBundleNames = null;

    /// <summary>
    /// Protected, so code outside subclasses cannot call new; instances come from Instance via
    /// AddComponent or from the scene.
    /// </summary>
    protected MyAssetBundleManager()
    {
    }

    /// <summary>
    /// Only reads the cache and never loads, so null means no usable bundle is registered under
    /// that url and version.
    /// </summary>
    public static AssetBundle GetAssetBundle(string url, int version)
    {
        // find the asset data
        string keyName = url + version.ToString();
        AssetBundleRef abRef;
        if (dictAssetBundleRefs.TryGetValue(keyName, out abRef))
            return abRef.assetBundle;
        return null;
    }

    /// <summary>
    /// Retags an existing entry and does nothing if the key is absent. A call made before the first
    /// load therefore leaves the new entry to take its type from the constructor.
    /// </summary>
    public static void SetAssetBundleType(string url, int version, AssetType eAssetType)
    {
        string keyName = url + version.ToString();
        AssetBundleRef abRef;
        if (dictAssetBundleRefs.TryGetValue(keyName, out abRef))
            abRef.assetType = eAssetType;
    }

    /// <summary>
    /// Fetches a bundle through Unity's WWW cache and registers it with type None; if the key
    /// already exists, it ends after one frame without downloading.
    /// </summary>
    public static IEnumerator DownloadAssetBundle(string url, int version)
    {
        string keyName = url + version.ToString();
        if (dictAssetBundleRefs.ContainsKey(keyName))
        {
            yield return null;
        }
        else
        {
            // LoadFromCacheOrDownload needs the cache system ready, so this waits one frame at a
            // time until it is.
            while (!Caching.ready)
                yield return null;

            // The version selects the cached copy: the same url with a different version is
            // fetched again, while a matching one can come from the cache.
            using (WWW www = WWW.LoadFromCacheOrDownload(url, version))
            {
                yield return www;

                // An error throws out of the coroutine, so nothing is registered for that key.
                if (www.error != null)
                    throw new Exception("WWW download:" + www.error);

                AssetBundleRef abRef = new AssetBundleRef(url, version, AssetType.None);
                abRef.assetBundle = www.assetBundle;
                abRef.assetType = AssetType.None;
                abRef.version = version;
                abRef.url = url;
                // The key was checked before the waits above, so Add throws if another download
                // registered the same key in the meantime.
                dictAssetBundleRefs.Add(keyName, abRef);
            }
        }
    }

    /// <summary>
    /// Builds the key from the streaming-assets path, so it matches only entries registered under
    /// that path, such as those from _LoadAssetBundleDB and _LoadAssetBundleCharSpine. Entries
    /// keyed by GetAssetBundlePath are left alone.
    /// </summary>
    public static void UnloadAssetBundle(string assetBundleName, int version) {
        string url = GetLocalBundleUrl(assetBundleName);
        string keyName = url + version.ToString();

        AssetBundleRef assetBundleRef;
        if (dictAssetBundleRefs.TryGetValue(keyName, out assetBundleRef))
            {
                // Unload(false) frees the bundle but keeps assets already loaded from it alive.
                assetBundleRef.assetBundle.Unload(false);
                assetBundleRef.assetBundle = null;
                dictAssetBundleRefs.Remove(keyName);
            }
    }

    public static IEnumerator StartUnloadAssetBundle(string assetBundleName, int version)
    {
        yield return null;
    }


    public static IEnumerator StartUnloadAssetBundleWithName(string assetBundleName, int version)
    {
        yield return null;
        yield return null;
    }

    /// <summary>
    /// Unloads every cached bundle with Unload(true), which also destroys assets loaded from them,
    /// then empties the dictionary; all work happens before the one yield.
    /// </summary>
    public static IEnumerator StartUnloadAllAssetBundle()
    {
        // Values are copied to an array first because removing from the dictionary while
        // enumerating it would throw.
        var items = new AssetBundleRef[dictAssetBundleRefs.Count];
        dictAssetBundleRefs.Values.CopyTo( items, 0 );

        foreach ( var item in items )
        {
            // The key is rebuilt from the entry's fields, which every registering method sets to
            // the same url and version used for its key.
            string keyName = item.url + item.version.ToString();
            item.assetBundle.Unload( true );
            item.assetBundle = null;
            dictAssetBundleRefs.Remove( keyName );
        }

        yield return null;
    }

    /// <summary>
    /// Removes only entries whose type matches, using Unload(false) so objects already taken from
    /// those bundles stay valid.
    /// </summary>
    public static IEnumerator StartUnloadAllAssetBundle(AssetType type)
    {
        var items = new AssetBundleRef[dictAssetBundleRefs.Count];
        dictAssetBundleRefs.Values.CopyTo(items, 0);

        foreach (var item in items)
        {
            if (item.assetType == type)
            {
                string keyName = item.url + item.version.ToString();
                item.assetBundle.Unload(false);
                item.assetBundle = null;
                dictAssetBundleRefs.Remove(keyName);
            }
        }
        yield return null;
    }

    /// <summary>
    /// Builds streamingAssetsPath/AssetBundles/&lt;platform&gt;/&lt;name&gt;; the added slash keeps
    /// a separator before the platform name.
    /// </summary>
    static string GetLocalBundleUrl(string assetBundleName) {
        string url = Application.streamingAssetsPath + "/" + "AssetBundles";

        url = System.IO.Path.Combine(url + "/", AssetBundles.Utility.GetPlatformName());
        // assetbundle file path
        var newUrl = url + @"/" + assetBundleName;
        return newUrl;
    }

	/// <summary>
	/// Passes the folder name AssetBundles to the AssetBundles library's manager.
	/// </summary>
	public void Init()
	{
        AssetBundleManager.SetSourceAssetBundleDirectory("AssetBundles");
    }

    /// <summary>
    /// load asset bundle DB file
    /// </summary>
    /// <param name="assetBundleName"></param>
    /// <param name="assetName"></param>
    /// <param name="version"></param>
    /// <returns></returns>
    public IEnumerator LoadAssetBundleDB(string assetBundleName, string assetName, int version, System.Action<TextAsset> callback)
    {
        // Names are lowered before building the path, so "Battle_DB" and "battle_db" share one
        // file and one cache entry.
        assetBundleName = assetBundleName.ToLower();

        TextAsset dbAsset = null;
        // Reads from persistent data, unlike _LoadAssetBundleDB, so the two methods cache the same
        // name under different keys.
        string url = GetAssetBundlePath(assetBundleName);

        AssetBundle assetBundle = GetAssetBundle(url, version);

        // Only retags an entry that already exists; a fresh load below gets DB through its
        // constructor.
        SetAssetBundleType(url, version, AssetType.DB);

        // On a cache miss, open the file synchronously and register it, so the next call with the
        // same name and version takes the else branch.
        if (assetBundle == null)
        {
            // load from file
            AssetBundle localAssetBundle = AssetBundle.LoadFromFile(url);

            // If the file cannot be opened, the callback gets null and no dictionary entry is
            // made.
            if (localAssetBundle == null)
            {
                dbAsset = null;
            }
            else
            {
                // load the asset
                dbAsset = localAssetBundle.LoadAsset<TextAsset>(assetName);

                // asset name generation
                string keyName = url + version.ToString();
                // asset info
                AssetBundleRef abRef = new AssetBundleRef(url, version, AssetType.DB);

                abRef.assetBundle = localAssetBundle;
                abRef.assetType = AssetType.DB;
                abRef.version = version;
                abRef.url = url;
                dictAssetBundleRefs.Add(keyName, abRef);
            }
        }
        else // data exist
        {
            dbAsset = assetBundle.LoadAsset<TextAsset>(assetName);
        }

        // The callback runs before the only yield, so the caller has the asset after the first
        // step; it receives null when the asset name is not in the bundle.
        callback(dbAsset);

        yield return null;
    }

    /// <summary>
    /// MEC variant with the same flow as LoadAssetBundleDB, but it reads from streaming assets and
    /// throws when the file cannot be opened instead of passing null.
    /// </summary>
    public IEnumerator<float> _LoadAssetBundleDB(string assetBundleName, string assetName, int version, System.Action<TextAsset> callback)
    {
        assetBundleName = assetBundleName.ToLower();

        TextAsset dbAsset = null;

        // Uses the streaming-assets path, the same one UnloadAssetBundle uses, so that method can
        // find what this registers.
        string url = GetLocalBundleUrl(assetBundleName);

        AssetBundle assetBundle = GetAssetBundle(url, version);

        SetAssetBundleType(url, version, AssetType.DB);

        if (assetBundle == null)
        {
            // load from file
            AssetBundle localAssetBundle = AssetBundle.LoadFromFile(url);

            if (localAssetBundle == null)
            {
                throw new UnityException("Failed to load AssetBundle! assetBundleName: " + assetBundleName + ", assetName: " + assetName + ", url: " + url);
            }

            // load the asset
            dbAsset = localAssetBundle.LoadAsset<TextAsset>(assetName);

            // asset name generation
            string keyName = url + version.ToString();
            // asset info
            AssetBundleRef abRef = new AssetBundleRef(url, version, AssetType.DB);

            abRef.assetBundle = localAssetBundle;
            abRef.assetType = AssetType.DB;
            abRef.version = version;
            abRef.url = url;
            dictAssetBundleRefs.Add(keyName, abRef);
        }
        else // data exist
        {
            dbAsset = assetBundle.LoadAsset<TextAsset>(assetName);
        }

        callback(dbAsset);

        yield return 0f;
    }

    /// <summary>
    /// load asset bundle char spine file
    /// </summary>
    /// <param name="assetBundleName"></param>
    /// <param name="assetName"></param>
    /// <param name="version"></param>
    /// <returns></returns>
    public IEnumerator LoadAssetBundleCharSpine(string assetBundleName, string assetName, int version, AssetType type, System.Action<GameObject> callback)
    {
        // Same pattern as the DB loader, but the caller picks the type stored on the entry and the
        // asset is loaded as a GameObject prefab.
        assetBundleName = assetBundleName.ToLower();

        GameObject charSpinePrefab = null;
        string url = GetAssetBundlePath(assetBundleName);

        AssetBundle assetBundle = GetAssetBundle(url, version);

        // Passing a different type on a later call retags the cached entry, which changes which
        // StartUnloadAllAssetBundle(type) call removes it.
        SetAssetBundleType(url, version, type);

        if (assetBundle == null)
        {
            // load from file
            AssetBundle localAssetBundle = AssetBundle.LoadFromFile(url);

            if (localAssetBundle == null)
            {
                charSpinePrefab = null;
            }
            else
            {
                charSpinePrefab = localAssetBundle.LoadAsset<GameObject>(assetName);

                // asset name generation
                string keyName = url + version.ToString();

                // asset info
                AssetBundleRef abRef = new AssetBundleRef(url, version, type);
                abRef.assetBundle = localAssetBundle;
                abRef.assetType = type;
                abRef.version = version;
                abRef.url = url;

                dictAssetBundleRefs.Add(keyName, abRef);
            }
        }
        else // data exist
        {
            charSpinePrefab = assetBundle.LoadAsset<GameObject>(assetName);
        }

        callback(charSpinePrefab);

        yield return null;
    }

    /// <summary>
    /// MEC variant reading from streaming assets; throws UnityException naming the bundle, asset
    /// and url when the file cannot be opened.
    /// </summary>
    public IEnumerator<float> _LoadAssetBundleCharSpine(string assetBundleName, string assetName, int version, AssetType type, System.Action<GameObject> callback)
    {
        assetBundleName = assetBundleName.ToLower();

        GameObject charSpinePrefab = null;
        string url = GetLocalBundleUrl(assetBundleName);

        AssetBundle assetBundle = GetAssetBundle(url, version);

        SetAssetBundleType(url, version, type);

        if (assetBundle == null)
        {
            // load from file
            AssetBundle localAssetBundle = AssetBundle.LoadFromFile(url);

            if (localAssetBundle == null)
            {
                throw new UnityException("Failed to load AssetBundle! assetBundleName: " + assetBundleName + ", assetName: " + assetName + ", url: " + url);
            }

            charSpinePrefab = localAssetBundle.LoadAsset<GameObject>(assetName);

            // asset name generation
            string keyName = url + version.ToString();

            // asset info
            AssetBundleRef abRef = new AssetBundleRef(url, version, type);
            abRef.assetBundle = localAssetBundle;
            abRef.assetType = type;
            abRef.version = version;
            abRef.url = url;

            dictAssetBundleRefs.Add(keyName, abRef);
        }
        else // data exist
        {
            charSpinePrefab = assetBundle.LoadAsset<GameObject>(assetName);
        }

        callback(charSpinePrefab);

        yield return 0f;
    }

    /// <summary>
    /// battle background data load.
    /// </summary>
    /// <param name="assetBundleName"></param>
    /// <param name="assetName"></param>
    /// <param name="version"></param>
    /// <returns></returns>
    public IEnumerator LoadAssetBundleBattleBg(string assetBundleName, string assetName, int version, System.Action<tk2dSpriteCollectionData> callback)
    {
        // Loads a prefab and hands back its tk2dSpriteCollectionData component; the callback gets
        // null if the bundle, the prefab or the component is missing.
        assetBundleName = assetBundleName.ToLower();

        tk2dSpriteCollectionData battleBg = null;
        GameObject battleBgObject = null;
        string url = GetAssetBundlePath(assetBundleName);

        AssetBundle assetBundle = GetAssetBundle(url, version);

        SetAssetBundleType(url, version, AssetType.Bg);

        if (assetBundle == null)
        {
            // load from file
            AssetBundle localAssetBundle = AssetBundle.LoadFromFile(url);

            if (localAssetBundle == null)
            {
                battleBgObject = null;
            }
            else
            {
                battleBgObject = localAssetBundle.LoadAsset<GameObject>(assetName);

                // The bundle is registered only when the prefab exists. Otherwise the callback
                // gets null and no entry is added, so a later call opens the file again.
                if (battleBgObject != null)
                {
                    battleBg = battleBgObject.GetComponent<tk2dSpriteCollectionData>();

                    // asset name generation
                    string keyName = url + version.ToString();

                    // asset info
                    AssetBundleRef abRef = new AssetBundleRef(url, version, AssetType.Bg);
                    abRef.assetBundle = localAssetBundle;
                    abRef.assetType = AssetType.Bg;
                    abRef.version = version;
                    abRef.url = url;

                    dictAssetBundleRefs.Add(keyName, abRef);
                }
                else
                {
                    battleBg = null;
                }
            }
        }
        else // data exist
        {
            battleBgObject = assetBundle.LoadAsset<GameObject>(assetName);
            // For a cached bundle, a missing prefab gives null instead of calling GetComponent on
            // null.
            battleBg = battleBgObject != null ? battleBgObject.GetComponent<tk2dSpriteCollectionData>() : null;
        }

        callback(battleBg);

        yield return null;
    }

    /// <summary>
    /// Reads from streaming assets like the other underscore-prefixed loaders, but it does not
    /// throw: a file that cannot be opened gives a null callback value.
    /// </summary>
    public IEnumerator<float> _LoadAssetBundleBattleBg(string assetBundleName, string assetName, int version, System.Action<tk2dSpriteCollectionData> callback)
    {
        assetBundleName = assetBundleName.ToLower();

        tk2dSpriteCollectionData battleBg = null;
        GameObject battleBgObject = null;
        string url = GetLocalBundleUrl(assetBundleName);

        AssetBundle assetBundle = GetAssetBundle(url, version);

        SetAssetBundleType(url, version, AssetType.Bg);

        if (assetBundle == null)
        {
            // load from file
            AssetBundle localAssetBundle = AssetBundle.LoadFromFile(url);

            if (localAssetBundle == null)
            {
                battleBgObject = null;
            }
            else
            {
                battleBgObject = localAssetBundle.LoadAsset<GameObject>(assetName);

                if (battleBgObject != null)
                {
                    battleBg = battleBgObject.GetComponent<tk2dSpriteCollectionData>();

                    // asset name generation
                    string keyName = url + version.ToString();

                    // asset info
                    AssetBundleRef abRef = new AssetBundleRef(url, version, AssetType.Bg);
                    abRef.assetBundle = localAssetBundle;
                    abRef.assetType = AssetType.Bg;
                    abRef.version = version;
                    abRef.url = url;

                    dictAssetBundleRefs.Add(keyName, abRef);
                }
                else
                {
                    battleBg = null;
                }
            }
        }
        else // data exist
        {
            battleBgObject = assetBundle.LoadAsset<GameObject>(assetName);
            battleBg = battleBgObject != null ? battleBgObject.GetComponent<tk2dSpriteCollectionData>() : null;
        }
        callback(battleBg);
        yield return 0f;
    }

    IEnumerator SaveAssetBundleOnDisk()
    {
        string uri = "http://127.0.0.1/character";
        UnityWebRequest request = UnityWebRequest.Get(uri);

        yield return request.Send();

        string assetBundleDirectory = "Assets/AssetBundles";

        if (!Directory.Exists(assetBundleDirectory))
        {
            Directory.CreateDirectory(assetBundleDirectory);
        }


        FileStream fs = new FileStream(assetBundleDirectory + "/" + "character.unity3d", FileMode.Create);

        //When the unity3d is finished loading, save it to a file.
        fs.Write(request.downloadHandler.data, 0, (int)request.downloadedBytes);

        fs.Close();

    }

    /// <summary>
    /// Registers a bundle loaded elsewhere under its persistent-data path, with fixed version 1 and
    /// type None, so GetAssetBundle(path, 1) finds it.
    /// </summary>
    public void DoAssetBundleAdd(string strAssetBundleName, AssetBundle pAssetBundle)
    {
        string url = GetAssetBundlePath(strAssetBundleName);
        // a asset name generation
        int version = 1;
        string keyName = url + version.ToString();

        
        AssetBundleRef abRef = new AssetBundleRef(url, version, AssetType.None);

        abRef.assetBundle = pAssetBundle;
        abRef.assetType = AssetType.None;
        abRef.version = version;
        abRef.url = url;

        // An existing key keeps its first bundle; the new one is ignored rather than replacing it.
        if (!dictAssetBundleRefs.ContainsKey(keyName))
            dictAssetBundleRefs.Add(keyName, abRef);
    }

    /// <summary>
    /// Application.persistentDataPath를 리턴한다.
    /// 경로 끝에 '/'가 항상 붙도록 보정작업을 한다.
    /// </summary>
    /// <returns></returns>
    public static string AppPersistentPath()
    {
        return Application.persistentDataPath.EndsWith("/") ? Application.persistentDataPath : Application.persistentDataPath + "/";
    }

    /// <summary>
    /// device check info exist
    /// AssetBundles/Android/Android exist
    /// </summary>
    /// <returns></returns>
    public static bool IsExistPlatformManifest()
    {
        // Checks the AssetBundles folder, then the platform folder, then the file inside it,
        // returning false at the first one missing.
        string strUrl = System.IO.Path.Combine(AppPersistentPath(), "AssetBundles");

        if (System.IO.Directory.Exists(strUrl) == false)
        {
            return false;
        }

        strUrl = System.IO.Path.Combine(strUrl + "/", AssetBundles.Utility.GetPlatformName());

        if (System.IO.Directory.Exists(strUrl) == false)
        {
            return false;
        }

        strUrl = System.IO.Path.Combine(strUrl + "/", AssetBundles.Utility.GetPlatformName());

        if (System.IO.File.Exists(strUrl) == false)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// AssetBundleDB file exist
    /// AssetBundles/Android/xxx.unity3d
    /// </summary>
    /// <param name="strFileName"></param>
    /// <returns></returns>
    public static bool IsExistAssetBundleFile(string strFileName)
    {
        // Same staged check as IsExistPlatformManifest, with the given file name as the last part.
        // The name is used as passed, not lowered as the loaders lower it.
        string strUrl = System.IO.Path.Combine(AppPersistentPath(), "AssetBundles");

        if (System.IO.Directory.Exists(strUrl) == false)
        {
            return false;
        }

        strUrl = System.IO.Path.Combine(strUrl + "/", AssetBundles.Utility.GetPlatformName());

        if (System.IO.Directory.Exists(strUrl) == false)
        {
            return false;
        }

        strUrl = System.IO.Path.Combine(strUrl + "/", strFileName);

        if (System.IO.File.Exists(strUrl) == false)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Builds persistentDataPath/AssetBundles/&lt;platform&gt;/&lt;name&gt;, the path used by the
    /// non-underscore loaders and by DoAssetBundleAdd.
    /// </summary>
    public static string GetAssetBundlePath(string bundleName) {
        // base path
        string url = System.IO.Path.Combine(AppPersistentPath(), "AssetBundles");
	    url = System.IO.Path.Combine(url + "/", AssetBundles.Utility.GetPlatformName());

        // A null or empty name returns the platform folder itself.
        if(!System.String.IsNullOrEmpty(bundleName))
        {
            // assetbundle file path
		    url = System.IO.Path.Combine(url + "/", bundleName);
        }

        return url;
    }
}
