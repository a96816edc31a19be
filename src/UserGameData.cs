using System;

/// <summary>
/// Everything the cloud backup holds, turned into one JSON text by JsonUtility (CommonData.AutoSave).
/// </summary>
[Serializable]
public class UserGameData
{
    public GD_UserInfo userInfo = new GD_UserInfo();
    public GD_CharInfoList gd_CharInfoList = new GD_CharInfoList();
}
