using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A hero, enemy, boss or camp as the character table describes it. CharId is a plain string, as
/// callers compare it with Equals and ==; "Ev_" starts the id of an evolved hero.
/// </summary>
[Serializable]
public struct CharInfo
{
    public string CharId;
    public ObscuredInt Grade;
    public ObscuredInt Chapter;                 // the chapter that brings a hero in; 0 for enemies, bosses and camps
    public CharType CharType;
    public Tribe Tribe;
    public CharSize CharSize;
    public bool IsBoss;
    public bool IsCamp;
    public bool IsEvolve;
    public bool IsReverse;                      // the Spine art faces the other way
    public ObscuredInt Population;
    public ObscuredInt MP;

    public ObscuredDouble Atk;
    public ObscuredDouble Hp;
    public ObscuredFloat AtkSpeed;
    public ObscuredFloat AtkDelay;
    public ObscuredFloat AtkRange;
    public ObscuredFloat DamageRange;
    public int AtkCount;
    public AtkType AtkType;
    public AtkRangeType AtkRangeType;
    public AtkPosType AtkPosType;
    public HitEffType AtkHitEffType;

    public bool HasBullet;
    public BulletType BulletType;
    public BulletRangeType BulletRangeType;
    public float BulletRange;
    public float BulletMoveSpeed;

    public SpecialSkillType SpecialSkillType;
    public List<BuffInfo> AbilityBuffInfoList;               // applied once evolved
    public List<TranscendBuffInfo> TranscendBuffInfoList;    // one entry per transcend step
}
