/// <summary>
/// UI sound effects played by SoundManager.PlayUISFX. none plays nothing.
/// </summary>
public enum UISoundType
{
    none,
    sfx_battle_defeat,
    sfx_battle_victory,
    sfx_buy,
    sfx_cancel_btn,
    sfx_chest_open,
    sfx_enhance,
    sfx_evolve,
    sfx_level_up,
    sfx_normal_btn,
    sfx_reward_get,
    sfx_slot_mount,
    sfx_gacha1A,
    sfx_battle_start_1,
    sfx_battle_start_2,
    sfx_missile_bomb,
    sfx_missile_charge,
    sfx_mp_charge,
    sfx_newchar,
    sfx_Match3_Alert1,
    sfx_Match3_BlockPop,
    sfx_Match3_ManaUp,
    sfx_Match3_WrongMove,
}
