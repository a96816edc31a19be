/// <summary>
/// Topic of a help icon. The name is part of the help text key; NONE makes a stat icon pick PhyAtk
/// or MagAtk from its sprite.
/// </summary>
public enum HelpNoticeType
{
    NONE,
    PhyAtk,
    MagAtk,
    Hp,
    PhyDef,
    MagDef,
    CriPercent,
    CriDamage,
    Evade,
    MoveSpeed,
    AtkSpeed,
    AtkRange,
    NormalTreasureChest,
    MagicTreasureChest,
    EpicTreasureChest,
    LegendTreasureChest,
}
