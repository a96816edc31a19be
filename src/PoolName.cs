/// <summary>
/// Pool and prefab names, used through ToString().
/// </summary>
public enum PoolName
{
    Char,
    HPBar,
}
