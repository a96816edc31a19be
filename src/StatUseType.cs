/// <summary>
/// The context a character's stats are computed for (statUtils.GetBattleCharStat).
/// </summary>
public enum StatUseType
{
    CharDetails,
    StageBattle,
}
