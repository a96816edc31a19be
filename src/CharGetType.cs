/// <summary>
/// How a character was obtained, stored as an int in GD_Char.GetFrom.
/// </summary>
public enum CharGetType
{
    Mission,
}
