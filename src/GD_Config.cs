using System;

/// <summary>
/// Server settings handed to GameData.SetConfig.
/// </summary>
[Serializable]
public class GD_Config
{
    public string liveQueryServerUrl = string.Empty;
}
