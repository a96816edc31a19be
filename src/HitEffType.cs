/// <summary>
/// The effect and sound of an attack's hit. 0 plays no hit sound.
/// </summary>
public enum HitEffType
{
    None,
    Boom,
    Fire,
    Thunder,
    Water,
}
