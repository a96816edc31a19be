/// <summary>
/// Direction in which a skill hits.
/// </summary>
public enum HitDir
{
    Both,
}
