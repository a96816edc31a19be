using System;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

/// <summary>
/// Skill rules of the battle: what each SkillType is, the rolls, the checks on a character's applied
/// skill list, and the registries of HP bars, skill users and spawned skill effects.
/// </summary>
public class SkillUtils : Singleton<SkillUtils>
{
    private List<HPBar> _hpBarList = new List<HPBar>();
    private List<Transform> _skillUsingCharList = new List<Transform>();
    private Dictionary<Transform, List<Transform>> _skillEffDict = new Dictionary<Transform, List<Transform>>();

    private const string str_debuff = "debuff";
    private const float _maxPercentStat = 100f;

    #region HPBar
    public void AddHPBar(HPBar hpBar)
    {
        if (hpBar != null && !_hpBarList.Contains(hpBar))
        {
            _hpBarList.Add(hpBar);
        }
    }

    /// <summary>
    /// The bar goes back to the "Char" pool it was spawned from.
    /// </summary>
    public void RemoveHPBar(HPBar hpBar)
    {
        if (hpBar == null)
        {
            return;
        }

        _hpBarList.Remove(hpBar);

        if (hpBar.gameObject.activeSelf && Pool_Char.instance != null)
        {
            PoolManager.Pools[PoolName.Char.ToString()].Despawn(hpBar.transform, Pool_Char.instance.transform);
        }
    }
    #endregion

    #region Skill Using Char
    /// <summary>
    /// A character stays listed from its skill1 event until its skill cool time has passed; a
    /// listed character can't roll another skill.
    /// </summary>
    public void AddSkillUsingChar(Transform charTr)
    {
        if (!_skillUsingCharList.Contains(charTr))
        {
            _skillUsingCharList.Add(charTr);
        }
    }

    public void RemoveSkillUsingChar(Transform charTr)
    {
        _skillUsingCharList.Remove(charTr);
    }
    #endregion

    #region Skill Eff
    public void AddSkillEff(Transform charTr, Transform effTr)
    {
        List<Transform> effList;
        if (!_skillEffDict.TryGetValue(charTr, out effList))
        {
            effList = new List<Transform>();
            _skillEffDict.Add(charTr, effList);
        }

        if (!effList.Contains(effTr))
        {
            effList.Add(effTr);
        }
    }

    public bool IsExistSkillEff(Transform charTr, Transform effTr)
    {
        List<Transform> effList;
        if (_skillEffDict.TryGetValue(charTr, out effList))
        {
            return effList.Contains(effTr);
        }
        return false;
    }

    public void RemoveSkillEff(Transform charTr, Transform effTr)
    {
        List<Transform> effList;
        if (_skillEffDict.TryGetValue(charTr, out effList))
        {
            effList.Remove(effTr);
        }
    }

    /// <summary>
    /// Returns to the pool the effects still hanging under the character; an auto-destroyed effect
    /// has left it already (and may serve another character now), so it is only forgotten.
    /// </summary>
    public void RemoveAllSkillEffInChar(Transform charTr)
    {
        List<Transform> effList;
        if (!_skillEffDict.TryGetValue(charTr, out effList))
        {
            return;
        }

        for (int i = 0; i < effList.Count; i++)
        {
            Transform effTr = effList[i];
            if (effTr != null && effTr.IsChildOf(charTr))
            {
                DespawnEff(effTr);
            }
        }

        _skillEffDict.Remove(charTr);
    }

    /// <summary>
    /// Leaving or restarting a stage: every registered effect goes back to its pool and the
    /// registries start empty. The HP bars went back with the "Char" pool.
    /// </summary>
    public void ClearSkillEff()
    {
        foreach (KeyValuePair<Transform, List<Transform>> pair in _skillEffDict)
        {
            for (int i = 0; i < pair.Value.Count; i++)
            {
                if (pair.Value[i] != null)
                {
                    DespawnEff(pair.Value[i]);
                }
            }
        }

        _skillEffDict.Clear();
        _skillUsingCharList.Clear();
        _hpBarList.Clear();
    }

    private void DespawnEff(Transform effTr)
    {
        SkillEffBase skillEffBase = effTr.GetComponent<SkillEffBase>();
        if (skillEffBase != null)
        {
            skillEffBase.DestroyMe();
        }
    }

    /// <summary>
    /// Debuff effects are the pooled "debuff_..." prefabs; the name may carry a clone suffix.
    /// </summary>
    public bool IsDebuffSkillEff(string effName)
    {
        return effName != null && effName.Contains(str_debuff);
    }
    #endregion

    #region Roll
    /// <summary>
    /// A character still in its skill cool time can't; otherwise triggerRate is the percent chance.
    /// </summary>
    public bool IsCanUseSkill(Transform charTr, bool isUnit, float triggerRate)
    {
        if (_skillUsingCharList.Contains(charTr))
        {
            return false;
        }

        return UnityEngine.Random.Range(0f, 100f) < triggerRate;
    }

    public bool IsCanUseCritical(float criPercent)
    {
        return UnityEngine.Random.Range(0f, 100f) < criPercent;
    }
    #endregion

    #region Applied List
    public bool IsUsingSkill(List<SkillApplyInfo> list, SkillType skillType)
    {
        return list.Exists(x => x.item.SkillType == skillType);
    }

    /// <summary>
    /// Fear turns the character round: it walks away from the enemy.
    /// </summary>
    public bool IsUsingMoveSwitchSkill(List<SkillApplyInfo> list)
    {
        return IsUsingSkill(list, SkillType.Fear);
    }

    /// <summary>
    /// Stunned or held, a character doesn't walk.
    /// </summary>
    public bool IsUsingStopMoveSkill(List<SkillApplyInfo> list)
    {
        return IsUsingSkill(list, SkillType.Stun) || IsUsingSkill(list, SkillType.Hold);
    }

    /// <summary>
    /// Held, a character still hits what is in its reach.
    /// </summary>
    public bool IsUsingHoldSkill(List<SkillApplyInfo> list)
    {
        return IsUsingSkill(list, SkillType.Hold);
    }

    public bool IsUsingStopSkillSkill(List<SkillApplyInfo> list)
    {
        return IsUsingSkill(list, SkillType.Silence) || IsUsingSkill(list, SkillType.Stun) || IsUsingSkill(list, SkillType.Hold);
    }

    /// <summary>
    /// A cursed character's hits all miss.
    /// </summary>
    public bool IsUsingCurseSkill(List<SkillApplyInfo> list)
    {
        return IsUsingSkill(list, SkillType.Curse);
    }

    public bool IsUsingConfusionSkill(List<SkillApplyInfo> list)
    {
        return IsUsingSkill(list, SkillType.Confusion);
    }

    public bool IsUsingInvincibleSkill(List<SkillApplyInfo> list)
    {
        return IsUsingSkill(list, SkillType.Invincible);
    }

    public bool IsUsingMagShieldSkill(List<SkillApplyInfo> list)
    {
        return IsUsingSkill(list, SkillType.MagShield);
    }

    public bool IsUsingPhyShieldSkill(List<SkillApplyInfo> list)
    {
        return IsUsingSkill(list, SkillType.PhyShield);
    }

    public bool IsUsingReflectSkill(List<SkillApplyInfo> list)
    {
        return IsUsingSkill(list, SkillType.Reflect);
    }

    /// <summary>
    /// Whether a new CC debuff or CC buff takes hold. A debuff doesn't while the character holds
    /// the matching immunity, nor while a stronger debuff is on it (strength is the SkillType
    /// order: Stun before Hold before KnockBack before Fear ...; the same one refreshes). A buff
    /// doesn't while the same buff is on.
    /// </summary>
    public bool IsUsingPriorityCCSkill(List<SkillApplyInfo> list, SkillType skillType)
    {
        SkillApplyType applyType = GetSkillApplyType(skillType);

        if (applyType == SkillApplyType.CCBuff)
        {
            return !IsUsingSkill(list, skillType);
        }

        SkillType immunityType;
        if (Enum.TryParse(skillType.ToString() + "Immunity", out immunityType) && IsUsingSkill(list, immunityType))
        {
            return false;
        }

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].type == applyType && (int)list[i].item.SkillType < (int)skillType)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The duration of the latest entry of that type.
    /// </summary>
    public float GetSkillDuration(List<SkillApplyInfo> list, SkillType skillType)
    {
        int index = list.FindLastIndex(x => x.item.SkillType == skillType);
        if (index == -1)
        {
            return 0f;
        }
        return (float)list[index].item.SkillDuration;
    }

    public double GetSkillValue(List<SkillApplyInfo> list, SkillType skillType)
    {
        int index = list.FindLastIndex(x => x.item.SkillType == skillType);
        if (index == -1)
        {
            return 0d;
        }
        return (double)list[index].item.SkillValue;
    }
    #endregion

    #region Classify
    /// <summary>
    /// How a lasting skill sits on its target: CC debuffs, CC buffs (invincible, detect, reflect,
    /// immunities), the two shields, life steal; the rest act at once.
    /// </summary>
    public SkillApplyType GetSkillApplyType(SkillType skillType)
    {
        switch (skillType)
        {
            case SkillType.Stun:
            case SkillType.Hold:
            case SkillType.KnockBack:
            case SkillType.Fear:
            case SkillType.Confusion:
            case SkillType.Aggro:
            case SkillType.Curse:
            case SkillType.Silence:
                return SkillApplyType.CCDebuff;
            case SkillType.StunImmunity:
            case SkillType.HoldImmunity:
            case SkillType.KnockBackImmunity:
            case SkillType.FearImmunity:
            case SkillType.ConfusionImmunity:
            case SkillType.CurseImmunity:
            case SkillType.PoisonImmunity:
            case SkillType.SilenceImmunity:
            case SkillType.Invincible:
            case SkillType.Reflect:
            case SkillType.Detect:
                return SkillApplyType.CCBuff;
            case SkillType.PhyShield:
                return SkillApplyType.PhyShield;
            case SkillType.MagShield:
                return SkillApplyType.MagShield;
            case SkillType.Blood:
                return SkillApplyType.Blood;
            case SkillType.None:
                return SkillApplyType.None;
            default:
                return SkillApplyType.Etc;
        }
    }

    /// <summary>
    /// A timed change of the stat of the same name (CharStatType).
    /// </summary>
    public bool IsStatSkill(SkillType skillType)
    {
        switch (skillType)
        {
            case SkillType.Atk:
            case SkillType.Hp:
            case SkillType.PhyDef:
            case SkillType.MagDef:
            case SkillType.MoveSpeed:
            case SkillType.AtkSpeed:
            case SkillType.CriPercent:
            case SkillType.CriDamage:
            case SkillType.CharInterval:
            case SkillType.RegenTime:
            case SkillType.AtkRange:
            case SkillType.Evade:
            case SkillType.SkillTrigger:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// A hit whose attack is SkillValue percent of the caster's (FixDamage ignoring defence).
    /// </summary>
    public bool IsDamageSkill(SkillType skillType)
    {
        switch (skillType)
        {
            case SkillType.Damage:
            case SkillType.FixDamage:
            case SkillType.SplashDamage:
            case SkillType.AddDamage:
            case SkillType.PhyDefInvalid:
            case SkillType.MagDefInvalid:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Acts once on arrival: summon, stealth, teleport, heal, one-hit kill, perfect hit, life
    /// steal, attack copy, gold steal, shield break, cleanse and poison ticks.
    /// </summary>
    public bool IsOnePassSkill(SkillType skillType)
    {
        switch (skillType)
        {
            case SkillType.AllImmunity:
            case SkillType.Stealth:
            case SkillType.AtkCopy:
            case SkillType.AtkChange:
            case SkillType.Clone:
            case SkillType.Revive:
            case SkillType.Teleport:
            case SkillType.Heal:
            case SkillType.OnceEvade:
            case SkillType.Blood:
            case SkillType.OneKill:
            case SkillType.PerfectHit:
            case SkillType.GoldGet:
            case SkillType.CashGet:
            case SkillType.SoulGet:
            case SkillType.PhyShieldRemove:
            case SkillType.MagShieldRemove:
            case SkillType.Poison:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Bosses shrug off the hard controls and the one-hit kill.
    /// </summary>
    public bool IsBossIgnoreSkill(SkillType skillType)
    {
        switch (skillType)
        {
            case SkillType.Stun:
            case SkillType.Hold:
            case SkillType.KnockBack:
            case SkillType.Fear:
            case SkillType.Confusion:
            case SkillType.Aggro:
            case SkillType.Silence:
            case SkillType.OneKill:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// What still reaches an invincible character: everything that is not hostile.
    /// </summary>
    public bool IsInvincibleIgnoreSkill(SkillType skillType)
    {
        return !IsDebuffSkill(skillType);
    }

    /// <summary>
    /// The hostile skills: the CC debuffs, poison, shield breaks, one-hit kill, perfect hit and life
    /// steal.
    /// </summary>
    public bool IsDebuffSkill(SkillType skillType)
    {
        if (GetSkillApplyType(skillType) == SkillApplyType.CCDebuff)
        {
            return true;
        }

        switch (skillType)
        {
            case SkillType.Poison:
            case SkillType.PhyShieldRemove:
            case SkillType.MagShieldRemove:
            case SkillType.OneKill:
            case SkillType.PerfectHit:
            case SkillType.Blood:
                return true;
            default:
                return false;
        }
    }

    public bool IsShieldSkill(SkillType skillType)
    {
        return skillType == SkillType.PhyShield || skillType == SkillType.MagShield;
    }

    /// <summary>
    /// Stealth and teleport run from the skillcast completion (ProcessSkillCast).
    /// </summary>
    public bool IsStealthTeleportSkill(SkillType skillType)
    {
        return skillType == SkillType.Stealth || skillType == SkillType.Teleport;
    }

    /// <summary>
    /// Effects drawn on the body rather than above the head.
    /// </summary>
    public bool IsCenterPos(SkillType skillType)
    {
        switch (skillType)
        {
            case SkillType.Heal:
            case SkillType.Poison:
            case SkillType.Invincible:
            case SkillType.Reflect:
            case SkillType.AllImmunity:
            case SkillType.PhyShieldRemove:
            case SkillType.MagShieldRemove:
                return true;
            default:
                return false;
        }
    }
    #endregion

    #region Immunity
    /// <summary>
    /// An evolved character is immune to a skill its own abilities name: "Stun" by StunImmunity,
    /// any hostile skill by AllImmunity.
    /// </summary>
    public bool IsEvolveAbilityIgnoreSkill(CharInfo charInfo, SkillType skillType)
    {
        if (!charInfo.IsEvolve || charInfo.AbilityBuffInfoList == null)
        {
            return false;
        }

        return IsImmuneInBuffList(charInfo.AbilityBuffInfoList, skillType);
    }

    /// <summary>
    /// The same with the buffs of the transcend steps the character has reached.
    /// </summary>
    public bool IsTranscendAbilityIgnoreSkill(CharInfo charInfo, GD_Char gd_char, SkillType skillType)
    {
        if (charInfo.TranscendBuffInfoList == null)
        {
            return false;
        }

        for (int i = 0; i < charInfo.TranscendBuffInfoList.Count; i++)
        {
            if (i >= gd_char.Transcend)
            {
                break;
            }

            if (charInfo.TranscendBuffInfoList[i].BuffInfoList != null
                && IsImmuneInBuffList(charInfo.TranscendBuffInfoList[i].BuffInfoList, skillType))
            {
                return true;
            }
        }

        return false;
    }

    private bool IsImmuneInBuffList(List<BuffInfo> buffList, SkillType skillType)
    {
        if (!IsDebuffSkill(skillType))
        {
            return false;
        }

        BuffType immunityType;
        bool hasImmunityType = Enum.TryParse(skillType.ToString() + "Immunity", out immunityType);

        for (int i = 0; i < buffList.Count; i++)
        {
            if (buffList[i].BuffTarget != TargetType.Me)
            {
                continue;
            }

            if (buffList[i].BuffType == BuffType.AllImmunity)
            {
                return true;
            }

            if (hasImmunityType && buffList[i].BuffType == immunityType)
            {
                return true;
            }
        }

        return false;
    }
    #endregion

    #region Stat Max
    /// <summary>
    /// The part of addValue that keeps the stat inside its bounds: move speed 0 to
    /// MaxCharMoveSpeed, attack delay MaxCharAtkSpeed to MinCharAtkSpeed, summon interval from
    /// MaxCharInterVal, crit chance and evade 0 to 100. A stat already outside gets no push back.
    /// </summary>
    public double GetDiffAddValueForCharStatMax(double currValue, double addValue, CharStatType charStatType)
    {
        double min = double.MinValue;
        double max = double.MaxValue;

        if (charStatType == CharStatType.MoveSpeed)
        {
            min = 0d;
            max = (double)CommonTable.instance.MaxCharMoveSpeed;
        }
        else if (charStatType == CharStatType.AtkSpeed)
        {
            min = (double)CommonTable.instance.MaxCharAtkSpeed;
            max = (double)CommonTable.instance.MinCharAtkSpeed;
        }
        else if (charStatType == CharStatType.CharInterval)
        {
            min = (double)CommonTable.instance.MaxCharInterVal;
        }
        else if (charStatType == CharStatType.CriPercent || charStatType == CharStatType.Evade)
        {
            min = 0d;
            max = _maxPercentStat;
        }

        double newValue = currValue + addValue;
        if (newValue > max)
        {
            newValue = max;
        }
        if (newValue < min)
        {
            newValue = min;
        }

        double diff = newValue - currValue;
        // A clamp pointing against the change means the stat was out of bounds already.
        if (diff * addValue < 0d)
        {
            return 0d;
        }
        return diff;
    }
    #endregion
}
