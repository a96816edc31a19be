/// <summary>
/// Purchase limit type of a shop entry (LimitedType), read by name from the shop tables.
/// </summary>
public enum ItemBuyType
{
    None,           // no purchase limit
}
