/// <summary>
/// Which chest the chest description popup describes. None means the reward is not a chest.
/// </summary>
public enum ChestBoxInfoType
{
    None,
    Normal,
    Rare,
    Epic,
    Legend,
}
