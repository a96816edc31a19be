/*
 * Plays looping background music and pooled one-shot sound effects from a single object that
 * survives scene loads. Start begins lobby music and then registers every UI and battle
 * AudioSource as its own prefab pool in the "Sfx" pool. After that, the Play methods check the
 * player's volume option and the game's idle mode, then spawn a copy of the matching source
 * through pool_audio. Battle copies get a random pitch, while UI copies are fixed at pitch 1. The
 * only shared state is _currentBgmType, which PlayBgm, ResumeBgm and the delayed coroutine read to
 * decide between pausing and stopping the two music tracks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using MEC;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first SoundManager to wake. Any later copy destroys its own GameObject in Awake,
    /// so callers always reach the surviving manager through this field.
    /// </summary>
    public static SoundManager instance;

    /// <summary>
    /// Holds the Lobby and Stage music sources, which are played, paused and stopped in place
    /// rather than spawned from a pool.
    /// </summary>
    public Audio_BGM bgm;
    public Audio_UI ui;
    public Audio_SFX sfx;

    /// <summary>
    /// Pool that each sound effect copy is spawned from; Spawn is given the source AudioSource
    /// taken from ui or sfx.
    /// </summary>
    public SpawnPool pool_audio;

    /// <summary>
    /// Last track PlayBgm actually started. It is only updated after the volume and idle checks
    /// pass, so a muted or idle call leaves the previous value for ResumeBgm() to replay. Its
    /// initial value of Stage makes the first PlayBgm(Lobby) from Start take the stop branch.
    /// </summary>
    BgmType _currentBgmType = BgmType.Stage;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            // Keeps the manager, and the music sources under it, alive across scene loads.
            DontDestroyOnLoad(this.gameObject);
        }
        else
            Destroy(this.gameObject);

    }
    // Use this for initialization
    void Start()
    {
        PlayBgm(BgmType.Lobby);
        // PrepareSfxPool looks up the "Sfx" pool in PoolManager.Pools, so that pool has to exist
        // by the time Start runs.
        PrepareSfxPool();
    }
    /// <summary>
    /// Gives each ui and sfx source its own prefab pool. UI sounds preload one copy with no cap.
    /// Most battle sounds preload two and are capped at two, the camp explosion preloads one with a
    /// cap of two, and user and enemy skill sounds preload one and are capped at one. A new sound
    /// needs an entry here next to its case in PlayUISFX or PlayBattleSFX.
    /// </summary>
    void PrepareSfxPool()
    {
        // UI
        CreateSoundPool(ui.sfx_battle_defeat.gameObject, 1, 0);
        CreateSoundPool(ui.sfx_battle_victory.gameObject, 1, 0);
        CreateSoundPool(ui.sfx_buy.gameObject, 1, 0);
        CreateSoundPool(ui.sfx_cancel_btn.gameObject, 1, 0);
        CreateSoundPool(ui.sfx_chest_open.gameObject, 1, 0);
        CreateSoundPool(ui.sfx_enhance.gameObject, 1, 0);
        CreateSoundPool(ui.sfx_evolve.gameObject, 1, 0);
        CreateSoundPool(ui.sfx_level_up.gameObject, 1, 0);
        CreateSoundPool(ui.sfx_normal_btn.gameObject, 1, 0);
        CreateSoundPool(ui.sfx_reward_get.gameObject, 1, 0);
        CreateSoundPool(ui.sfx_slot_mount.gameObject, 1, 0);
        CreateSoundPool(ui.sfx_gacha1A.gameObject, 1, 0);
        CreateSoundPool(ui.sfx_battle_start_1.gameObject, 1, 0);
        CreateSoundPool(ui.sfx_battle_start_2.gameObject, 1, 0);
        CreateSoundPool(ui.sfx_missile_bomb.gameObject, 1, 0);
        CreateSoundPool(ui.sfx_missile_charge.gameObject, 1, 0);
        CreateSoundPool(ui.sfx_mp_charge.gameObject, 1, 0);
        CreateSoundPool(ui.sfx_newchar.gameObject, 1, 0);
        CreateSoundPool(ui.sfx_Match3_Alert1.gameObject, 1, 0);
        CreateSoundPool(ui.sfx_Match3_BlockPop.gameObject, 1, 0);
        CreateSoundPool(ui.sfx_Match3_ManaUp.gameObject, 1, 0);
        CreateSoundPool(ui.sfx_Match3_WrongMove.gameObject, 1, 0);
        // Battle SFX
        CreateSoundPool(sfx.sfx_bullet_atk.gameObject, 2, 2);
        CreateSoundPool(sfx.sfx_bullet_gun.gameObject, 2, 2);
        CreateSoundPool(sfx.sfx_campexplosion.gameObject, 1, 2);
        CreateSoundPool(sfx.sfx_die.gameObject, 2, 2);
        CreateSoundPool(sfx.sfx_heal_skill.gameObject, 2, 2);
        CreateSoundPool(sfx.sfx_hit_boom.gameObject, 2, 2);
        CreateSoundPool(sfx.sfx_hit_fire.gameObject, 2, 2);
        CreateSoundPool(sfx.sfx_hit_normal.gameObject, 2, 2);
        CreateSoundPool(sfx.sfx_hit_thunder.gameObject, 2, 2);
        CreateSoundPool(sfx.sfx_hit_water.gameObject, 2, 2);
        CreateSoundPool(sfx.sfx_statdown_skill.gameObject, 2, 2);
        CreateSoundPool(sfx.sfx_statup_skill.gameObject, 2, 2);
        // skill sound
        CreateSoundPool(sfx.sfx_userskill1_1.gameObject, 1, 1);
        CreateSoundPool(sfx.sfx_userskill1_2.gameObject, 1, 1);
        CreateSoundPool(sfx.sfx_userskill1_3.gameObject, 1, 1);
        CreateSoundPool(sfx.sfx_userskill1_4.gameObject, 1, 1);
        CreateSoundPool(sfx.sfx_userskill2_1.gameObject, 1, 1);
        CreateSoundPool(sfx.sfx_userskill2_2.gameObject, 1, 1);
        CreateSoundPool(sfx.sfx_userskill3.gameObject, 1, 1);
        CreateSoundPool(sfx.sfx_userskill4.gameObject, 1, 1);
        CreateSoundPool(sfx.sfx_userskill5.gameObject, 1, 1);
        // e skill
        CreateSoundPool(sfx.sfx_E_bossgoblin_1.gameObject, 1, 1);
        CreateSoundPool(sfx.sfx_E_bossgoblin_2.gameObject, 1, 1);
        CreateSoundPool(sfx.sfx_E_catboss_1.gameObject, 1, 1);
        CreateSoundPool(sfx.sfx_E_catboss_2.gameObject, 1, 1);
        CreateSoundPool(sfx.sfx_E_deadtree.gameObject, 1, 1);
        CreateSoundPool(sfx.sfx_E_desertking.gameObject, 1, 1);
        CreateSoundPool(sfx.sfx_E_maskgoblin.gameObject, 1, 1);
        CreateSoundPool(sfx.sfx_E_twins.gameObject, 1, 1);
        CreateSoundPool(sfx.sfx_E_dragonviolet.gameObject, 1, 1);

    }
    /// <summary>
    /// A limitAmount of 0 means unlimited, and any other value turns limiting on with that cap. For
    /// example, (prefab, 1, 0) preloads one copy and grows as needed, while (prefab, 2, 2) preloads
    /// two and never holds more than two.
    /// </summary>
    void CreateSoundPool(GameObject prefab, int count, int limitAmount = 0)
    {
        PrefabPool pp = new PrefabPool(prefab.transform);
        pp.preloadAmount = count;

        if (limitAmount == 0)
        {
            pp.limitInstances = false;
        }
        else
        {
            pp.limitInstances = true;
            pp.limitAmount = limitAmount;
        }

        // Every pool built here lands in the single PoolManager pool named "Sfx".
        PoolManager.Pools["Sfx"].CreatePrefabPool(pp);
    }

    // BGM 플레이
    public void PlayBgm(BgmType type)
    {
        if(_currentBgmType == type)
        {
            PauseBgm();
        }
        else
        {
            StopPlayBgm();
        }

        if (PPManager.GetOptionBgmVolumn() == SoundVolumn.Off)
            return;

        // The bool test on a Unity object is false when GameMaster is missing or destroyed, so
        // music still plays without one. Idle mode suppresses music here and every effect in the
        // methods below.
        if (GameMaster.instance && GameMaster.instance.IsIdleMode)
            return;

        if (type == BgmType.Lobby)
        {
            bgm.Lobby.Play();
            _currentBgmType = BgmType.Lobby;
        }
        else if(type == BgmType.Stage)
        {
            bgm.Stage.Play();
            _currentBgmType = BgmType.Stage;
        }
    }
    // effect sfx
    void SpawnBattleSfx(AudioSource audio)
    {
        // The spawn runs inside an MEC coroutine, so it goes through Timing rather than a
        // MonoBehaviour coroutine.
        Timing.RunCoroutine(_StartSpawnBattleSfx(audio));
    }
    IEnumerator<float> _StartSpawnBattleSfx(AudioSource audio)
    {
        // A null result, for example when the prefab's pool limit is reached, is skipped and no
        // pitch is set.
        AudioSource _audio = pool_audio.Spawn(audio);
        if(_audio != null)
        {
            // Random.Range with floats includes both ends, so each copy plays anywhere from 10%
            // low to 10% high. This keeps repeated hits from sounding identical.
            _audio.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
        }
        yield return 0.0f;
    }
    void SpawnUISfx(AudioSource audio)
    {
        Timing.RunCoroutine(_StartSpawnUISfx(audio));
    }
    IEnumerator<float> _StartSpawnUISfx(AudioSource audio)
    {
        AudioSource _audio = pool_audio.Spawn(audio);
        if (_audio != null)
        {
            // Pins UI copies to normal pitch whatever the prefab's own setting is.
            _audio.pitch = 1f;
        }
        yield return 0.0f;
    }

    /// <summary>
    /// Each UISoundType value maps to the ui field of the same name. Values without a case fall to
    /// default and play nothing. Nothing is spawned when the UI sound option is Off or the game is
    /// in idle mode.
    /// </summary>
    public void PlayUISFX(UISoundType type)
    {
        if (PPManager.GetOptionUISfxVolumn() == SoundVolumn.Off)
            return;

        if (GameMaster.instance && GameMaster.instance.IsIdleMode)
            return;

        switch (type)
        {
            case UISoundType.sfx_battle_defeat:
                {
                    SpawnUISfx(ui.sfx_battle_defeat);
                }
                break;
            case UISoundType.sfx_battle_victory:
                {
                    SpawnUISfx(ui.sfx_battle_victory);
                }
                break;
            case UISoundType.sfx_buy:
                {
                    SpawnUISfx(ui.sfx_buy);
                }
                break;
            case UISoundType.sfx_cancel_btn:
                {
                    SpawnUISfx(ui.sfx_cancel_btn);
                }
                break;
            case UISoundType.sfx_chest_open:
                {
                    SpawnUISfx(ui.sfx_chest_open);
                }
                break;
            case UISoundType.sfx_enhance:
                {
                    SpawnUISfx(ui.sfx_enhance);
                }
                break;
            case UISoundType.sfx_evolve:
                {
                    SpawnUISfx(ui.sfx_evolve);
                }
                break;
            case UISoundType.sfx_level_up:
                {
                    SpawnUISfx(ui.sfx_level_up);
                }
                break;
            case UISoundType.sfx_normal_btn:
                {
                    SpawnUISfx(ui.sfx_normal_btn);
                }
                break;
            case UISoundType.sfx_reward_get:
                {
                    SpawnUISfx(ui.sfx_reward_get);
                }
                break;
            case UISoundType.sfx_slot_mount:
                {
                    SpawnUISfx(ui.sfx_slot_mount);
                }
                break;

            case UISoundType.sfx_gacha1A:
                {
                    SpawnUISfx(ui.sfx_gacha1A);
                }
                break;

            case UISoundType.sfx_battle_start_1:
                {
                    SpawnUISfx(ui.sfx_battle_start_1);
                }
                break;
            case UISoundType.sfx_battle_start_2:
                {
                    SpawnUISfx(ui.sfx_battle_start_2);
                }
                break;

            case UISoundType.sfx_missile_bomb:
                {
                    SpawnUISfx(ui.sfx_missile_bomb);
                }
                break;

            case UISoundType.sfx_missile_charge:
                {
                    SpawnUISfx(ui.sfx_missile_charge);
                }
                break;

            case UISoundType.sfx_mp_charge:
                {
                    SpawnUISfx(ui.sfx_mp_charge);
                }
                break;

            case UISoundType.sfx_newchar:
                {
                    SpawnUISfx(ui.sfx_newchar);
                }
                break;

            case UISoundType.sfx_Match3_Alert1:
                {
                    SpawnUISfx(ui.sfx_Match3_Alert1);
                }
                break;
            case UISoundType.sfx_Match3_BlockPop:
                {
                    SpawnUISfx(ui.sfx_Match3_BlockPop);
                }
                break;
            case UISoundType.sfx_Match3_ManaUp:
                {
                    SpawnUISfx(ui.sfx_Match3_ManaUp);
                }
                break;
            case UISoundType.sfx_Match3_WrongMove:
                {
                    SpawnUISfx(ui.sfx_Match3_WrongMove);
                }
                break;
            
            default:
                break;
        }
    }
    /// <summary>
    /// Same shape as PlayUISFX, but it is gated by the battle sound option and spawns through
    /// SpawnBattleSfx, so every case gets the random pitch.
    /// </summary>
    public void PlayBattleSFX(SfxType type)
    {
        if (PPManager.GetOptionBattleSfxVolumn() == SoundVolumn.Off)
            return;

        if (GameMaster.instance && GameMaster.instance.IsIdleMode)
            return;

        switch (type)
        {
            case SfxType.sfx_bullet_atk:
                {
                    SpawnBattleSfx(sfx.sfx_bullet_atk);
                }
                break;
            case SfxType.sfx_bullet_gun:
                {
                    SpawnBattleSfx(sfx.sfx_bullet_gun);
                }
                break;
            case SfxType.sfx_campexplosion:
                {
                    SpawnBattleSfx(sfx.sfx_campexplosion);
                }
                break;
            case SfxType.sfx_die:
                {
                    SpawnBattleSfx(sfx.sfx_die);
                }
                break;
            case SfxType.sfx_heal_skill:
                {
                    SpawnBattleSfx(sfx.sfx_heal_skill);
                }
                break;
            case SfxType.sfx_hit_boom:
                {
                    SpawnBattleSfx(sfx.sfx_hit_boom);
                }
                break;
            case SfxType.sfx_hit_fire:
                {
                    SpawnBattleSfx(sfx.sfx_hit_fire);
                }
                break;
            case SfxType.sfx_hit_normal:
                {
                    SpawnBattleSfx(sfx.sfx_hit_normal);
                }
                break;
            case SfxType.sfx_hit_thunder:
                {
                    SpawnBattleSfx(sfx.sfx_hit_thunder);
                }
                break;
            case SfxType.sfx_hit_water:
                {
                    SpawnBattleSfx(sfx.sfx_hit_water);
                }
                break;
            case SfxType.sfx_statdown_skill:
                {
                    SpawnBattleSfx(sfx.sfx_statdown_skill);
                }
                break;
            case SfxType.sfx_statup_skill:
                {
                    SpawnBattleSfx(sfx.sfx_statup_skill);
                }
                break;
            case SfxType.sfx_userskill1_1:
                {
                    SpawnBattleSfx(sfx.sfx_userskill1_1);
                }
                break;
            case SfxType.sfx_userskill1_2:
                {
                    SpawnBattleSfx(sfx.sfx_userskill1_2);
                }
                break;
            case SfxType.sfx_userskill1_3:
                {
                    SpawnBattleSfx(sfx.sfx_userskill1_3);
                }
                break;
            case SfxType.sfx_userskill1_4:
                {
                    SpawnBattleSfx(sfx.sfx_userskill1_4);
                }
                break;
            case SfxType.sfx_userskill2_1:
                {
                    SpawnBattleSfx(sfx.sfx_userskill2_1);
                }
                break;
            case SfxType.sfx_userskill2_2:
                {
                    SpawnBattleSfx(sfx.sfx_userskill2_2);
                }
                break;
            case SfxType.sfx_userskill3:
                {
                    SpawnBattleSfx(sfx.sfx_userskill3);
                }
                break;
            case SfxType.sfx_userskill4:
                {
                    SpawnBattleSfx(sfx.sfx_userskill4);
                }
                break;
            case SfxType.sfx_userskill5:
                {
                    SpawnBattleSfx(sfx.sfx_userskill5);
                }
                break;
            case SfxType.sfx_E_bossgoblin_1:
                {
                    SpawnBattleSfx(sfx.sfx_E_bossgoblin_1);
                }
                break;
            case SfxType.sfx_E_bossgoblin_2:
                {
                    SpawnBattleSfx(sfx.sfx_E_bossgoblin_2);
                }
                break;
            case SfxType.sfx_E_catboss_1:
                {
                    SpawnBattleSfx(sfx.sfx_E_catboss_1);
                }
                break;
            case SfxType.sfx_E_catboss_2:
                {
                    SpawnBattleSfx(sfx.sfx_E_catboss_2);
                }
                break;
            case SfxType.sfx_E_deadtree:
                {
                    SpawnBattleSfx(sfx.sfx_E_deadtree);
                }
                break;
            case SfxType.sfx_E_desertking:
                {
                    SpawnBattleSfx(sfx.sfx_E_desertking);
                }
                break;
            case SfxType.sfx_E_maskgoblin:
                {
                    SpawnBattleSfx(sfx.sfx_E_maskgoblin);
                }
                break;
            case SfxType.sfx_E_twins:
                {
                    SpawnBattleSfx(sfx.sfx_E_twins);
                }
                break;
            case SfxType.sfx_E_dragonviolet:
                {
                    SpawnBattleSfx(sfx.sfx_E_dragonviolet);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// None returns before any other check. Boom, Fire, Thunder and Water map to their own hit
    /// sounds, and every other value, including types added to HitEffType later, plays
    /// sfx_hit_normal. PlayBattleSFX repeats the volume and idle checks done here.
    /// </summary>
    public void PlayHit(HitEffType hitEffType)
    {
        if (hitEffType == HitEffType.None)
            return;

        if (PPManager.GetOptionBattleSfxVolumn() == SoundVolumn.Off)
            return;

        if (GameMaster.instance && GameMaster.instance.IsIdleMode)
            return;

        switch (hitEffType)
        {
            case HitEffType.Boom:
                PlayBattleSFX(SfxType.sfx_hit_boom);
                break;
            case HitEffType.Fire:
                PlayBattleSFX(SfxType.sfx_hit_fire);
                break;
            case HitEffType.Thunder:
                PlayBattleSFX(SfxType.sfx_hit_thunder);
                break;
            case HitEffType.Water:
                PlayBattleSFX(SfxType.sfx_hit_water);
                break;
            default:
                {
                    PlayBattleSFX(SfxType.sfx_hit_normal);
                }
                break;
        }
    }

    // stop
    public void PauseBgm()
    {
        bgm.Lobby.Pause();
        bgm.Stage.Pause();
    }

    /// <summary>
    /// Replays the recorded track through PlayBgm. Because the type matches _currentBgmType,
    /// PlayBgm takes its pause branch before calling Play. Returning early when BGM is Off also
    /// skips that pause.
    /// </summary>
    public void ResumeBgm()
    {
        if (PPManager.GetOptionBgmVolumn() == SoundVolumn.Off)
            return;

        PlayBgm(_currentBgmType);
    }
    /// <summary>
    /// Passing a type other than the recorded one sends PlayBgm through its stop branch, so the old
    /// track is stopped rather than paused.
    /// </summary>
    public void ResumeBgm(BgmType type)
    {
        if (PPManager.GetOptionBgmVolumn() == SoundVolumn.Off)
            return;

        PlayBgm(type);
    }
    /// <summary>
    /// Stops both music sources but keeps _currentBgmType, so a later ResumeBgm() brings back the
    /// last recorded track.
    /// </summary>
    public void StopPlayBgm()
    {
        bgm.Lobby.Stop();
        bgm.Stage.Stop();
    }

    /// <summary>
    /// An MEC coroutine: it does nothing until a caller passes it to Timing.RunCoroutine. For
    /// example, (Stage, 2f) waits about two seconds and then goes through the full PlayBgm logic,
    /// including its volume and idle checks at that moment.
    /// </summary>
    public IEnumerator<float> _DelayedPlayBgm(BgmType type, float waitSec)
    {
        yield return Timing.WaitForSeconds(waitSec);

        PlayBgm(type);

        yield return 0.0f;
    }

    /// <summary>
    /// Also must be started with Timing.RunCoroutine. The UI option and idle mode are checked when
    /// the delay ends, not when the coroutine starts.
    /// </summary>
    public IEnumerator<float> _DelayedPlayUISFX(UISoundType type, float waitSec)
    {
        yield return Timing.WaitForSeconds(waitSec);

        PlayUISFX(type);

        yield return 0.0f;
    }
}
