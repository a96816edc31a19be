/// <summary>
/// What currency was spent on, reported to analytics by name. Gold shop ids, lab buff ids and
/// "CharTranscend_n" are parsed as these names.
/// </summary>
public enum CurrencySpendType
{
    CharLvUp,
    CharEvolve,
    CharTranscend_1,
    CharTranscend_2,
    CharTranscend_3,
    DailyItem_Gold,
    DailyItem_Cash,
    Gold1,
    Gold2,
    Gold3,
    Gold4,
    Gold5,
    Gold6,
    Use_spell_meteo,
    Use_spell_invincible,
    Use_spell_fear,
    Use_spell_heal,
    battle_mpmax_up,
    battle_mp_decrease,
    spell_meteo_enhance,
    spell_freeze_enhance,
    spell_heal_enhance,
    spell_fear_enhance,
    spell_invincible_enhance,
    spell_meteo_decrease,
    spell_invincible_decrease,
    spell_fear_decrease,
    spell_heal_decrease,
    camp_atk,
    camp_hp,
    camp_damagerange,
    camp_cooltime,
}
