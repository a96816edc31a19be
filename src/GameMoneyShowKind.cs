/// <summary>
/// Which set of currency icons GameMoneyInfo shows.
/// </summary>
public enum GameMoneyShowKind
{
    GameMoney_Quest,
    GameMoney_Buff_Orb,
    GameMoney_Explore,
    GameMoney_Buff_Primium,
    GameMoney_DailyMission,
    GameMoney_Challenge,
}
