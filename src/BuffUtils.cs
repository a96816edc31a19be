using System.Collections.Generic;
using UnityEngine;
using MEC;
using PathologicalGames;

/// <summary>
/// The team's and the lab's buffs, and the rewards a stage drops as it is fought (gold, capsules,
/// the orb of the enemy camp).
/// </summary>
public class BuffUtils
{
    // Chance in percent that an ordinary enemy drops a capsule; the boss always drops one. A stage
    // drops at most its MaxCapsuleCount.
    private const float _capsuleDropRate = 10f;
    // Coins a kill scatters: the stage's reward for that kind of enemy is split among them.
    private const int _enemyCoinCount = 1;
    private const int _bossCoinCount = 3;
    private const int _campCoinCount = 5;
    // Orbs the fallen enemy camp gives.
    private const int _stageClearOrbCount = 1;

    public const string str_puzzle_gold_up = "puzzle_gold_up";
    public const string str_CapsuleItem = "CapsuleItem";

    private int _stageCapsuleCount = 0;

    #region Team
    /// <summary>
    /// The sum of one buff type over every list of the team's buffs.
    /// </summary>
    public double GetAllyBuffValue(AllyBuffInfo allyBuffInfo, BuffType buffType)
    {
        return SumBuff(allyBuffInfo.lvSkillBuffInfoList, buffType)
               + SumBuff(allyBuffInfo.evolveBuffInfoList, buffType)
               + SumBuff(allyBuffInfo.transcendBuffInfoList, buffType)
               + SumBuff(allyBuffInfo.equipSetBuffInfoList, buffType)
               + SumBuff(allyBuffInfo.teamBuffInfoList, buffType);
    }

    /// <summary>
    /// The sum of one buff type a hero gives itself (target Me): its abilities once evolved and its
    /// reached transcend steps.
    /// </summary>
    public double GetOwnBuffValue(CharInfo charInfo, GD_Char gd_char, BuffType buffType)
    {
        double value = 0d;

        if (charInfo.IsEvolve && charInfo.AbilityBuffInfoList != null)
        {
            value += SumBuff(charInfo.AbilityBuffInfoList, buffType, TargetType.Me);
        }

        if (charInfo.TranscendBuffInfoList != null)
        {
            for (int z = 0; z < charInfo.TranscendBuffInfoList.Count && z < gd_char.Transcend; z++)
            {
                value += SumBuff(charInfo.TranscendBuffInfoList[z].BuffInfoList, buffType, TargetType.Me);
            }
        }

        return value;
    }

    private double SumBuff(List<BuffInfo> buffList, BuffType buffType)
    {
        double value = 0d;
        if (buffList == null)
        {
            return value;
        }

        for (int i = 0; i < buffList.Count; i++)
        {
            if (buffList[i].BuffType == buffType)
            {
                value += (double)buffList[i].BuffValue;
            }
        }
        return value;
    }

    private double SumBuff(List<BuffInfo> buffList, BuffType buffType, TargetType targetType)
    {
        double value = 0d;
        if (buffList == null)
        {
            return value;
        }

        for (int i = 0; i < buffList.Count; i++)
        {
            if (buffList[i].BuffType == buffType && buffList[i].BuffTarget == targetType)
            {
                value += (double)buffList[i].BuffValue;
            }
        }
        return value;
    }

    /// <summary>
    /// value with the team's buffs of buffType in percent: a time or a cost (UserSkillTime, the
    /// ...Decrease types) gets shorter, never below 0; anything else grows.
    /// </summary>
    public StatDetails GetTotalStatDetails(BuffTeamType buffTeamType, float value, BuffType buffType)
    {
        StatDetails details = new StatDetails();
        details.org = value;

        AllyBuffInfo allyBuffInfo = GameMaster.instance.GetAllyBuffInfo(GameData.instance.userInfo.UserId, buffTeamType);
        details.buffPercent = GetAllyBuffValue(allyBuffInfo, buffType);

        if (IsDecreaseBuffType(buffType))
        {
            details.total = value - value * details.buffPercent * 0.01d;
            if (details.total < 0d)
            {
                details.total = 0d;
            }
        }
        else
        {
            details.total = value + value * details.buffPercent * 0.01d;
        }

        return details;
    }

    private bool IsDecreaseBuffType(BuffType buffType)
    {
        return buffType == BuffType.UserSkillTime || buffType.ToString().EndsWith("Decrease");
    }
    #endregion

    #region Stage Reward
    /// <summary>
    /// A new stage starts with no capsule dropped.
    /// </summary>
    public void ResetStageReward()
    {
        _stageCapsuleCount = 0;
    }

    /// <summary>
    /// The stage's gold for a kill or a match raised by the lab's puzzle gold research (percent).
    /// </summary>
    public double GetStageGoldWithBuff(double gold)
    {
        double buffPercent = LabBuffTable.instance.PuzzleBuffValue(str_puzzle_gold_up, BuffType.GetGpUp);
        return gold + gold * buffPercent * 0.01d;
    }

    /// <summary>
    /// The fallen enemy camp gives an orb, flying from the camp.
    /// </summary>
    public void AddStageClearGetOrb(Transform tr)
    {
        GameMoneyGetEff.instance.ShowOrb(tr.position, _stageClearOrbCount, 1d);
    }

    /// <summary>
    /// A dead enemy scatters the stage's gold for its kind (enemy, boss or camp) as coins, then may
    /// drop a capsule that flies to its counter at the top of the puzzle.
    /// </summary>
    public IEnumerator<float> AddStageEnemyGetGoldAndCapsule(Transform tr, CharInfo charInfo)
    {
        StageInfo stageInfo = StageTable.instance.GetStageInfoSimple(GameData.instance.userInfo.CurrStage);
        Vector3 dropPos = tr.position;

        double gold;
        int coinCount;
        if (charInfo.IsCamp)
        {
            gold = (double)stageInfo.CampRewardGold;
            coinCount = _campCoinCount;
        }
        else if (charInfo.IsBoss)
        {
            gold = (double)stageInfo.BossRewardGold;
            coinCount = _bossCoinCount;
        }
        else
        {
            gold = (double)stageInfo.EnemyRewardGold;
            coinCount = _enemyCoinCount;
        }

        // Whole coins (each credits a whole amount); what doesn't divide comes as one more coin.
        gold = GetStageGoldWithBuff(gold);
        double coinValue = System.Math.Floor(gold / coinCount);
        if (coinValue > 0d)
        {
            GameMoneyGetEff.instance.ShowGold(dropPos, coinCount, coinValue);
        }
        if (gold - coinValue * coinCount >= 1d)
        {
            GameMoneyGetEff.instance.ShowGold(dropPos, 1, gold - coinValue * coinCount);
        }

        yield return Timing.WaitForOneFrame;

        if (!charInfo.IsCamp && _stageCapsuleCount < (int)stageInfo.MaxCapsuleCount)
        {
            if (charInfo.IsBoss || UnityEngine.Random.Range(0f, 100f) < _capsuleDropRate)
            {
                _stageCapsuleCount++;
                SpawnCapsule(dropPos, charInfo.IsBoss ? CapsuleType_P.Rare : CapsuleType_P.Normal);
            }
        }

        yield return 0f;
    }

    /// <summary>
    /// The capsule (pool "UI") starts over the enemy on screen and flies to the label of its kind
    /// (LabelGetItem1 to 4); it counts for the stage when it arrives.
    /// </summary>
    private void SpawnCapsule(Vector3 worldPos, CapsuleType_P capsuleType)
    {
        PuzzleTopMenuInfo topMenuInfo = PuzzleTopMenuInfo.instance;
        UILabel targetLabel;
        if (capsuleType == CapsuleType_P.Rare)
        {
            targetLabel = topMenuInfo.LabelGetItem2;
        }
        else if (capsuleType == CapsuleType_P.SRare)
        {
            targetLabel = topMenuInfo.LabelGetItem3;
        }
        else if (capsuleType == CapsuleType_P.URare)
        {
            targetLabel = topMenuInfo.LabelGetItem4;
        }
        else
        {
            targetLabel = topMenuInfo.LabelGetItem1;
        }

        Vector3 uiPos = worldPos;
        GameMoneyGetEff gameMoneyGetEff = GameMoneyGetEff.instance;
        if (gameMoneyGetEff != null && gameMoneyGetEff.mainCamera != null && gameMoneyGetEff.uiCamera != null)
        {
            uiPos = gameMoneyGetEff.uiCamera.ScreenToWorldPoint(gameMoneyGetEff.mainCamera.WorldToScreenPoint(worldPos));
            uiPos.z = 0f;
        }

        Transform capsuleTr = PoolManager.Pools["UI"].Spawn(str_CapsuleItem, uiPos, Quaternion.identity, topMenuInfo.transform);
        capsuleTr.position = uiPos;
        capsuleTr.localScale = Vector3.one;
        capsuleTr.GetComponent<CapsuleItem>().Init(capsuleType, targetLabel.gameObject);
    }

    /// <summary>
    /// A gold-steal skill takes SkillValue percent of the stage's reward for an enemy, raised by the
    /// lab's puzzle gold research.
    /// </summary>
    public double GetTotalSkillGoldValue(double skillValue)
    {
        StageInfo stageInfo = StageTable.instance.GetStageInfoSimple(GameData.instance.userInfo.CurrStage);
        double gold = (double)stageInfo.EnemyRewardGold * skillValue * 0.01d;
        return GetStageGoldWithBuff(gold);
    }

    public void AddCharSkillGetGold(Transform tr, double total)
    {
        if (total <= 0d)
        {
            return;
        }
        GameMoneyGetEff.instance.ShowGold(tr.position, 1, total);
    }
    #endregion
}
