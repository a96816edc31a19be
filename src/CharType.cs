/// <summary>
/// A hero's class. The name is also part of sprite and text keys (img_class_{0}, LBL_{0}).
/// </summary>
public enum CharType
{
    Dealer,
    Tanker,
    Healer,
    Supporter,
}
