/// <summary>
/// Who a skill or buff applies to. Read by name from the camp upgrade table.
/// </summary>
public enum TargetType
{
    Me,
    User,
    Ally,
    AllyAll,
    Enemy,
    EnemyAll,
    Camp,
}
