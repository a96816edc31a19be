/// <summary>
/// A character's body size, which picks the size of hit and skill effects.
/// </summary>
public enum CharSize
{
    Small,
    Mid,
    Large,
}
