/// <summary>
/// Stage difficulty, read by name from the stage table.
/// </summary>
public enum DifficultyType
{
    Easy,
    Hard,
    Hell,
}
