/// <summary>
/// A character's tribe. Tribe advantage runs Heaven > Devil, Middle > Heaven, Devil > Middle.
/// </summary>
public enum Tribe
{
    Heaven,
    Middle,
    Devil,
}
