using System.Collections.Generic;

/// <summary>
/// The cross-promotion list as JsonUtility reads it from the studio's server.
/// </summary>
[System.Serializable]
public struct CrossPromotionTotalJson
{
    public List<CrossPromotionItem> notilist;
}
