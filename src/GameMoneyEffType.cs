/// <summary>
/// Kind of money a GameMoneyGetEff effect carries.
/// </summary>
public enum GameMoneyEffType
{
    BattleGold,
    BattleOrb,
    BattleCash,
    QuestGold,
}
