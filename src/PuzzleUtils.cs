using UnityEngine;

public class PuzzleUtils : MonoBehaviour
{
    public PuzzleUtils()
    {
    }

    /// <summary>
    ///     매직파워 게이지 최대치 리턴.
    /// </summary>
    /// <param name="level"> 레벨 </param>
    /// <returns> 리턴값 : int </returns>
    public static int GetCurrentMaxMP(int level)
    {
        // Each term is cast to int separately, e.g. 100 + 10*3 + 5 = 135.
        var currentMaxMp = CommonTable.instance.InitMaxMP + CommonTable.instance.IncMaxMPUp * level + (int)LabBuffTable.instance.BattleBuffValue("battle_mpmax_up", BuffType.MpMaxUp);
        return currentMaxMp;
    }

    /// <summary>
    ///     매직파워 게이지 1회당 소비량 리턴.
    /// </summary>
    /// <param name="step"> 매직파워 사용 횟수 </param>
    /// <returns> 리턴값 : int </returns>
    public static int GetCurrentNeedMaxMP(int step)
    {
        var needMaxMp = CommonTable.instance.InitMaxMPUp + CommonTable.instance.IncMaxMPUp * step - (int)LabBuffTable.instance.BattleBuffValue("battle_mp_decrease", BuffType.MpDecrease);
        // A large decrease buff could go negative, e.g. 20 + 10*2 - 50 = -10, which becomes 0.
        if (needMaxMp <= 0)
            needMaxMp = 0;
        return needMaxMp;
    }
}
