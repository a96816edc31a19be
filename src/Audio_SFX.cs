/*
 * Serializable set of AudioSource references for combat sound effects, assigned in the Unity
 * inspector when the struct is a field of a component. Each field is an independent reference, and
 * one left unassigned stays null.
 */
using System;
using UnityEngine;

[Serializable]
public struct Audio_SFX
{
    /// <summary>
    /// Projectile attack sounds, one for bullets and one for guns.
    /// </summary>
    public AudioSource                                       sfx_bullet_atk;
    public AudioSource                                       sfx_bullet_gun;
    public AudioSource                                       sfx_campexplosion;
    public AudioSource                                       sfx_die;
    /// <summary>
    /// Skill cue for healing; the stat down and stat up cues follow the hit sounds.
    /// </summary>
    public AudioSource                                       sfx_heal_skill;
    /// <summary>
    /// Hit sounds, one per impact kind: boom, fire, normal, thunder and water.
    /// </summary>
    public AudioSource                                       sfx_hit_boom;
    public AudioSource                                       sfx_hit_fire;
    public AudioSource                                       sfx_hit_normal;
    public AudioSource                                       sfx_hit_thunder;
    public AudioSource                                       sfx_hit_water;
    public AudioSource                                       sfx_statdown_skill;
    public AudioSource                                       sfx_statup_skill;
    /// <summary>
    /// User skill sounds; skills 1 and 2 have numbered variants, while skills 3 to 5 have one each.
    /// </summary>
    public AudioSource                                       sfx_userskill1_1;
    public AudioSource                                       sfx_userskill1_2;
    public AudioSource                                       sfx_userskill1_3;
    public AudioSource                                       sfx_userskill1_4;
    public AudioSource                                       sfx_userskill2_1;
    public AudioSource                                       sfx_userskill2_2;
    public AudioSource                                       sfx_userskill3;
    public AudioSource                                       sfx_userskill4;
    public AudioSource                                       sfx_userskill5;
    /// <summary>
    /// Fields prefixed E_ belong to named enemies; the boss goblin and the cat boss each have two.
    /// </summary>
    public AudioSource                                       sfx_E_bossgoblin_1;
    public AudioSource                                       sfx_E_bossgoblin_2;
    public AudioSource                                       sfx_E_catboss_1;
    public AudioSource                                       sfx_E_catboss_2;
    public AudioSource                                       sfx_E_deadtree;
    public AudioSource                                       sfx_E_desertking;
    public AudioSource                                       sfx_E_maskgoblin;
    public AudioSource                                       sfx_E_twins;
    public AudioSource                                       sfx_E_dragonviolet;
}
