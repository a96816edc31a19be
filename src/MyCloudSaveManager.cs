using System;
using UnityEngine;

/// <summary>
/// Backs the saved game up to the platform's cloud save. Only a signed-in player has one, so
/// without sign-in the save fails.
/// </summary>
public class MyCloudSaveManager : MonoBehaviour
{
    public static MyCloudSaveManager instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void SaveToCloud(string json, Action<bool> callback)
    {
        if (!Singleton<MyAuthManager>.Instance.IsAuthenticated())
        {
            callback(false);
            return;
        }
        // The platform's saved-games service sits behind sign-in, which this build never has.
        callback(false);
    }
}
