using UnityEngine;

/// <summary>
/// Works out a character's stats for the hero screens and for battle: its table row grown by level,
/// enhance, evolve and transcend, plus its own and (in a stage) its team's buffs.
/// </summary>
public class StatUtils
{
    // Growth of Atk and Hp over the row's values: +10% a level above 1, +5% an enhance step, +20%
    // for an evolved row, +10% a transcend step, multiplied together.
    private const double _levelGrowth = 0.1d;
    private const double _enhanceGrowth = 0.05d;
    private const double _evolveGrowth = 0.2d;
    private const double _transcendGrowth = 0.1d;

    // What the row doesn't carry (CharInfo has no such columns): every walker has the same speed,
    // crit chance and crit damage; no defence, evade or explore.
    private const float _defaultMoveSpeed = 30f;
    private const float _defaultCriPercent = 5f;
    private const float _defaultCriDamage = 50f;

    // How characters are pushed: sliding back while dying, while groggy, and per hit taken.
    private const float _moveBackSpeedForDie = 3f;
    private const float _moveBackSpeedForGroggy = 6f;
    private const float _moveBackWhenOnHit = 0.2f;

    /// <summary>
    /// userId is the owner: the player's id for the player's heroes (and camp), anything else for
    /// enemies. StageBattle results are kept in BuffCacheManager until the next stage starts.
    /// </summary>
    public CharStat GetBattleCharStat(StatUseType statUseType, string userId, CharInfo charInfo, GD_Char gd_char)
    {
        bool isUserChar = GameData.instance != null && userId == GameData.instance.userInfo.UserId;

        string cacheKey = null;
        if (statUseType == StatUseType.StageBattle && BuffCacheManager.instance != null)
        {
            cacheKey = string.Format("{0}|{1}|{2}|{3}|{4}|{5}", userId, charInfo.CharId, gd_char.Level, gd_char.Enhance, gd_char.Transcend, gd_char.IsEvolve);

            CharStat cachedStat;
            if (BuffCacheManager.instance.TryGetTotalStat(cacheKey, out cachedStat))
            {
                return cachedStat;
            }
        }

        double growth = (1d + _levelGrowth * Mathf.Max(0, gd_char.Level - 1))
                        * (1d + _enhanceGrowth * gd_char.Enhance)
                        * (charInfo.IsEvolve ? 1d + _evolveGrowth : 1d)
                        * (1d + _transcendGrowth * gd_char.Transcend);

        CharStat stat = new CharStat();
        stat.Atk = (double)charInfo.Atk * growth;
        stat.Hp = (double)charInfo.Hp * growth;
        stat.MoveSpeed = charInfo.IsCamp ? 0f : _defaultMoveSpeed;
        stat.AtkSpeed = (float)charInfo.AtkSpeed;
        stat.AtkDelay = (float)charInfo.AtkDelay;
        stat.CriPercent = _defaultCriPercent;
        stat.CriDamage = _defaultCriDamage;
        stat.AtkRange = (float)charInfo.AtkRange;
        stat.DamageRange = (float)charInfo.DamageRange;
        stat.BuffRange = (float)charInfo.AtkRange;
        stat.BulletMoveSpeed = charInfo.BulletMoveSpeed;
        stat.spineScale = 1f;
        stat.moveBackSpeedForDie = _moveBackSpeedForDie;
        stat.moveBackSpeedForGroggy = _moveBackSpeedForGroggy;
        stat.moveBackWhenOnHit = _moveBackWhenOnHit;

        if (!charInfo.IsCamp && GameMaster.instance != null)
        {
            BuffUtils buffUtils = GameMaster.instance.buffUtils;

            // Its own abilities, once evolved, and its transcend steps.
            ApplyBuff(ref stat, buffUtils, charInfo, gd_char, false, default(AllyBuffInfo));

            // The team's buffs count in a stage, for the player's own heroes.
            if (statUseType == StatUseType.StageBattle && isUserChar)
            {
                AllyBuffInfo allyBuffInfo = GameMaster.instance.GetAllyBuffInfo(userId, BuffTeamType.StageTeam);
                ApplyBuff(ref stat, buffUtils, charInfo, gd_char, true, allyBuffInfo);
            }
        }

        stat.CriAtk = stat.Atk + stat.Atk * stat.CriDamage * 0.01d;

        if (cacheKey != null)
        {
            BuffCacheManager.instance.SetTotalStat(cacheKey, stat);
        }

        return stat;
    }

    /// <summary>
    /// Atk, Hp, defences and move speed rise by their percent; crit chance, crit damage and evade by
    /// their points; attack speed shortens the attack delay by its percent; StageRevive is the
    /// chance to get up again once.
    /// </summary>
    private void ApplyBuff(ref CharStat stat, BuffUtils buffUtils, CharInfo charInfo, GD_Char gd_char, bool isAlly, AllyBuffInfo allyBuffInfo)
    {
        stat.Atk += stat.Atk * GetBuff(buffUtils, charInfo, gd_char, isAlly, allyBuffInfo, BuffType.Atk) * 0.01d;
        stat.Hp += stat.Hp * GetBuff(buffUtils, charInfo, gd_char, isAlly, allyBuffInfo, BuffType.Hp) * 0.01d;
        stat.PhyDef += stat.PhyDef * GetBuff(buffUtils, charInfo, gd_char, isAlly, allyBuffInfo, BuffType.PhyDef) * 0.01d;
        stat.MagDef += stat.MagDef * GetBuff(buffUtils, charInfo, gd_char, isAlly, allyBuffInfo, BuffType.MagDef) * 0.01d;
        stat.MoveSpeed += stat.MoveSpeed * (float)GetBuff(buffUtils, charInfo, gd_char, isAlly, allyBuffInfo, BuffType.MoveSpeed) * 0.01f;
        stat.AtkDelay -= stat.AtkDelay * (float)GetBuff(buffUtils, charInfo, gd_char, isAlly, allyBuffInfo, BuffType.AtkSpeed) * 0.01f;
        stat.CriPercent += (float)GetBuff(buffUtils, charInfo, gd_char, isAlly, allyBuffInfo, BuffType.CriPercent);
        stat.CriDamage += (float)GetBuff(buffUtils, charInfo, gd_char, isAlly, allyBuffInfo, BuffType.CriDamage);
        stat.Evade += (float)GetBuff(buffUtils, charInfo, gd_char, isAlly, allyBuffInfo, BuffType.Evade);
        stat.ResurrectRateAdventure += (float)GetBuff(buffUtils, charInfo, gd_char, isAlly, allyBuffInfo, BuffType.StageRevive);
    }

    private double GetBuff(BuffUtils buffUtils, CharInfo charInfo, GD_Char gd_char, bool isAlly, AllyBuffInfo allyBuffInfo, BuffType buffType)
    {
        if (isAlly)
        {
            return buffUtils.GetAllyBuffValue(allyBuffInfo, buffType);
        }
        return buffUtils.GetOwnBuffValue(charInfo, gd_char, buffType) + GetLegendBuff(gd_char, buffType);
    }

    /// <summary>
    /// The legend researches bought for this hero (their LegendCharId is its objectId) that raise
    /// buffType, at their level.
    /// </summary>
    private double GetLegendBuff(GD_Char gd_char, BuffType buffType)
    {
        double value = 0d;
        foreach (LabUserBuffInfo legendBuff in GameData.instance.userInfo.LabLegendBuffs)
        {
            if (legendBuff.LabBuff.LegendCharId == gd_char.objectId && legendBuff.LabBuff.BuffType == buffType)
            {
                value += LabBuffTable.instance.GetLabBuffValue(legendBuff.LabBuff, legendBuff.BuffLv);
            }
        }
        return value;
    }
}
