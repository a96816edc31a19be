using System;

/// <summary>
/// A character's battle stats. A struct: callers change a copy (per hit, per buff) and keep the
/// original. Crit, evade and the Atk* bonuses are percent points.
/// </summary>
[Serializable]
public struct CharStat
{
    public double Atk;
    public double Hp;
    public double PhyDef;
    public double MagDef;
    public double Explore;
    public double CriAtk;                   // Atk as raised by a critical hit

    public float MoveSpeed;
    public float AtkSpeed;
    public float AtkDelay;
    public float CriPercent;
    public float CriDamage;
    public float Evade;
    public float CharInterval;
    public float RegenTime;
    public float AtkRange;
    public float DamageRange;
    public float BuffRange;
    public float BulletMoveSpeed;
    public float spineScale;
    public float AdditionalSkillRate;
    public float ResurrectRateAdventure;

    public float HitAndHeal;                // share of Atk healed on each hit
    public float AtkToHeaven;
    public float AtkToMiddle;
    public float AtkToDevildom;
    public float AtkPenetrate;
    public float AtkPenetrateInAdventure;
    public bool bNonReactionAttack;         // hits cause no knockback

    public float moveBackSpeedForDie;
    public float moveBackSpeedForGroggy;
    public float moveBackWhenOnHit;
}
