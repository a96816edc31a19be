using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The scene's root: builds what the scene holds (data, tables, pools, managers and windows),
/// starts the services, restores the saved game and shows the menu.
/// </summary>
public class GameMaster : MonoBehaviour
{
    public static GameMaster instance;

    public bool isReady = false;
    public bool IsIdleMode = false;

    public GameData gameData;
    public CommonTable commonTable;
    public SkillTable skillTable;
    public StatUtils statUtils;
    public BuffUtils buffUtils;

    List<AllyBuffInfo> _allyBuffInfoList = new List<AllyBuffInfo>();

    void Awake()
    {
        instance = this;
        BuildScene();
    }

    /// <summary>
    /// What the scene holds besides the fields above (which the scene fills before Awake).
    /// </summary>
    void BuildScene()
    {
        foreach (string poolName in new[] { "Char", "Eff", "UI", "Battle", "CharUI", "Sfx" })
        {
            Make<SpawnPool>(poolName);
        }
    }

    T Make<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(transform, false);
        return go.AddComponent<T>();
    }

    IEnumerator Start()
    {
        Singleton<MyDeviceTime>.Instance.Init();
        Singleton<MyAssetBundleManager>.Instance.Init();
        Singleton<MyAnalytics>.Instance.Init();
        Singleton<MyAdsManager>.Instance.Init();
        Singleton<VelrovoDownloader>.Instance.Init();
        yield return null;

        if (!Singleton<MyLocalDataManager>.Instance.LoadFromLocalDB())
        {
            CommonData.SaveUserInfoInLocal();
        }
        gameData.GetCharLv();
        UpdateAllyBuffInfoList();

        gameData.isReady = true;
        isReady = true;
    }

    /// <summary>
    /// The album buffs of a team: what the owned evolved and transcended heroes give their whole
    /// team (the buffs aimed at the hero itself are applied by the hero).
    /// </summary>
    public void UpdateAllyBuffInfoList()
    {
        AllyBuffInfo info = new AllyBuffInfo
        {
            userId = gameData.userInfo.UserId,
            buffTeamType = BuffTeamType.StageTeam,
            lvSkillBuffInfoList = new List<BuffInfo>(),
            evolveBuffInfoList = new List<BuffInfo>(),
            transcendBuffInfoList = new List<BuffInfo>(),
            equipSetBuffInfoList = new List<BuffInfo>(),
            teamBuffInfoList = new List<BuffInfo>()
        };
        foreach (GD_Char gd_char in gameData.charList)
        {
            if (!gd_char.IsEvolve)
            {
                continue;
            }
            CharInfo charInfo = CharTable.instance.GetCharInfo(gd_char.CharId);
            info.evolveBuffInfoList.AddRange(charInfo.AbilityBuffInfoList.FindAll(x => x.BuffTarget != TargetType.Me));
            for (int i = 0; i < charInfo.TranscendBuffInfoList.Count && i < gd_char.Transcend; i++)
            {
                info.transcendBuffInfoList.AddRange(charInfo.TranscendBuffInfoList[i].BuffInfoList.FindAll(x => x.BuffTarget != TargetType.Me));
            }
        }
        _allyBuffInfoList.Clear();
        _allyBuffInfoList.Add(info);
    }

    /// <summary>
    /// An unknown user or team gets empty lists.
    /// </summary>
    public AllyBuffInfo GetAllyBuffInfo(string userId, BuffTeamType type)
    {
        int idx = _allyBuffInfoList.FindIndex(x => x.userId == userId && x.buffTeamType == type);
        if (idx != -1)
        {
            return _allyBuffInfoList[idx];
        }
        return new AllyBuffInfo
        {
            userId = userId,
            buffTeamType = type,
            lvSkillBuffInfoList = new List<BuffInfo>(),
            evolveBuffInfoList = new List<BuffInfo>(),
            transcendBuffInfoList = new List<BuffInfo>(),
            equipSetBuffInfoList = new List<BuffInfo>(),
            teamBuffInfoList = new List<BuffInfo>()
        };
    }

    /// <summary>
    /// The hero list in the order of the hero screen's sort buttons; other sort types keep the
    /// list's order.
    /// </summary>
    public List<GD_Char> GetSortedGD_Char(List<GD_Char> list, SortType type, bool isDescend)
    {
        System.Func<GD_Char, double> key;
        switch (type)
        {
            case SortType.Grade: key = x => CharTable.instance.GetCharInfo(x.CharId).Grade; break;
            case SortType.Level: key = x => x.Level; break;
            case SortType.Atk: key = x => Stat(x).Atk; break;
            case SortType.Hp: key = x => Stat(x).Hp; break;
            default: return list;
        }
        return isDescend ? list.OrderByDescending(key).ToList() : list.OrderBy(key).ToList();
    }

    CharStat Stat(GD_Char gd_char)
    {
        return statUtils.GetBattleCharStat(StatUseType.CharDetails, gameData.userInfo.UserId, CharTable.instance.GetCharInfo(gd_char.CharId), gd_char);
    }
}
