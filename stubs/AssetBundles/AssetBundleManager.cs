// Stand-in for Unity's AssetBundleManager sample (namespace AssetBundles): the source folder of
// the shipped bundles and the platform folder name.
using UnityEngine;

namespace AssetBundles
{
    public class AssetBundleManager
    {
        // Where bundles are read from: the folder under StreamingAssets, with a closing slash.
        public static string BaseDownloadingURL { get; set; } = "";

        public static void SetSourceAssetBundleDirectory(string relativePath) =>
            BaseDownloadingURL = Application.streamingAssetsPath + "/" + relativePath + "/";
    }

    public static class Utility
    {
        public static string GetPlatformName()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android: return "Android";
                case RuntimePlatform.IPhonePlayer: return "iOS";
                case RuntimePlatform.WindowsPlayer: case RuntimePlatform.WindowsEditor: return "Windows";
                case RuntimePlatform.OSXPlayer: case RuntimePlatform.OSXEditor: return "OSX";
                default: return null;
            }
        }
    }
}
