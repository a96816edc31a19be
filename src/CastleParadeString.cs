/// <summary>
/// Enemy and boss CharIds with their own sounds or behaviour, compared through ToString().
/// </summary>
public enum CastleParadeString
{
    E_bossgoblin,
    E_catboss,
    E_deadtree,
    E_maskgoblin,
    E_twins,
    E_dragonviolet,
    E_desertking,
    E_leafmon,
}
