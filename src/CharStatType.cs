/// <summary>
/// A battle stat of a character. Stat skills are parsed from their SkillType name, so the shared
/// names must match SkillType.
/// </summary>
public enum CharStatType
{
    Atk,
    Hp,
    PhyDef,
    MagDef,
    MoveSpeed,
    AtkSpeed,
    CriPercent,
    CriDamage,
    CharInterval,
    RegenTime,
    AtkRange,
    Evade,
    Explore,
    SkillTrigger,
}
