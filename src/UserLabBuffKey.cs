/// <summary>
/// Lab spell buff ids, used through ToString() as BuffId keys.
/// </summary>
public enum UserLabBuffKey
{
    spell_meteo_enhance,
    spell_freeze_enhance,
    spell_heal_enhance,
    spell_fear_enhance,
    spell_invincible_enhance,
}
