/// <summary>
/// Currency and item kinds, also reported to analytics by name. Chest shop ids are parsed as these
/// names.
/// </summary>
public enum ItemType
{
    Gold,
    Cash,
    NormalPowder,
    SpecialPowder,
    LegendPowder,
    BossToken,
    NormalCharChest,
    RareCharChest,
    EpicCharChest,
    LegendCharChest,
}
