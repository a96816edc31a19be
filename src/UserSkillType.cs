/// <summary>
/// The player's spells. CurrentUserSkills stores them by name; None marks an empty slot.
/// </summary>
public enum UserSkillType
{
    None,
    Meteo,
    Freeze,
    Heal,
    Fear,
    Invincible,
}
