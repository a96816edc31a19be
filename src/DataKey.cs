/// <summary>
/// Names used as keys through ToString(): effect names, the camp's CharId and camp lab buff ids.
/// None is the "no effect" SkillEff.
/// </summary>
public enum DataKey
{
    None,
    camp,
    camp_atk,
    camp_hp,
    camp_damagerange,
    immunity_ef,
    evade_ef,
    critical_ef,
    buff_invincible,
    buff_physhield,
    buff_magshield,
    buff_revive,
    buff_shotman,
    debuff_fear,
    healing_each_small_ef,
}
