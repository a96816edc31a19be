using CodeStage.AntiCheat.ObscuredTypes;
using MEC;
using Spine.Unity;
using UnityEngine;

[System.Serializable]
/// <summary>
/// 적 소환 정보
/// </summary>
public class EnemySpawnInfo
{
	public ObscuredString E_CharId;                             // 캐릭터 아이디
	public ObscuredFloat E_Start;                               // 소환 시작시간
	public ObscuredFloat E_Interval;                            // 소환 간격
	public ObscuredInt E_Count;                                 // 소환 개수
	public ObscuredInt E_Lv;                                    // 소환 레벨
	public CharShieldType E_Shield;                             // 방어막 정보
	/// <summary>
	/// Holds an int rather than a bool.
	/// </summary>
	public ObscuredInt E_New;									// 이벤트 몬스터 (20210826 수정 - int 로)
}
