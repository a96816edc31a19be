/// <summary>
/// A character a bullet has already given a stat skill of this type, by its stage number.
/// </summary>
public struct HitChar
{
    public int uniqueNum;
    public SkillType type;
}
