/*
 * Fills a character detail panel from one GD_Char and handles that panel's buttons. SetCharDetail
 * reads the popup type from CharInfoManager to decide whether the character is owned, an enemy or
 * a boss. It builds the shown stats through statUtils, adding the camp buff for non-enemies and
 * stage percentage buffs for enemies and bosses. It then writes every label, sprite, button state
 * and button position. UseReleaseChar and OnCharGetInfoButtonClick read GD_Char_r, CharInfo_r and
 * IsInDeck, so SetCharDetail must run first. The level-up and enhance effects cache their child
 * tweens on first show and replay them on each later show.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharDetail : MonoBehaviour
{
    /// <summary>
    /// Single live instance, assigned in Awake; other scripts reach the panel through it.
    /// </summary>
    public static CharDetail instance;

    public CharItem charItem;
    public UILabel nameLabel;
    public UILabel atkLabel;
    public UILabel hpLabel;
    public UILabel phyDefLabel;
    public UILabel magDefLabel;
    public UILabel criIntervalLabel;
    public UILabel criDamageLabel;
    public UILabel evadeLabel;
    public UILabel moveSpeedLabel;
    public UILabel atkSpeedLabel;
    public UILabel atkRangeLabel;
    public UILabel skillLabel;
    public UILabel skilNameLabel;

    public UILabel levelUpGoldLabel;
    public UILabel countLabel;
    public UISlider countSlider;

    public GameObject levelUpBtnObj;
    public GameObject levelMaxBtnObj;
    public GameObject enhanceBtnObj;
    public GameObject enhanceMaxBtnObj;
    public GameObject useBtnObj;

    public UILabel useBtnLabel;

    public UISprite enhanceFaceSprite;
    public UISprite enhanceFaceBgSprite;
    public UISprite enhanceStoneSprite;
    public UISprite enhancePointSprite;

    public GD_Char GD_Char_r { get; set; }
    public CharInfo CharInfo_r { get; set; }
    public CharStat CharStat_r { get; set; }
    bool _isInDeck;
    public bool IsInDeck { get { return _isInDeck; } set { _isInDeck = value; } }


    public UISprite atkTypeSprite;
    public UILabel atkTypeLabel;

    public UILabel maxLvLabel;
    public UILabel maxEnhanceLabel;

    // 레벨업 이펙트
    public GameObject levelEffPivot;
    TweenAlpha[] _levelEffTweenAlphaArray;
    TweenScale[] _levelEffTweenScaleArray;
    TweenPosition[] _levelEffTweenPositionArray;
    TweenWidth[] _levelEffTweenWidthArray;

    // 강화 이펙트
    public GameObject enhanceEffPivot;
    TweenAlpha[] _enhanceEffTweenAlphaArray;
    TweenScale[] _enhanceEffTweenScaleArray;
    TweenPosition[] _enhanceEffTweenPositionArray;
    TweenWidth[] _enhanceEffTweenWidthArray;

    public UILabel levelLabel;
    public UILabel enhanceLabel;
    public UISpriteAnimation enhanceSpriteAnimation;

    public UILabel talkLabel;
    bool _isTalk;
    public bool IsTalk { get { return _isTalk; } set { _isTalk = value; } }
    int _talkNum;

    public UILabel charTypeLabel;
    public UISprite charTypeSprite;
    public UISprite charTypeBgSprite;
    public UISprite spSkillSprite;
    public UILabel powerLabel;

    public GameObject charSubInfoObj;
    public GameObject upSpriteObj;
    public GameObject getInfoButtonObj;
    public UILabel atkTextLabel;


    /// <summary>
    /// The first CharDetail to wake keeps the static slot. Any later one destroys its whole
    /// GameObject, so only one panel exists at a time.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// One shared builder for every formatted string in this class. Each use appends, reads
    /// ToString, then sets Length to 0. If a reset were skipped, the next text would carry the old
    /// text in front of it.
    /// </summary>
    System.Text.StringBuilder _sb = new System.Text.StringBuilder();

    public void SetCharDetail(GD_Char gd_char)
    {
        // Dummy, enemy and boss popups always count as not owned. Only the other popup types ask
        // GameData whether the player holds this objectId.
        bool isHaveChar = false;

        if (CharInfoManager.instance.Type == PopupCharInfoType.DummyChar ||
            CharInfoManager.instance.Type == PopupCharInfoType.EnemyChar ||
            CharInfoManager.instance.Type == PopupCharInfoType.BossEnemyChar)
        {
            isHaveChar = false;
        }
        else
        {
            // 있어요
            isHaveChar = GameData.instance.IsExistGDCharFromCharId(gd_char.objectId);
        }

        GD_Char_r = gd_char;
        CharInfo_r = CharTable.instance.GetCharInfo(GD_Char_r.CharId);

        // Only the enemy and boss branches read this stage data. The stage comes from the stage
        // character menu while that object is active, otherwise from the player's current stage.
        StageInfo stageInfo = new StageInfo();
        if (MenuManager.instance.stageCharInfoManagerObj.activeSelf)
        {
            stageInfo = StageCharInfoManager.instance.StageInfo;
        }
        else
        {
            stageInfo = StageTable.instance.GetStageInfoSimple(GameData.instance.userInfo.CurrStage);
        }

        CharStat charStat = GameMaster.instance.statUtils.GetBattleCharStat(StatUseType.CharDetails, GameData.instance.userInfo.UserId, CharInfo_r, GD_Char_r);

        // Every type except EnemyChar and BossEnemyChar takes this path, including dummy and
        // battle characters. Stats are computed for the player's user id, then the camp upgrade
        // buff is added on top.
        if(CharInfoManager.instance.Type != PopupCharInfoType.EnemyChar && CharInfoManager.instance.Type != PopupCharInfoType.BossEnemyChar)
        {
            getInfoButtonObj.SetActive(true);
            CharStat_r = GameMaster.instance.statUtils.GetBattleCharStat(StatUseType.CharDetails,
                GameData.instance.userInfo.UserId, CharInfo_r, GD_Char_r);
            CharStat_r = CampUpgradeTable.instance.AddCampCharBuff(CharStat_r);
        }

        // Enemy stats are computed for the "None" user and then raised by stage percentages. For
        // example, Atk 100 with E_AtkAddBuff 20 gives 100 + 100 * 20 * 0.01 = 120.
        if (CharInfoManager.instance.Type == PopupCharInfoType.EnemyChar)
        {
            getInfoButtonObj.SetActive(false);
            CharStat_r = GameMaster.instance.statUtils.GetBattleCharStat(StatUseType.CharDetails, "None", CharInfo_r, GD_Char_r);
            CharStat enemyStat = CharStat_r;
            enemyStat.Atk = enemyStat.Atk + enemyStat.Atk * stageInfo.E_AtkAddBuff * 0.01;
            enemyStat.Hp = enemyStat.Hp + enemyStat.Hp * stageInfo.E_HpAddBuff * 0.01;
            CharStat_r = enemyStat;

        }
        else if (CharInfoManager.instance.Type == PopupCharInfoType.BossEnemyChar)
        {
            getInfoButtonObj.SetActive(false);
            CharStat_r = GameMaster.instance.statUtils.GetBattleCharStat(StatUseType.CharDetails, "None", CharInfo_r, GD_Char_r);
            CharStat bossStat = CharStat_r;
            bossStat.Atk = bossStat.Atk + bossStat.Atk * stageInfo.Boss_AtkAddBuff * 0.01;
            bossStat.Hp = bossStat.Hp + bossStat.Hp * stageInfo.Boss_HpAddBuff * 0.01;
            CharStat_r = bossStat;
        }
    
        charTypeLabel.text = Language.Get("LBL_" + CharInfo_r.CharType.ToString(), "UICommon");
        
        int maxLv = CharSettingManager.instance.MaxLevelByGrade(CharInfo_r.Grade, gd_char);
        maxLvLabel.text = maxLv.ToString();
        int maxEnhance = CharSettingManager.instance.MaxEnhanceByGrade(CharInfo_r.Grade);
        // Shows the grade's enhance cap with a plus sign, so a cap of 5 appears as "+5".
        maxEnhanceLabel.text = _sb.AppendFormat("+{0}", maxEnhance).ToString();
        _sb.Length = 0;

        // Owned character: fills the item card, the level-up gold cost, the shard count, and the
        // level, enhance and use buttons.
        if (isHaveChar)
        {
            charItem.SetHaveCharItem(gd_char, false);

            charItem.lvLabel.enabled = true;
            charItem.enhanceLabel.enabled = true;

            charSubInfoObj.SetActive(true);
            levelUpGoldLabel.text = CharSettingManager.instance.LevelUpGoldByGrade(CharInfo_r.Grade, gd_char.Level).ToString();

            countLabel.text = _sb.AppendFormat("{0}/{1}", gd_char.Count,
               CharSettingManager.instance.EnhanceCountByGrade(gd_char.Enhance, CharInfo_r.Grade)).ToString();
            _sb.Length = 0;
            // The progress bar shows Count divided by the shards needed for the next enhance,
            // capped at 1. For example, 3 of 10 gives 0.3, and 12 of 10 gives 1.2, shown as 1.
            float sliderValue = ((float)gd_char.Count /(float)CharSettingManager.instance.EnhanceCountByGrade(gd_char.Enhance, CharInfo_r.Grade));
            if(sliderValue>=1f)
            {
                sliderValue = 1f;
            }

            countSlider.value =sliderValue;

            // These are then overridden by the max-level and max-enhance checks below, which
            // decide which button of each pair is visible.
            levelUpBtnObj.SetActive(true);
            enhanceBtnObj.SetActive(true);

            // At or above the grade's level cap, the max button takes the level-up button's place.
            // Both share one position, set further down.
            if (gd_char.Level >= CharSettingManager.instance.MaxLevelByGrade(CharInfo_r.Grade, gd_char))  // 최대 레벨
            {
                levelUpBtnObj.SetActive(false);
                levelMaxBtnObj.SetActive(true);
            }
            else
            {
                levelUpBtnObj.SetActive(true);
                levelMaxBtnObj.SetActive(false);
            }

            // The same swap applies to enhancing once Enhance reaches the grade's enhance cap.
            if (gd_char.Enhance >= CharSettingManager.instance.MaxEnhanceByGrade(CharInfo_r.Grade))
            {
                // 강화 최고레벨
                enhanceBtnObj.SetActive(false);
                enhanceMaxBtnObj.SetActive(true);
            }
            else
            {
                enhanceBtnObj.SetActive(true);
                enhanceMaxBtnObj.SetActive(false);
            }


            // With no use button, as in battle view or the "None" objectId, the two remaining
            // pairs spread to x -200 and 200. Only x changes; y and z keep their scene values.
            if (CharInfoManager.instance.Type == PopupCharInfoType.BattleChar || GD_Char_r.objectId == "None")
            {
                useBtnObj.SetActive(false);

                Vector3 pos = levelUpBtnObj.transform.localPosition;
                pos.x = -200f;
                levelUpBtnObj.transform.localPosition = pos;
                levelMaxBtnObj.transform.localPosition = pos;

                Vector3 pos1 = enhanceBtnObj.transform.localPosition;
                pos1.x = 200f;
                enhanceBtnObj.transform.localPosition = pos1;
                enhanceMaxBtnObj.transform.localPosition = pos1;


                Vector3 pos2 = upSpriteObj.transform.localPosition;
                pos2.x = 807f;
                upSpriteObj.transform.localPosition = pos2;
            }
            else
            {
                useBtnObj.SetActive(true);

                Vector3 pos = levelUpBtnObj.transform.localPosition;
                pos.x = -397f;
                levelUpBtnObj.transform.localPosition = pos;
                levelMaxBtnObj.transform.localPosition = pos;

                Vector3 pos1 = enhanceBtnObj.transform.localPosition;
                pos1.x = 0;
                enhanceBtnObj.transform.localPosition = pos1;
                enhanceMaxBtnObj.transform.localPosition = pos1;

                Vector3 pos2 = upSpriteObj.transform.localPosition;
                pos2.x = 653f;
                upSpriteObj.transform.localPosition = pos2;
            }
        }
        else // 없어
        {
            charItem.SetNotHaveCharItem(gd_char, false);
            if (CharInfoManager.instance.Type == PopupCharInfoType.EnemyChar || CharInfoManager.instance.Type == PopupCharInfoType.BossEnemyChar)
            {
                charItem.lvLabel.enabled = false;
                charItem.enhanceLabel.enabled = false;

                // Power is (Atk * 2 + Hp) / AtkSpeed, truncated to int. For example, Atk 120, Hp
                // 1000 and AtkSpeed 2 give (240 + 1000) / 2 = 620. A boss divides by 8 with
                // integer division, so 620 becomes 77.
                int enemyPower = (int)((CharStat_r.Atk * 2.0 + CharStat_r.Hp) / CharStat_r.AtkSpeed);

                if (CharInfoManager.instance.Type == PopupCharInfoType.BossEnemyChar)
                {
                    enemyPower = enemyPower / 8;
                }
                charItem.powerLabel.text = enemyPower.ToString();

                charSubInfoObj.SetActive(false);
            }
            else
            {
                charItem.lvLabel.enabled = true;
                charItem.enhanceLabel.enabled = true;
                charSubInfoObj.SetActive(true);
            }

            // Turns off the card's not-owned marker even though SetNotHaveCharItem was just used
            // to fill it.
            charItem.GetComponent<CharItem>().notHaveSprite.enabled = false;
            levelUpBtnObj.SetActive(false);
            levelMaxBtnObj.SetActive(false);
            enhanceBtnObj.SetActive(false);
            enhanceMaxBtnObj.SetActive(false);
            useBtnObj.SetActive(false);
        }

        // Only Physical and Magic set an icon; any other AtkType keeps whatever sprite name was
        // already there.
        if (CharInfo_r.AtkType == AtkType.Physical)
        {
            atkTypeSprite.spriteName = "ico_stat_atk";
        }
        else if (CharInfo_r.AtkType == AtkType.Magic)
        {
            atkTypeSprite.spriteName = "ico_stat_magic_atk";
        }

        string charName = Language.Get(GD_Char_r.CharId, "CharName");
        string grade = string.Empty;

        // Grades 1 to 3 share the first grade label, and grades 4, 5 and 6 map to labels 2, 3 and
        // 4. Any other grade leaves this empty, so the name shows as "[] name".
        switch (CharInfo_r.Grade)
        {
            case 1:
            case 2:
            case 3:
                grade = Language.Get("UNIT_INFO_LBL_Grade1", "UIUnit");
                break;
            case 4:
                grade = Language.Get("UNIT_INFO_LBL_Grade2", "UIUnit");
                break;
            case 5:
                grade = Language.Get("UNIT_INFO_LBL_Grade3", "UIUnit");
                break;
            case 6:
                grade = Language.Get("UNIT_INFO_LBL_Grade4", "UIUnit");
                break;
        }

        // Argument order is swapped in the format, so the grade comes first: "[grade] name".
        nameLabel.text = _sb.AppendFormat("[{1}] {0}", charName, grade).ToString();
        _sb.Length = 0;
        // Builds a UICommon key from the bullet range type and appends its text after the
        // localized attack word for the attack heading.
        string rangeType = _sb.AppendFormat("LBL_{0}", CharInfo_r.BulletRangeType).ToString();
        _sb.Length = 0;
        string atkType = _sb.AppendFormat("{0} {1}", Language.Get("Atk", "Stat"), Language.Get(rangeType, "UICommon")).ToString();
        _sb.Length = 0;



        atkTextLabel.text = atkType;
        atkLabel.text = NumUtils.NumToString(CharStat_r.Atk);
        hpLabel.text = NumUtils.NumToString(CharStat_r.Hp);
        phyDefLabel.text = NumUtils.NumToString(CharStat_r.PhyDef);
        magDefLabel.text = NumUtils.NumToString(CharStat_r.MagDef);
        // Crit chance, crit damage and evade use NumToPercentString and then get a literal percent
        // sign.
        criIntervalLabel.text = _sb.AppendFormat("{0}%", NumUtils.NumToPercentString(CharStat_r.CriPercent)).ToString();
        _sb.Length = 0;
        criDamageLabel.text = _sb.AppendFormat("{0}%", NumUtils.NumToPercentString(CharStat_r.CriDamage)).ToString();
        _sb.Length = 0;
        evadeLabel.text = _sb.AppendFormat("{0}%",NumUtils.NumToPercentString(CharStat_r.Evade)).ToString();
        _sb.Length = 0;
        moveSpeedLabel.text = CheckMoveSpeed(CharStat_r.MoveSpeed);
        // Attack speed text comes from the base CharInfo value, while move speed uses the computed
        // CharStat.
        atkSpeedLabel.text = CheckAtkSpeed(CharInfo_r.AtkSpeed);
        atkRangeLabel.text = NumUtils.NumToString(CharStat_r.AtkRange);

        // Looks up the skill by the animation character id, which is also the key of the
        // description template in SkillDesc.
        string animCharId = MyStrings.GetAnimCharId(CharInfo_r.CharId);
        SkillInfo skillInfo = new SkillInfo();
        SkillTable.instance.GetSkillInfo(animCharId, out skillInfo);

        string descStr = string.Empty;

        List<string> skillValueList = new List<string>();
        // Each skill value fills one placeholder. Zero becomes an empty string, and any other
        // value its absolute value, so -15 prints as "15".
        for (int i = 0; i < skillInfo.SkillItemList.Count; i++)
        {
            if (skillInfo.SkillItemList[i].SkillValue == 0)
                skillValueList.Add(string.Empty);
            else
            {
                double value = System.Math.Abs(skillInfo.SkillItemList[i].SkillValue);
                skillValueList.Add(value.ToString());
            }
        }

        // Only one, two or three skill items fill the template. Any other count leaves the skill
        // label empty.
        if (skillInfo.SkillItemList.Count == 1)
        {
            descStr = _sb.AppendFormat(Language.Get(MyStrings.GetAnimCharId(CharInfo_r.CharId), "SkillDesc"), skillValueList[0]).ToString();
            _sb.Length = 0;
        }
        else if (skillInfo.SkillItemList.Count == 2)
        {
            descStr = _sb.AppendFormat(Language.Get(MyStrings.GetAnimCharId(CharInfo_r.CharId), "SkillDesc"), skillValueList[0], skillValueList[1]).ToString();
            _sb.Length = 0;
        }
        else if (skillInfo.SkillItemList.Count == 3)
        {
            descStr = _sb.AppendFormat(Language.Get(MyStrings.GetAnimCharId(CharInfo_r.CharId), "SkillDesc"), skillValueList[0], skillValueList[1], skillValueList[2]).ToString();
            _sb.Length = 0;
        }

        skillLabel.text = descStr;

        // 덱에 편성되어 있는지 체크
        if (GameData.instance.IsCharInDeck(gd_char.objectId))
        {
            IsInDeck = true;
            useBtnLabel.text = Language.Get("UNIT_INFO_BTN_Release", "UIUnit");
        }
        else
        {
            IsInDeck = false;
            useBtnLabel.text = Language.Get("UNIT_INFO_BTN_Mount", "UIUnit");
        }

        // The face sprite name ends in _2 for evolved characters and _1 otherwise. Frame and stone
        // names append the grade after a 0, so grade 4 gives "img_frame_bg_04".
        enhanceFaceSprite.spriteName = _sb.AppendFormat("{0}_{1}", MyStrings.GetCharAtlasCharId(CharInfo_r.CharId),
            CharInfo_r.IsEvolve ? "2" : "1").ToString();
        _sb.Length = 0;
        enhanceFaceBgSprite.spriteName = _sb.AppendFormat("img_frame_bg_0{0}", CharInfo_r.Grade).ToString();
        _sb.Length = 0;
        enhanceStoneSprite.spriteName = _sb.AppendFormat("ico_piece_0{0}", CharInfo_r.Grade).ToString();
        _sb.Length = 0;

        // 강화 포인트 계산

        if (gd_char.Count - CharSettingManager.instance.EnhanceCountByGrade(gd_char.Enhance, CharInfo_r.Grade) < 0)
        {
            enhancePointSprite.enabled = false;
        }

        else if (GD_Char_r.Enhance - CharSettingManager.instance.MaxEnhanceByGrade(CharInfo_r.Grade) >= 0)
        {
            enhancePointSprite.enabled = false;
        }

        else
        {
            enhancePointSprite.enabled = true;
        }

        // 캐릭터 말하기
        if (IsTalk == false)
        {
            _talkNum = UnityEngine.Random.Range(0, 2);
            IsTalk = true;
        }

        // A roll of 0 picks the skill line and 1 picks the general line, both keyed by the
        // animation character id.
        talkLabel.text = Language.Get(MyStrings.GetAnimCharId(GD_Char_r.CharId),
           _talkNum == 0 ? "CharSkillTalk" : "CharGeneralTalk");


        string charType = _sb.AppendFormat("LBL_{0}", CharInfo_r.CharType).ToString();
        _sb.Length = 0; 
        charTypeLabel.text = Language.Get(charType, "UICommon");
        charTypeSprite.spriteName = _sb.AppendFormat("img_class_{0}", CharInfo_r.CharType).ToString();
        _sb.Length = 0;
        charTypeBgSprite.spriteName = _sb.AppendFormat("img_class_bg_{0}", CharInfo_r.CharType).ToString();
        _sb.Length = 0;
        // The special skill icon uses the lowercased enum name, giving "ico_<type>_c".
        spSkillSprite.spriteName = _sb.AppendFormat("ico_{0}_c", CharInfo_r.SpecialSkillType.ToString().ToLower()).ToString();
        _sb.Length = 0;
        // 전투력 계산

        int power = 0;

        // Uses the same power formula as the enemy card, but writes to this panel's own label.
        // Bosses again divide the truncated value by 8.
        power = (int)((CharStat_r.Atk * 2.0 + CharStat_r.Hp) / CharStat_r.AtkSpeed);

        if (CharInfoManager.instance.Type == PopupCharInfoType.BossEnemyChar)
        {
            power = power / 8;
        }

        powerLabel.text = power.ToString();

        string skillStr = Language.Get("UNIT_INFO_LBL_Skill", "UIUnit");

        string spSkill = _sb.AppendFormat("LBL_{0}", CharInfo_r.SpecialSkillType).ToString();
        _sb.Length = 0;
        string spSkillStr = Language.Get(spSkill, "UICommon");

        // Heading reads "<skill word> : <special skill type name>".
        skilNameLabel.text = _sb.AppendFormat("{0} : {1}", skillStr, spSkillStr).ToString();
        _sb.Length = 0;

    }

    /// <summary>
    /// Passes no character. CharSettingManager acts on its own current selection, which must match
    /// the character shown here.
    /// </summary>
    public void LevelUpChar()
    {
        CharSettingManager.instance.LevelUpChar();
    }

    public void EnhanceChar()
    {
        CharSettingManager.instance.EnhanceChar();
    }

    /// <summary>
    /// When not in the deck, this starts placement: it closes the popup, raises IsUseRelease, and
    /// lights the select marker on every deck character and on each unlocked deck slot. When
    /// already in the deck, the character is removed from Team1.
    /// </summary>
    public void UseReleaseChar()
    {
        if (IsInDeck == false)
        {
            SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

            CharInfoManager.instance.CloseCharInfo();
            CharSettingManager.instance.IsUseRelease = true;

            var childCount = CharSettingManager.instance.deckCharsGrid.GetChildList().Count;
            for (int i = 0; i < childCount; i++)
            {
                CharSettingManager.instance.deckCharsGrid.GetChild(i).GetComponent<CharItem>().selectSprite.gameObject.SetActive(true);
            }

            var childCount1 = CharSettingManager.instance.deckCharsBgGrid.GetChildList().Count;
            for (int i = 0; i < childCount1; i++)
            {
                InDeckCharBg bg = CharSettingManager.instance.deckCharsBgGrid.GetChild(i).GetComponent<InDeckCharBg>();

                if (bg.IsLock == false)
                {
                    bg.selectPointSprite.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            // A team with one member cannot lose it. The player gets a one-button notice and
            // nothing changes.
            if (GameData.instance.userInfo.Team1.Count == 1)
            {
                SoundManager.instance.PlayUISFX(UISoundType.sfx_cancel_btn);
                string msg = Language.Get("UNIT_INFO_DESC_TeamCount", "UIUnit");
                PopupManager.ShowPopupMsgBox(MsgBoxTitleType.Notice, msg, null, true, PopupMsgBoxType.oneButton, false, (bool bRc2) => { });
                return;
            }

            // Removes by the index GameData reports for this objectId in the current team.
            // IsInDeck being true is what routes control here.
            int charIndex = GameData.instance.GetCharIndexInCurrentTeam(GD_Char_r.objectId);
            GameData.instance.userInfo.Team1.RemoveAt(charIndex);

            // 데이터가 바뀌었으니까, UpdateAllyBuffInfoList을 다시 호출해서 AllyBufInfoList를 다시 만든다.
            GameMaster.instance.UpdateAllyBuffInfoList();

            // Clears placement state and the selection, then rebuilds the deck row and the
            // character list so the removed entry disappears from both.
            CharSettingManager.instance.IsUseRelease = false;
            CharSettingManager.instance.CurrentSelectChar = null;

            CharSettingManager.instance.DestroyDeckChar();
            CharSettingManager.instance.ShowDeckChar();

            CharSettingManager.instance.DestroyChars();
            CharSettingManager.instance.ShowChars();

            CharInfoManager.instance.CloseCharInfo();
            SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.DeckSetting);
        }
    }

    /// <summary>
    /// Caches the level effect's tweens once. The guard checks only the alpha array, so if the
    /// pivot has no TweenAlpha the lookups repeat on every call.
    /// </summary>
    public void InitLevelEff()
    {
        if (_levelEffTweenAlphaArray != null && _levelEffTweenAlphaArray.Length > 0)
            return;

        // Unity's GetComponentsInChildren without includeInactive skips inactive objects. That is
        // why ShowLevelEff activates the pivot before calling this.
        _levelEffTweenAlphaArray = levelEffPivot.GetComponentsInChildren<TweenAlpha>();
        _levelEffTweenScaleArray = levelEffPivot.GetComponentsInChildren<TweenScale>();
        _levelEffTweenPositionArray = levelEffPivot.GetComponentsInChildren<TweenPosition>();
        _levelEffTweenWidthArray = levelEffPivot.GetComponentsInChildren<TweenWidth>();
    }

    /// <summary>
    /// Replays the level effect: each cached tween is rewound with ResetToBeginning and re-enabled,
    /// so it runs again from its start.
    /// </summary>
    public void ShowLevelEff()
    {
        levelEffPivot.SetActive(true);
        InitLevelEff();

        for (int i = 0; i < _levelEffTweenAlphaArray.Length; i++)
        {
            _levelEffTweenAlphaArray[i].ResetToBeginning();
            _levelEffTweenAlphaArray[i].enabled = true;
        }

        for (int i = 0; i < _levelEffTweenScaleArray.Length; i++)
        {
            _levelEffTweenScaleArray[i].ResetToBeginning();
            _levelEffTweenScaleArray[i].enabled = true;
        }

        for (int i = 0; i < _levelEffTweenPositionArray.Length; i++)
        {
            _levelEffTweenPositionArray[i].ResetToBeginning();
            _levelEffTweenPositionArray[i].enabled = true;
        }

        for (int i = 0; i < _levelEffTweenWidthArray.Length; i++)
        {
            _levelEffTweenWidthArray[i].ResetToBeginning();
            _levelEffTweenWidthArray[i].enabled = true;
        }
    }

    /// <summary>
    /// Same lazy caching as InitLevelEff, for the enhance effect pivot.
    /// </summary>
    public void InitEnhanceEff()
    {
        if (_enhanceEffTweenAlphaArray != null && _enhanceEffTweenAlphaArray.Length > 0)
            return;

        _enhanceEffTweenAlphaArray = enhanceEffPivot.GetComponentsInChildren<TweenAlpha>();
        _enhanceEffTweenScaleArray = enhanceEffPivot.GetComponentsInChildren<TweenScale>();
        _enhanceEffTweenPositionArray = enhanceEffPivot.GetComponentsInChildren<TweenPosition>();
        _enhanceEffTweenWidthArray = enhanceEffPivot.GetComponentsInChildren<TweenWidth>();
    }

    /// <summary>
    /// Replays the enhance effect the same way as ShowLevelEff.
    /// </summary>
    public void ShowEnhanceEff()
    {
        enhanceEffPivot.SetActive(true);
        InitEnhanceEff();

        for (int i = 0; i < _enhanceEffTweenAlphaArray.Length; i++)
        {
            _enhanceEffTweenAlphaArray[i].ResetToBeginning();
            _enhanceEffTweenAlphaArray[i].enabled = true;
        }

        for (int i = 0; i < _enhanceEffTweenScaleArray.Length; i++)
        {
            _enhanceEffTweenScaleArray[i].ResetToBeginning();
            _enhanceEffTweenScaleArray[i].enabled = true;
        }

        for (int i = 0; i < _enhanceEffTweenPositionArray.Length; i++)
        {
            _enhanceEffTweenPositionArray[i].ResetToBeginning();
            _enhanceEffTweenPositionArray[i].enabled = true;
        }

        for (int i = 0; i < _enhanceEffTweenWidthArray.Length; i++)
        {
            _enhanceEffTweenWidthArray[i].ResetToBeginning();
            _enhanceEffTweenWidthArray[i].enabled = true;
        }
    }

    /// <summary>
    /// Maps a move speed to one of five localized words using CommonTable's min and max arrays,
    /// both ends inclusive. The loop does not stop at a match, so if ranges overlap the highest
    /// matching index wins. No match returns an empty string.
    /// </summary>
    public string CheckMoveSpeed(float speed)
    {
        string speedText = string.Empty;

        for (int i = 0; i < 5; i++)
        {
            if (speed >= CommonTable.instance.MoveSpeedTypeMin[i] && speed <= CommonTable.instance.MoveSpeedTypeMax[i])
            {
                switch (i)
                {
                    case 0:
                        speedText = Language.Get("LBL_SpeedType_VerySlow", "UICommon");
                        break;
                    case 1:
                        speedText = Language.Get("LBL_SpeedType_Slow", "UICommon");
                        break;
                    case 2:
                        speedText = Language.Get("LBL_SpeedType_Normal", "UICommon");
                        break;
                    case 3:
                        speedText = Language.Get("LBL_SpeedType_Fast", "UICommon");
                        break;
                    case 4:
                        speedText = Language.Get("LBL_SpeedType_VeryFast", "UICommon");
                        break;
                }
            }
        }

        return speedText;
    }

    /// <summary>
    /// Same five-band lookup as CheckMoveSpeed, using the attack speed range arrays.
    /// </summary>
    public string CheckAtkSpeed(float speed)
    {
        string speedText = string.Empty;

        for (int i = 0; i < 5; i++)
        {
            if (speed >= CommonTable.instance.AtkSpeedTypeMin[i] && speed <= CommonTable.instance.AtkSpeedTypeMax[i])
            {
                switch (i)
                {
                    case 0:
                        speedText = Language.Get("LBL_SpeedType_VerySlow", "UICommon");
                        break;
                    case 1:
                        speedText = Language.Get("LBL_SpeedType_Slow", "UICommon");
                        break;
                    case 2:
                        speedText = Language.Get("LBL_SpeedType_Normal", "UICommon");
                        break;
                    case 3:
                        speedText = Language.Get("LBL_SpeedType_Fast", "UICommon");
                        break;
                    case 4:
                        speedText = Language.Get("LBL_SpeedType_VeryFast", "UICommon");
                        break;
                }
            }
        }

        return speedText;
    }

    /// <summary>
    /// Opens the acquisition info popup for the character shown. The callback ignores its result.
    /// </summary>
    public void OnCharGetInfoButtonClick()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        PopupManager.instance.ShowPopupCharGetInfo(CharInfo_r, (bool bRc) => { });
    }

    /// <summary>
    /// Hides both effect pivots along with the panel so a half-played effect is not visible on the
    /// next open. The Show methods reactivate them.
    /// </summary>
    public void CloseCharDetail()
    {
        levelEffPivot.SetActive(false);
        enhanceEffPivot.SetActive(false);
        gameObject.SetActive(false);
    }

}
