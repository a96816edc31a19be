/*
 * Serializable set of AudioSource references for interface, reward and battle event sounds,
 * assigned in the Unity inspector; an unassigned field stays null.
 */
using System;
using UnityEngine;

[Serializable]
public struct Audio_UI
{
    /// <summary>
    /// Battle outcome sounds, defeat then victory.
    /// </summary>
    public AudioSource                                sfx_battle_defeat;
    public AudioSource                                sfx_battle_victory;
    public AudioSource                                sfx_buy;
    public AudioSource                                sfx_cancel_btn;
    public AudioSource                                sfx_chest_open;
    public AudioSource                                sfx_enhance;
    public AudioSource                                sfx_evolve;
    public AudioSource                                sfx_level_up;
    /// <summary>
    /// Generic button click; the cancel button has its own source above.
    /// </summary>
    public AudioSource                                sfx_normal_btn;
    public AudioSource                                sfx_reward_get;
    public AudioSource                                sfx_slot_mount;
    public AudioSource                                sfx_gacha1A;
    /// <summary>
    /// Two battle start variants, then missile bomb and charge, MP charge and new character sounds.
    /// </summary>
    public AudioSource                                sfx_battle_start_1;
    public AudioSource                                sfx_battle_start_2;
    public AudioSource                                sfx_missile_bomb;
    public AudioSource                                sfx_missile_charge;
    public AudioSource                                sfx_mp_charge;
    public AudioSource                                sfx_newchar;
    /// <summary>
    /// Sounds prefixed Match3 belong to the match-three board: alert, block pop, mana up and wrong
    /// move.
    /// </summary>
    public AudioSource                                sfx_Match3_Alert1;
    public AudioSource                                sfx_Match3_BlockPop;
    public AudioSource                                sfx_Match3_ManaUp;
    public AudioSource                                sfx_Match3_WrongMove;
}
