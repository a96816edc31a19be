using System.IO;
using UnityEngine;

/// <summary>
/// The local save: the user info and the hero list, each a JSON file under
/// Application.persistentDataPath, read back when the game starts.
/// </summary>
public class MyLocalDataManager : Singleton<MyLocalDataManager>
{
    const string USER_INFO_FILE = "userinfo.json";
    const string CHAR_LIST_FILE = "charlist.json";

    protected MyLocalDataManager() { }

    static string FilePath(string fileName)
    {
        return Path.Combine(Application.persistentDataPath, fileName);
    }

    public void SaveUserInfoToLocalDB()
    {
        File.WriteAllText(FilePath(USER_INFO_FILE), JsonUtility.ToJson(GameData.instance.userInfo));
    }

    public void SaveCharListToLocalDB()
    {
        GD_CharInfoList charInfoList = new GD_CharInfoList();
        charInfoList.charList = GameData.instance.charList;
        File.WriteAllText(FilePath(CHAR_LIST_FILE), JsonUtility.ToJson(charInfoList));
    }

    /// <summary>
    /// Puts the saved user info and hero list back into GameData; false when nothing was saved.
    /// </summary>
    public bool LoadFromLocalDB()
    {
        if (!File.Exists(FilePath(USER_INFO_FILE)))
        {
            return false;
        }
        GameData.instance.userInfo = JsonUtility.FromJson<GD_UserInfo>(File.ReadAllText(FilePath(USER_INFO_FILE)));
        if (File.Exists(FilePath(CHAR_LIST_FILE)))
        {
            GameData.instance.charList = JsonUtility.FromJson<GD_CharInfoList>(File.ReadAllText(FilePath(CHAR_LIST_FILE))).charList;
        }
        return true;
    }
}
