/*
 * Runs the four paid battle spells (meteor, invincible, fear, heal) that appear as buttons on the
 * puzzle screen. InitUseSkill decides which spells are free for the run, resets cooldowns and
 * redraws every button; UseSkill then checks ownership, cooldown and price, charges cash, advances
 * the price step, starts a cooldown and hands the spell to the battle through RunUserSkill. Update
 * drains each running cooldown slider from 1 to 0 and relights the button when it ends. Buttons
 * are drawn by CheckExistSkill (locked or not), CheckUseAbleButton (affordable or dimmed) and
 * ShowNeedCash (price label).
 */
using UnityEngine;
using System;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;

public class UseSkillManager : MonoBehaviour {
    /// <summary>
    /// Shared builder for sprite names; each use appends, reads the string and then resets Length
    /// to 0.
    /// </summary>
    private StringBuilder _sb = new StringBuilder();
    /// <summary>
    /// Scene singleton set in Awake; other scripts reach the manager through it.
    /// </summary>
    public static UseSkillManager instance;

    /// <summary>
    /// Per-second slider drain rates. Update reads a rate only while that spell's cooldown flag is
    /// set, and UseSkill sets the rate in the same call that sets the flag.
    /// </summary>
    float _globerCoolTimeSpeed = 0.33f;
    float _meteoCoolTimeSpeed = 0.33f;
    float _invincibleCoolTimeSpeed = 0.33f;
    float _fearCoolTimeSpeed = 0.33f;
    float _healCoolTimeSpeed = 0.33f;

    bool _isSkillCoolTime;
    /// <summary>
    /// True while that spell's cooldown slider is draining; Update ticks only the spells whose flag
    /// is set.
    /// </summary>
    bool _isMeteoCoolTime;
    bool _isInvincibleCoolTime;
    bool _isFearCoolTime;
    bool _isHealCoolTime;

    /// <summary>
    /// Assigned in the scene. Update and UseSkill index it directly, so slot 0 must be meteor, 1
    /// invincible, 2 fear and 3 heal, while the other methods switch on each button's
    /// skillButtonType.
    /// </summary>
    public UseSkillButton[] listSkillButton;
    DateTime _endCoolTime;
    DateTime _endMeteoCoolTime;
    DateTime _endInvincibleCoolTime;
    DateTime _endFearCoolTime;
    DateTime _endHealCoolTime;

    public Transform[] skillPositions;

    // 메테오, 무적, 공포, 힐 올라간 스텝.
    int _meteoStep;
    int _invincibleStep;
    int _fearStep;
    int _healStep;

    //스킬 무료 사용.
    bool _isMeteoFree = true;
    bool _isInvincibleFree = true;
    bool _isFearFree = true;
    bool _isHealFree = true;
    /// <summary>
    /// Set by InitUseSkill when the best Easy stage has not passed the last stage of the free-spell
    /// chapter; while it is true, every spell stays free and ShowNeedCash does nothing.
    /// </summary>
    bool _isAllUserSkillFree;

    /// <summary>
    /// Keeps the first instance; any later copy destroys its own GameObject, so instance keeps
    /// pointing at the first one.
    /// </summary>
    void Awake() {
        if (instance == null) {
            instance = this;
        } else {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Runs the four cooldowns independently; a spell whose flag is off costs nothing here.
    /// </summary>
    void Update() {
        // While the time scale is 0, no cooldown moves.
        if(Time.timeScale == 0) {
            return;
        }
        if (_isMeteoCoolTime) {
            // Once the slider has run down, the cooldown ends: the flag clears, the value is
            // clamped to exactly 0 in case the last step overshot, and the glow comes back only if
            // the spell can be paid for or is still free.
            if (listSkillButton[0].sliderCoolTime.value <= 0) {
                _isMeteoCoolTime = false;
                listSkillButton[0].sliderCoolTime.value = 0;
                // If this check fails, the button stays without glow until CheckExistSkill or a
                // later cooldown end turns it on again.
                if (GameData.instance.GetTotalCash() - CommonTable.instance.MeteoCash[_meteoStep] >= 0 || _isMeteoFree) {
                    listSkillButton[0].ResetUseSkillEff();
                }
            } else {
                // Each frame removes speed × frame time × puzzle speed; e.g. speed 0.125 at puzzle
                // speed 2 empties a full slider in 4 seconds instead of 8.
                listSkillButton[0].sliderCoolTime.value -= _meteoCoolTimeSpeed * Time.deltaTime * PuzzleManager.instance.Speed;
            }
        }
        // The same end-or-tick pattern repeats for invincible (slot 1), fear (slot 2) and heal
        // (slot 3).
        if (_isInvincibleCoolTime) {
            if (listSkillButton[1].sliderCoolTime.value <= 0) {
                _isInvincibleCoolTime = false;
                listSkillButton[1].sliderCoolTime.value = 0;
                if(GameData.instance.GetTotalCash() - CommonTable.instance.InvincibleCash[_invincibleStep] >= 0 || _isInvincibleFree) {
                    listSkillButton[1].ResetUseSkillEff();
                }
            } else {
                listSkillButton[1].sliderCoolTime.value -= _invincibleCoolTimeSpeed * Time.deltaTime * PuzzleManager.instance.Speed;
            }
        }
        if (_isFearCoolTime) {
            if (listSkillButton[2].sliderCoolTime.value <= 0) {
                _isFearCoolTime = false;
                listSkillButton[2].sliderCoolTime.value = 0;
                if (GameData.instance.GetTotalCash() - CommonTable.instance.FearCash[_fearStep] >= 0 || _isFearFree) {
                    listSkillButton[2].ResetUseSkillEff();
                }
            } else {
                listSkillButton[2].sliderCoolTime.value -= _fearCoolTimeSpeed * Time.deltaTime * PuzzleManager.instance.Speed;
            }
        }
        if (_isHealCoolTime) {
            if (listSkillButton[3].sliderCoolTime.value <= 0) {
                _isHealCoolTime = false;
                listSkillButton[3].sliderCoolTime.value = 0;
                if (GameData.instance.GetTotalCash() - CommonTable.instance.HealCash[_healStep] >= 0 || _isHealFree) {
                    listSkillButton[3].ResetUseSkillEff();
                }
            } else {
                listSkillButton[3].sliderCoolTime.value -= _healCoolTimeSpeed * Time.deltaTime * PuzzleManager.instance.Speed;
            }
        }
    }

    /// <summary>
    /// Puts the spells back to their starting state for a run: it empties all sliders, stops all
    /// cooldowns, resets the price step and redraws every button.
    /// </summary>
    public void InitUseSkill() {
        EmptyCoolTime();

        // Free mode holds while the last stage of the free-spell chapter is at or above the best
        // Easy stage; e.g. with that last stage at 20, a best stage of 20 keeps every spell free
        // and 21 ends it.
        if (StageTable.instance.GetChapterLastStageNum(CommonTable.instance.FreeSpellChapter, DifficultyType.Easy) >= GameData.instance.userInfo.BestStage_Easy) {
            _isAllUserSkillFree = true;
        } else {
            _isAllUserSkillFree = false;
        }

        // Meteor starts every run free even outside free mode, so the first meteor of a run is
        // never charged; the other three start free only in free mode.
        _isMeteoFree = true;
        if (_isAllUserSkillFree) {
            _isInvincibleFree = true;
            _isFearFree = true;
            _isHealFree = true;
        } else {
            _isInvincibleFree = false;
            _isFearFree = false;
            _isHealFree = false;
        }

        // Clearing the flags stops Update from draining or relighting any button until the next
        // UseSkill.
        _isMeteoCoolTime = false;
        _isInvincibleCoolTime = false;
        _isFearCoolTime = false;
        _isHealCoolTime = false;

        // Resetting the step puts the next paid price back at the first entry of the cash table.
        this._meteoStep = 0;

        // Every button first shows Free at the wider label position; buttons that are not free
        // then get their price through ShowNeedCash, which moves the label and writes the amount.
        for (int i = 0; i < listSkillButton.Length; ++i) {
            UseSkillButton skillButton = listSkillButton[i];

            switch (skillButton.skillButtonType) {
                case UserSkillType.Meteo: {
                        //돈 표시.
                        skillButton.cashSprite.enabled = true;
                        // In free mode nothing replaces this Free text during the run, because
                        // ShowNeedCash returns at once.
                        skillButton.labelUseSP.text = "Free";
                        skillButton.labelUseSP.transform.localPosition = new Vector3(21.67f, -35f, 0f);
                    }
                    break;
                case UserSkillType.Invincible: {
                        skillButton.cashSprite.enabled = true;
                        skillButton.labelUseSP.text = "Free";
                        skillButton.labelUseSP.transform.localPosition = new Vector3(21.67f, -35f, 0f);
                        // Outside free mode this spell does not start free, so its Free text is
                        // replaced with the price straight away.
                        if (!_isAllUserSkillFree) {
                            ShowNeedCash(UserSkillType.Invincible);
                        }
                    }
                    break;
                case UserSkillType.Fear: {
                        //돈 표시.
                        skillButton.cashSprite.enabled = true;
                        skillButton.labelUseSP.text = "Free";
                        skillButton.labelUseSP.transform.localPosition = new Vector3(21.67f, -35f, 0f);
                        if (!_isAllUserSkillFree) {
                            ShowNeedCash(UserSkillType.Fear);
                        }
                    }
                    break;
                case UserSkillType.Heal: {
                        skillButton.cashSprite.enabled = true;
                        skillButton.labelUseSP.text = "Free";
                        skillButton.labelUseSP.transform.localPosition = new Vector3(21.67f, -35f, 0f);
                        if (!_isAllUserSkillFree) {
                            ShowNeedCash(UserSkillType.Heal);
                        }
                    }
                    break;
            }
        }

        // Order matters: CheckExistSkill turns the glow on for owned spells, and
        // CheckUseAbleButton then dims any owned spell that cannot be afforded and turns its glow
        // off again.
        CheckExistSkill();
        CheckUseAbleButton();
    }

    /// <summary>
    /// Entry point for a spell button press. Each case follows the same sequence: leave if the
    /// spell is not owned or is cooling down; if it is free or cash covers the price, charge it,
    /// advance the step, possibly end its free status, redraw prices and buttons, start the
    /// cooldown and fire the spell. With too little cash and no free use, nothing happens.
    /// </summary>
    public void UseSkill(UserSkillType skillType) {

        // Presses during loading are dropped before any check or charge.
        if (PuzzleManager.instance.IsLoading) {
            return;
        }

        switch (skillType) {
            case UserSkillType.Meteo: 
                {
                    // A spell counts as owned only when its enhance buff is present;
                    // CheckExistSkill shows unowned spells as locked.
                    if(GameData.instance.IsExistSpellBuffFromBuffId("spell_meteo_enhance") == false) {
                        return;
                    }
                    // A press during the cooldown is ignored and nothing is charged.
                    if (_isMeteoCoolTime) {
                        return;
                    }
                    // Passes when cash minus the price at the current step stays at 0 or above, or
                    // when the use is free; e.g. 30 cash against a price of 30 passes and 29 does
                    // not.
                    if (GameData.instance.GetTotalCash() - CommonTable.instance.MeteoCash[this._meteoStep] >= 0 || _isMeteoFree) {
                        // Free uses skip both the charge and the analytics record.
                        if (_isMeteoFree == false) {
                            GameData.instance.SpendCash(CommonTable.instance.MeteoCash[this._meteoStep]);

                            Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(CurrencySpendType.Use_spell_meteo, ItemType.Cash, CommonTable.instance.MeteoCash[this._meteoStep]);
                        }

                        // The charge above used the current step's price; only paid uses then move
                        // the step up, capped at the table's last index, so e.g. a four-entry
                        // table charges steps 0, 1, 2, 3, 3, 3 and so on.
                        if (_isMeteoFree == false) {
                            ++this._meteoStep;
                            if (this._meteoStep >= CommonTable.instance.MeteoCash.Length - 1) {
                                this._meteoStep = CommonTable.instance.MeteoCash.Length - 1;
                            }
                        }

                        // Past the free-spell chapter, the first use spends the free status, so
                        // every later press of this spell is charged until InitUseSkill runs
                        // again; inside the chapter it stays free.
                        if (StageTable.instance.GetChapterLastStageNum(CommonTable.instance.FreeSpellChapter
                            , DifficultyType.Easy) < GameData.instance.userInfo.BestStage_Easy) {
                            _isMeteoFree = false;
                        }
                        
                        //돈 표시.
                        ShowNeedCash(UserSkillType.Meteo);

                        //돈 업뎃.
                        PuzzleManager.instance.UpdateGameMoneyLabel();
                        
                        //쿨타임 시작.
                        CheckUseAbleButton();

                        // Setting the flag hands the slider to Update, which drains it every frame
                        // until it reaches 0.
                        _isMeteoCoolTime = true;
                        // Cooldown length in milliseconds is the base meteor cooldown minus the
                        // lab buff reduction; e.g. 10 s minus 2 s gives 8000.
                        int milliSec = (int)((CommonTable.instance.MeteoCoolTime - LabBuffTable.instance.SpellBuffValue
                                        ("spell_meteo_decrease", BuffType.MeteoDecrease, false)) * 1000d);
                        // The slider starts full and the glow stays off until Update drains it
                        // back to 0.
                        listSkillButton[0].sliderCoolTime.value = 1;
                        listSkillButton[0].OffUseSkillEff();
                        // Drain rate per second at puzzle speed 1: 1000 / 8000 = 0.125, so a full
                        // slider empties in 8 seconds.
                        _meteoCoolTimeSpeed = 1000 / (float)milliSec;
                        
                        //스킬.
                        RunUserSkill(skillType);
                    }
                }
                break;
            // Invincible, fear and heal follow the same sequence as meteor, each with its own buff
            // ids, free flag, cooldown flag and slider slot.
            case UserSkillType.Invincible:
                {
                    if (GameData.instance.IsExistSpellBuffFromBuffId("spell_invincible_enhance") == false) {
                        return;
                    }
                    if (_isInvincibleCoolTime) {
                        return;
                    }
                    if (GameData.instance.GetTotalCash() - CommonTable.instance.MeteoCash[this._meteoStep] >= 0 || _isInvincibleFree) {
                        if (_isInvincibleFree == false) {
                            GameData.instance.SpendCash(CommonTable.instance.MeteoCash[this._meteoStep]);

                            Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(CurrencySpendType.Use_spell_invincible, ItemType.Cash, CommonTable.instance.MeteoCash[this._meteoStep]);
                        }

                        if (_isInvincibleFree == false) {
                            // Paid uses of any spell move this one shared step, so the next price
                            // shown on every button goes up.
                            ++this._meteoStep;
                            if (this._meteoStep >= CommonTable.instance.MeteoCash.Length - 1) {
                                this._meteoStep = CommonTable.instance.MeteoCash.Length - 1;
                            }
                        }

                        if (StageTable.instance.GetChapterLastStageNum(CommonTable.instance.FreeSpellChapter
                           , DifficultyType.Easy) < GameData.instance.userInfo.BestStage_Easy) {
                            _isInvincibleFree = false;
                        }

                        //돈 표시.
                        ShowNeedCash(UserSkillType.Invincible);

                        //돈 업뎃.
                        PuzzleManager.instance.UpdateGameMoneyLabel();

                        //쿨타임 시작.
                        CheckUseAbleButton();

                        _isInvincibleCoolTime = true;

                        // Same millisecond conversion as meteor, using the invincible cooldown and
                        // its own lab reduction.
                        int milliSec = (int)((CommonTable.instance.InvincibleCoolTime - LabBuffTable.instance.SpellBuffValue
                                        ("spell_invincible_decrease", BuffType.InvincibleDecrease, false)) * 1000d);
                        listSkillButton[1].sliderCoolTime.value = 1;
                        listSkillButton[1].OffUseSkillEff();
                        _invincibleCoolTimeSpeed = 1000 / (float)milliSec;

                        //스킬.
                        RunUserSkill(skillType);
                    }
                }
                break;
            case UserSkillType.Fear:
                {
                    if (GameData.instance.IsExistSpellBuffFromBuffId("spell_fear_enhance") == false) {
                        return;
                    }
                    if (_isFearCoolTime) {
                        return;
                    }
                    if (GameData.instance.GetTotalCash() - CommonTable.instance.MeteoCash[this._meteoStep] >= 0 || _isFearFree) {
                        if (_isFearFree == false) {
                            GameData.instance.SpendCash(CommonTable.instance.MeteoCash[this._meteoStep]);

                            Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(CurrencySpendType.Use_spell_fear, ItemType.Cash, CommonTable.instance.MeteoCash[this._meteoStep]);
                        }

                        if (_isFearFree == false) {
                            ++this._meteoStep;
                            if (this._meteoStep >= CommonTable.instance.MeteoCash.Length - 1) {
                                this._meteoStep = CommonTable.instance.MeteoCash.Length - 1;
                            }
                        }

                        if (StageTable.instance.GetChapterLastStageNum(CommonTable.instance.FreeSpellChapter
                           , DifficultyType.Easy) < GameData.instance.userInfo.BestStage_Easy) {
                            _isFearFree = false;
                        }

                        //돈 표시.
                        ShowNeedCash(UserSkillType.Fear);

                        //돈 업뎃.
                        PuzzleManager.instance.UpdateGameMoneyLabel();

                        //쿨타임 시작.
                        CheckUseAbleButton();

                        _isFearCoolTime = true;

                        int milliSec = (int)((CommonTable.instance.FearCoolTime - LabBuffTable.instance.SpellBuffValue
                                       ("spell_fear_decrease", BuffType.FearDecrease, false)) * 1000d);
                        listSkillButton[2].sliderCoolTime.value = 1;
                        listSkillButton[2].OffUseSkillEff();
                        _fearCoolTimeSpeed = 1000 / (float)milliSec;

                        //스킬.
                        RunUserSkill(skillType);
                    }
                }
                break;
            case UserSkillType.Heal:
                {
                    if (GameData.instance.IsExistSpellBuffFromBuffId("spell_heal_enhance") == false) {
                        return;
                    }
                    if (_isHealCoolTime) {
                        return;
                    }
                    if (GameData.instance.GetTotalCash() - CommonTable.instance.MeteoCash[this._meteoStep] >= 0 || _isHealFree) {
                        if (_isHealFree == false) {
                            GameData.instance.SpendCash(CommonTable.instance.MeteoCash[this._meteoStep]);

                            Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(CurrencySpendType.Use_spell_heal, ItemType.Cash, CommonTable.instance.MeteoCash[this._meteoStep]);
                        }

                        if (_isHealFree == false) {
                            ++this._meteoStep;
                            if (this._meteoStep >= CommonTable.instance.MeteoCash.Length - 1) {
                                this._meteoStep = CommonTable.instance.MeteoCash.Length - 1;
                            }
                        }

                        if (StageTable.instance.GetChapterLastStageNum(CommonTable.instance.FreeSpellChapter
                           , DifficultyType.Easy) < GameData.instance.userInfo.BestStage_Easy) {
                            _isHealFree = false;
                        }

                        //돈 표시.
                        ShowNeedCash(UserSkillType.Heal);

                        //돈 업뎃.
                        PuzzleManager.instance.UpdateGameMoneyLabel();

                        //쿨타임 시작.
                        CheckUseAbleButton();

                        _isHealCoolTime = true;

                        int milliSec = (int)((CommonTable.instance.HealCoolTime - LabBuffTable.instance.SpellBuffValue
                                       ("spell_heal_decrease", BuffType.HealDecrease, false)) * 1000d);
                        listSkillButton[3].sliderCoolTime.value = 1;
                        listSkillButton[3].OffUseSkillEff();
                        _healCoolTimeSpeed = 1000 / (float)milliSec;

                        //스킬.
                        RunUserSkill(skillType);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Hands the spell to BattleManager and does nothing once the battle is over. Meteor always
    /// starts; freeze, heal, invincible and fear start only when the same effect is not already
    /// running. The button sound plays whenever the battle is not over, whether or not a spell
    /// started.
    /// </summary>
    void RunUserSkill(UserSkillType skillType) {
        if (BattleManager.instance.IsBattleDone) {
            return;
        }

        if(skillType == UserSkillType.Meteo) {
            BattleManager.instance._StartUserSkillItem(UserSkillType.Meteo);
        } else if( skillType == UserSkillType.Freeze) {
            // The running-effect flags keep a second copy of an active effect from starting;
            // meteor has no such guard.
            if (!BattleManager.instance.IsInFreeze) {
                BattleManager.instance._StartUserSkillItem(UserSkillType.Freeze);
            }
        } else if (skillType == UserSkillType.Heal) {
            if (!BattleManager.instance.IsInHeal) {
                BattleManager.instance._StartUserSkillItem(UserSkillType.Heal);
            }
        } else if (skillType == UserSkillType.Invincible) {
            if (!BattleManager.instance.IsInInvincible) {
                BattleManager.instance._StartUserSkillItem(UserSkillType.Invincible);
            }
        } else if (skillType == UserSkillType.Fear) {
            if (!BattleManager.instance.IsInFear) {
                BattleManager.instance._StartUserSkillItem(UserSkillType.Fear);
            }
        }

        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
    }

    /// <summary>
    /// Redraws each owned button as usable or dimmed. A button is dimmed, with _d sprites, the
    /// disabled gem, the disabled label style and its glow off, only when the spell is not free and
    /// cash is below the current price; otherwise the normal sprites and label style are used. The
    /// glow is never turned back on here; Update and CheckExistSkill do that.
    /// </summary>
    public void CheckUseAbleButton() {
        for (int i = 0; i < listSkillButton.Length; ++i) {
            UseSkillButton skillButton = listSkillButton[i];

            switch (skillButton.skillButtonType) {
                case UserSkillType.Meteo:
                    {
                        // 스펠에 메테오 보유중인지 체크  없으면 종료
                        if (GameData.instance.IsExistSpellBuffFromBuffId("spell_meteo_enhance") == false) {
                            return;
                        }

                        // e.g. 20 cash against a price of 30 with no free use left dims the
                        // button; the same cash with a free use left keeps it lit.
                        if (GameData.instance.GetTotalCash() - CommonTable.instance.MeteoCash[this._meteoStep] < 0 && !_isMeteoFree) {
                            skillButton.spriteSkillImg.spriteName = _sb.Append("img_userskill_01_d").ToString();
                            _sb.Length = 0;
                            skillButton.spriteBg.spriteName = _sb.Append("img_userskill_bg_d").ToString();
                            _sb.Length = 0;
                            // The gem icon switches between its _d and _n sprites together with
                            // the label style.
                            skillButton.cashSprite.spriteName = "ico_gem_d";
                            CommonData.ChangeLabel(skillButton.labelUseSP, LabelSize.Small, LabelType.Disable, true);
                            skillButton.OffUseSkillEff();
                        } else {
                            skillButton.spriteSkillImg.spriteName = _sb.Append("img_userskill_01").ToString();
                            _sb.Length = 0;
                            skillButton.spriteBg.spriteName = _sb.Append("img_userskill_bg").ToString();
                            _sb.Length = 0;
                            skillButton.cashSprite.spriteName = "ico_gem_n";
                            CommonData.ChangeLabel(skillButton.labelUseSP, LabelSize.Small, LabelType.Normal, true);
                        }
                    }
                    break;
                case UserSkillType.Invincible:
                    {
                        // 스펠에 무적 보유중인지 체크  없으면 종료
                        if (GameData.instance.IsExistSpellBuffFromBuffId("spell_invincible_enhance") == false) {
                            return;
                        }

                        if (GameData.instance.GetTotalCash() - CommonTable.instance.MeteoCash[this._meteoStep] < 0 && !_isInvincibleFree) {
                            skillButton.spriteSkillImg.spriteName = _sb.Append("img_userskill_02_d").ToString();
                            _sb.Length = 0;
                            skillButton.spriteBg.spriteName = _sb.Append("img_userskill_bg_d").ToString();
                            _sb.Length = 0;
                            skillButton.cashSprite.spriteName = "ico_gem_d";
                            CommonData.ChangeLabel(skillButton.labelUseSP, LabelSize.Small, LabelType.Disable, true);
                            skillButton.OffUseSkillEff();
                        } else {
                            skillButton.spriteSkillImg.spriteName = _sb.Append("img_userskill_02").ToString();
                            _sb.Length = 0;
                            skillButton.spriteBg.spriteName = _sb.Append("img_userskill_bg").ToString();
                            _sb.Length = 0;
                            skillButton.cashSprite.spriteName = "ico_gem_n";
                            CommonData.ChangeLabel(skillButton.labelUseSP, LabelSize.Small, LabelType.Normal, true);
                        }
                    }
                    break;
                case UserSkillType.Fear:
                    {
                        // 스펠에 공포 보유중인지 체크  없으면 종료
                        if (GameData.instance.IsExistSpellBuffFromBuffId("spell_fear_enhance") == false) {
                            return;
                        }

                        if (GameData.instance.GetTotalCash() - CommonTable.instance.MeteoCash[this._meteoStep] < 0 && !_isFearFree) {
                            skillButton.spriteSkillImg.spriteName = _sb.Append("img_userskill_03_d").ToString();
                            _sb.Length = 0;
                            skillButton.spriteBg.spriteName = _sb.Append("img_userskill_bg_d").ToString();
                            _sb.Length = 0;
                            skillButton.cashSprite.spriteName = "ico_gem_d";
                            CommonData.ChangeLabel(skillButton.labelUseSP, LabelSize.Small, LabelType.Disable, true);
                            skillButton.OffUseSkillEff();
                        } else {
                            skillButton.spriteSkillImg.spriteName = _sb.Append("img_userskill_03").ToString();
                            _sb.Length = 0;
                            skillButton.spriteBg.spriteName = _sb.Append("img_userskill_bg").ToString();
                            _sb.Length = 0;
                            skillButton.cashSprite.spriteName = "ico_gem_n";
                            CommonData.ChangeLabel(skillButton.labelUseSP, LabelSize.Small, LabelType.Normal, true);
                        }
                    }
                    break;
                case UserSkillType.Heal:
                    {
                        // 스펠에 회복 보유중인지 체크  없으면 종료
                        if (GameData.instance.IsExistSpellBuffFromBuffId("spell_heal_enhance") == false) {
                            return;
                        }

                        if (GameData.instance.GetTotalCash() - CommonTable.instance.MeteoCash[this._meteoStep] < 0 && !_isHealFree) {
                            skillButton.spriteSkillImg.spriteName = _sb.Append("img_userskill_04_d").ToString();
                            _sb.Length = 0;
                            skillButton.spriteBg.spriteName = _sb.Append("img_userskill_bg_d").ToString();
                            _sb.Length = 0;
                            skillButton.cashSprite.spriteName = "ico_gem_d";
                            CommonData.ChangeLabel(skillButton.labelUseSP, LabelSize.Small, LabelType.Disable, true);
                            skillButton.OffUseSkillEff();
                        } else {
                            skillButton.spriteSkillImg.spriteName = _sb.Append("img_userskill_04_n").ToString();
                            _sb.Length = 0;
                            skillButton.spriteBg.spriteName = _sb.Append("img_userskill_bg").ToString();
                            _sb.Length = 0;
                            skillButton.cashSprite.spriteName = "ico_gem_n";
                            CommonData.ChangeLabel(skillButton.labelUseSP, LabelSize.Small, LabelType.Normal, true);
                        }
                    }
                    break;
            }
        } // for

    }


    /// 스펠의 유효성 체크하기 -> 없으면 잠금 표시
    public void CheckExistSkill() {
        for (int i = 0; i < listSkillButton.Length; ++i) {
            switch (listSkillButton[i].skillButtonType) {
                case UserSkillType.Meteo: {
                        if (GameData.instance.IsExistSpellBuffFromBuffId("spell_meteo_enhance")) {
                            listSkillButton[i].gameObject.SetActive(true);
                            listSkillButton[i].cashSprite.enabled = true;
                            listSkillButton[i].labelUseSP.enabled = true;
                            listSkillButton[i].lockSprite.enabled = false;
                            listSkillButton[i].ResetUseSkillEff();
                        } else {
                            listSkillButton[i].gameObject.SetActive(true);
                            listSkillButton[i].cashSprite.enabled = false;
                            listSkillButton[i].labelUseSP.enabled = false;
                            listSkillButton[i].lockSprite.enabled = true;
                            // Locked buttons always get the dimmed art here; CheckUseAbleButton
                            // leaves them unchanged because its ownership check returns before
                            // drawing them.
                            listSkillButton[i].spriteSkillImg.spriteName = "img_userskill_01_d";
                            listSkillButton[i].spriteBg.spriteName = "img_userskill_bg_d";
                            listSkillButton[i].OffUseSkillEff();
                        }
                    }
                    break;
                case UserSkillType.Invincible: {

                        if (GameData.instance.IsExistSpellBuffFromBuffId("spell_invincible_enhance")) {
                            listSkillButton[i].gameObject.SetActive(true);
                            listSkillButton[i].cashSprite.enabled = true;
                            listSkillButton[i].labelUseSP.enabled = true;
                            listSkillButton[i].lockSprite.enabled = false;
                            listSkillButton[i].ResetUseSkillEff();
                        } else {
                            listSkillButton[i].gameObject.SetActive(true);
                            listSkillButton[i].cashSprite.enabled = false;
                            listSkillButton[i].labelUseSP.enabled = false;
                            listSkillButton[i].lockSprite.enabled = true;
                            listSkillButton[i].spriteSkillImg.spriteName = "img_userskill_02_d";
                            listSkillButton[i].spriteBg.spriteName = "img_userskill_bg_d";
                            listSkillButton[i].OffUseSkillEff();
                        }
                        
                    }
                    break;
                case UserSkillType.Fear: {
                        if (GameData.instance.IsExistSpellBuffFromBuffId("spell_fear_enhance")) {
                            listSkillButton[i].gameObject.SetActive(true);
                            listSkillButton[i].cashSprite.enabled = true;
                            listSkillButton[i].labelUseSP.enabled = true;
                            listSkillButton[i].lockSprite.enabled = false;
                            listSkillButton[i].ResetUseSkillEff();
                        } else {
                            listSkillButton[i].gameObject.SetActive(true);
                            listSkillButton[i].cashSprite.enabled = false;
                            listSkillButton[i].labelUseSP.enabled = false;
                            listSkillButton[i].lockSprite.enabled = true;
                            listSkillButton[i].spriteSkillImg.spriteName = "img_userskill_03_d";
                            listSkillButton[i].spriteBg.spriteName = "img_userskill_bg_d";
                            listSkillButton[i].OffUseSkillEff();
                        }
                    }
                    break;
                case UserSkillType.Heal: {
                        

                        if (GameData.instance.IsExistSpellBuffFromBuffId("spell_heal_enhance")) {
                            listSkillButton[i].gameObject.SetActive(true);
                            listSkillButton[i].cashSprite.enabled = true;
                            listSkillButton[i].labelUseSP.enabled = true;
                            listSkillButton[i].lockSprite.enabled = false;
                            listSkillButton[i].ResetUseSkillEff();
                        } else {
                            listSkillButton[i].gameObject.SetActive(true);
                            listSkillButton[i].cashSprite.enabled = false;
                            listSkillButton[i].labelUseSP.enabled = false;
                            listSkillButton[i].lockSprite.enabled = true;
                            listSkillButton[i].spriteSkillImg.spriteName = "img_userskill_04_d";
                            listSkillButton[i].spriteBg.spriteName = "img_userskill_bg_d";
                            listSkillButton[i].OffUseSkillEff();
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Sets every slider to full without touching the cooldown flags, so Update will not drain
    /// them; it only changes what is drawn.
    /// </summary>
    public void FillCoolTime() {
        for (int i = 0; i < listSkillButton.Length; ++i) {
            listSkillButton[i].sliderCoolTime.value = 1;
        }
    }

    /// <summary>
    /// Sets every slider to empty; InitUseSkill calls this first so no slider from an earlier run
    /// stays visible.
    /// </summary>
    public void EmptyCoolTime() {
        for (int i = 0; i < listSkillButton.Length; ++i) {
            listSkillButton[i].sliderCoolTime.value = 0;
        }
    }

    /// <summary>
    /// Puts the current price on each button that still needs paying: in free mode it leaves every
    /// label as it is, and otherwise it skips buttons whose spell is free and switches the rest to
    /// the price layout.
    /// </summary>
    public void ShowNeedCash(UserSkillType type) {
        if (this._isAllUserSkillFree) {
            return;
        }

         for (int i = 0; i < this.listSkillButton.Length; ++i) {
            UseSkillButton skillButton = this.listSkillButton[i];

            // continue inside the switch skips to the next button, while break only leaves the
            // switch, so non-free buttons and any button of another type fall through to the price
            // update below.
            switch (skillButton.skillButtonType) {
                case UserSkillType.Meteo:{
                        if (this._isMeteoFree) {
                            continue;
                        }
                    }
                    break;
                case UserSkillType.Invincible: {
                        if (this._isInvincibleFree) {
                            continue;
                        }
                    }
                    break;
                case UserSkillType.Fear: {
                        if (this._isFearFree) {
                            continue;
                        }
                    }
                    break;
                case UserSkillType.Heal:
                    {
                        if (this._isHealFree) {
                            continue;
                        }
                    }
                    break;
            }
                
            skillButton.cashSprite.enabled = true;
            // Moves the label from the 21.67 used for Free text to 14.5.
            skillButton.labelUseSP.transform.localPosition = new Vector3(14.5f, -35f, 0f);
            // The label shows the price at the current shared step, which is the amount UseSkill
            // charges for the next paid press.
            skillButton.labelUseSP.text = CommonTable.instance.MeteoCash[this._meteoStep].ToString();
        }
    }
}
