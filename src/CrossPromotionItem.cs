/// <summary>
/// One cross-promotion entry: url is the image address without its ".png".
/// </summary>
[System.Serializable]
public struct CrossPromotionItem
{
    public string id;
    public string url;
}
