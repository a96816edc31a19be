using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One stage row of StageTable. A class: GetStageInfoSimple hands out the stored instance.
/// StageNum counts across difficulties, Hard from 201 and Hell from 401 (the shipped table: Easy
/// 1-20, Hard 201-220, Hell 401-420).
/// </summary>
[System.Serializable]
public class StageInfo
{
    public string StageId;
    public ObscuredInt Chapter;
    public DifficultyType DifficultyType;
    public ObscuredInt ChapterStageNum;                 // 1-20 within the chapter
    public ObscuredInt StageNum;

    public ObscuredDouble EnemyRewardGold;
    public ObscuredDouble BossRewardGold;
    public ObscuredDouble CampRewardGold;
    public ObscuredInt MaxCapsuleCount;
    public RewardType SpRewardType;
    public ObscuredString SpRewardValue;                // an amount, or a CharId for RewardType.CharId
    public ObscuredInt SpRewardCount;
    public ObscuredInt StageTip;

    public List<EnemySpawnInfo> EnemySpawnInfoList;
    public BossSpawnInfo BossSpawnInfo;
    public CampSpawnInfo CampSpawnInfo;
    public ObscuredFloat StageLength;

    // percent added to the enemies', boss's and camp's stats
    public ObscuredInt E_HpAddBuff;
    public ObscuredInt E_AtkAddBuff;
    public ObscuredInt Boss_HpAddBuff;
    public ObscuredInt Boss_AtkAddBuff;
    public ObscuredInt Camp_HpAddBuff;
    public ObscuredInt Camp_AtkAddBuff;
}
