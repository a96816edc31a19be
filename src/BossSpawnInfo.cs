using CodeStage.AntiCheat.ObscuredTypes;
using MEC;
using Spine.Unity;
using UnityEngine;

[System.Serializable]
/// <summary>
/// 보스 소환 정보
/// </summary>
public class BossSpawnInfo
{
	public ObscuredString Boss_CharId;                          // 보스 아이디
	public ObscuredFloat Boss_Move;                             // 보스 이동속도
	public ObscuredInt Boss_Lv;                                 // 보스 레벨
	public ObscuredFloat Boss_Scale;							// 캐릭 스케일 크기!!
	public CharShieldType BossCharShield;                       // 보스 방어막 타입
}
