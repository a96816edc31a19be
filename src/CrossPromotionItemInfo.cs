using UnityEngine;

/// <summary>
/// A cross-promotion entry with its downloaded image.
/// </summary>
[System.Serializable]
public struct CrossPromotionItemInfo
{
    public string id;
    public Texture2D texture;
}
