/// <summary>
/// Names built from a character id: an evolved hero ("Ev_" + id) shares the art, bundle, skill and
/// text keys of its plain id and picks its look by skin or sprite suffix instead.
/// </summary>
public static class MyStrings
{
    public const string EvolvePrefix = "Ev_";

    /// <summary>
    /// The id of the Spine prefab, its bundle (lower-cased) and its skill and text keys.
    /// </summary>
    public static string GetAnimCharId(string charId)
    {
        if (charId != null && charId.StartsWith(EvolvePrefix))
        {
            return charId.Substring(EvolvePrefix.Length);
        }
        return charId;
    }

    /// <summary>
    /// The face sprite prefix; callers add "_1" or "_2" (evolved).
    /// </summary>
    public static string GetCharAtlasCharId(string charId)
    {
        return GetAnimCharId(charId);
    }

    /// <summary>
    /// The bullet prefab in the character's bundle.
    /// </summary>
    public static string GetBulletName(string animCharId)
    {
        return animCharId + "_bullet";
    }

    /// <summary>
    /// The skill bullet prefab in the character's bundle.
    /// </summary>
    public static string GetSkillBulletName(string animCharId)
    {
        return animCharId + "_skillbullet";
    }
}
