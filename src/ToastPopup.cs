using System.Collections.Generic;
using UnityEngine;

public struct ShapeInfo
{
    public int x;
    public int y;
    public float px;
    public float py;
    public GameObject go;
}

public struct SameChar
{
    public CharBase charBace;
    public Transform tr;
}

public struct SkillEffInfo
{
    public Transform charTr;
    public Transform skillEffTr;
}

public struct MiniMapCharItem
{
    public string objectId;
    public Transform tr;
}

/// <summary>
/// SkillItem is a struct, so item holds its own copy. Changing it does not change the matching
/// entry in SkillInfo.SkillItemList, and changes there do not reach it.
/// </summary>
[System.Serializable]
public struct SkillApplyInfo
{
    public SkillApplyType type;
    /// <summary>
    /// 캐릭스킬프리팹에서 관리하고있는 스킬정보 접근한다
    /// 그러나 리스트에서 이 정보중 하나를 삭제하면 CharSkillBase를 갱신해줘야 하는 치명적인 단점이 존재한다. 그래서 CharSkillObjectList가 추가 되었다... 
    /// </summary>
    public SkillItem item;
}

/// <summary>
/// 매치효과를 추가할때 효과주는 위치
/// </summary>
public struct MatchEffParam
{
    public Vector3 pos;
    public PuzzlePointType type;
}

public struct PuzzlePointInfo
{
    public PuzzlePointType puzzleBlockType;
    public int value;
    public bool isIconPop;
}

public struct NextEnemyChar
{
    public EnemySpawnInfo spawnInfo;
    public int startNum;
    public int intervalNum; // idx % intervival == 0일 때 적 소환
}


public struct SpawnUnitInfo
{
    public GD_Char gd_char;
    public CharInfo charInfo;
    /// <summary>
    /// When this field is left unset, it holds DateTime.MinValue, the default for the struct.
    /// </summary>
    public System.DateTime date;
}

public struct StackPopupItem
{
    public GameObject go;
    public bool isRoot;
}

public struct StageCapsuleRewardInfo
{
    public NoticeTickerType type;
    public int count;
}

public struct NoticeTickerInfo
{
    public NoticeTickerType type;
    public string desc;
}

/// <summary>
/// 광고  json
/// </summary>
[System.Serializable]
public struct MoreGamesInfo
{
    /// <summary>
    /// Field names are matched to the JSON keys by name, so their case and spelling must stay
    /// exactly as they are.
    /// </summary>
    public string DENY_APPID;
    public int RATE;
    public string BG_IMG_URL_ROW;
    public string BG_IMG_URL_COL;
    public string GOTIT_IMG_URL;
    public string ICONBACK_IMG_URL;
    public string MORE_IMG_URL;
    public string START_IMG_URL;
    public string X_IMG_URL;
    public List<MoreGameItems> PACKAGE;
}


/// <summary>
/// Same fields as MoreGamesInfo, except that PACKAGE is read as MoreGamePackageJson. MoreGameItems
/// and MoreGamePackageJson carry the same field set.
/// </summary>
[System.Serializable]
public struct MoreGameTotalJson
{
    public string DENY_APPID;
    public int RATE;
    public string BG_IMG_URL_ROW;
    public string BG_IMG_URL_COL;
    public string GOTIT_IMG_URL;
    public string ICONBACK_IMG_URL;
    public string MORE_IMG_URL;
    public string START_IMG_URL;
    public string X_IMG_URL;
    public List<MoreGamePackageJson> PACKAGE;
}

[System.Serializable]
public struct MoreGameItems
{
    #region active
    public string AOS_ALLOW_CONTRY_CODE;
    public string AOS_DENY_CONTRY_CODE;
    public string IOS_ALLOW_CONTRY_CODE;
    public string IOS_DENY_CONTRY_CODE;
    public string AOS_PACKAGE;
    public string iOS_APPID;
    public string IMG_URL;
    #endregion
}

[System.Serializable]
public struct MoreGameCommonImages
{
    #region statics
    /// <summary>
    /// Each texture sits under the name of the URL field it belongs to in MoreGameTotalJson.
    /// </summary>
    public Texture2D BG_IMG_URL_ROW;
    public Texture2D BG_IMG_URL_COL;
    public Texture2D GOTIT_IMG_URL;
    public Texture2D ICONBACK_IMG_URL;
    public Texture2D MORE_IMG_URL;
    public Texture2D START_IMG_URL;
    public Texture2D X_IMG_URL;
    #endregion
}

[System.Serializable]
public struct MoreGamePackageInfo
{
    public MoreGamePackageJson packageJson;
    public Texture2D texture;
}

[System.Serializable]
public struct MoreGamePackageJson
{
    public string AOS_ALLOW_CONTRY_CODE;
    public string AOS_DENY_CONTRY_CODE;
    public string IOS_ALLOW_CONTRY_CODE;
    public string IOS_DENY_CONTRY_CODE;
    public string AOS_PACKAGE;
    public string iOS_APPID;
    public string IMG_URL;
}


/// <summary>
/// Names and order match the image fields of MoreGameTotalJson and MoreGameCommonImages, numbered 0
/// to 6. When an image is added or moved, change all three together.
/// </summary>
public enum MoreGameTotalImgType
{
    BG_IMG_URL_ROW        =0,
    BG_IMG_URL_COL      =1,
    GOTIT_IMG_URL      =2,
    ICONBACK_IMG_URL    =3,
    MORE_IMG_URL        =4,
    START_IMG_URL       =5,
    X_IMG_URL           =6,
}

[System.Serializable]
public struct PieceBuffInfo
{
    public BuffType BuffType;
    public TargetType TargetType;
    public double Value;
}

/// <summary>
/// 패키지 정보
/// </summary>
[System.Serializable]
public struct PackageShopInfo
{
    /// <summary>
    /// The Obscured fields keep their value encoded in memory and convert implicitly to and from
    /// plain string and int.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredString PackageShopId; // 상품 ID값 = 상점 코드
    public ItemBuyType LimitedType; // 구매 제한 타입
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt LimitedCount;  // 구매 제한 횟수
    public PurchaseType PurchaseType; // 거래 재화 타입
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Use; // 사용가능 여부 : Enable = 1, Disable=0
    public List<RewardListItem> RewardList; // 보상 배열
    public string GoogleStoreId; // 구글 마켓 상품 Id
    public string AppleStoreId; // 애플 마켓 상품 Id
    public string OneStoreId;
}

/// <summary>
/// 보상 정보
/// </summary>
[System.Serializable]
public struct RewardInfo
{
    /// <summary>
    /// Same pair as RewardListItem, but RewardValue here is a plain string rather than an
    /// ObscuredInt.
    /// </summary>
    public RewardType RewardType;
    public string RewardValue;
}

/// <summary>
/// 보상 리스트 아이템
/// </summary>
[System.Serializable]
public struct RewardListItem
{
    /// <summary>
    /// 보상 타입
    /// </summary>
    public RewardType RewardType;
    
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RewardValue;
}

/// <summary>
/// Unlike RewardListItem, the value is kept as a string and the amount is held apart in
/// RewardCount.
/// </summary>
[System.Serializable]
public struct RewardListItemExpansion
{
    public RewardType RewardType;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredString RewardValue;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RewardCount;

}
/// <summary>
/// 주간 스피드업 보상
/// </summary>
[System.Serializable]
public struct RebirthStoneReward
{
    public RebirthStoneType RebirthStoneType;
    public RewardType RewardType;
    public int RewardValue;
}

/// <summary>
/// 스킬정보
/// </summary>
[System.Serializable]
public struct SkillInfo
{
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredString CharId;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat CoolTime;        // 스킬 쿨타임 =1 이면 sec
    public float AtkRange;                                                  // 공격 범위
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat TriggerRate;     // 발동 확률
    public AtkPosType AtkPosType;                                           // 공격위치(본체 or 탄막)
    public bool HasBullet;                                                  // 투사체 사용 유무
    public BulletType BulletType;                                           // 투사체 타입
    public float BulletMoveSpeed;                                           // 투사체이동속도
    public int AtkCount;                                                    // 복합형 스킬 체크
    public int BulletAtkCount;                                              // 투사체 관통개수
    public List<SkillItem> SkillItemList;                                   // 스킬 룰(1개가 기본 이상)
}

/// <summary>
/// 버프형 컨트롤러형 스킬타입
/// Stun,
///    Invincible,
///    Confusion,
/// </summary>
[System.Serializable]
public struct SkillItem
{
    /// <summary>
    /// 현재 범위 스킬에서만 값을 설정해주고있음
    /// </summary>
    public HitDir HitDir;
    public SkillType SkillType; // 스킬 타입
    public AtkType SkillAtkType; // == TargetType.Myself일때 특수효과 타입 (TargetType.Myself에서의 적용타입)
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat SkillDuration; // 스킬 지속시간
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat SkillRate; // 스킬 확률
    public TargetType SkillTarget; // 스킬 타겟 (내캐릭터 or 상대캐릭터)
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble SkillValue; // 스킬 고유 값
    public string SkillEff;             // 스킬 효과 타입
    public AtkRangeType RangeType;      // 공격유형 타입 null이면 단일
    public float Range;                 // 공격 범위
}


/// <summary>
/// 안드로이드 / IOS 이벤트 소리 재생후 종료 체크
/// </summary>
public enum CoroutineEvent
{
    CpuEndTurn,
}


/// <summary>
/// Values are implicit. Reward_Gold is 0 and Reward_CharPiece6 is 33, so inserting a member
/// renumbers every one after it.
/// </summary>
public enum ImgItemType
{
    // 보상박스
    Reward_Gold,            // 골드
    Reward_Soul,            // 영혼석
    Reward_Honor,           // 명예
    Reward_Cash,            // 캐쉬
    Reward_Equip,           // 장비
    Reward_Char,            // 몬스터
    Reward_Chest_Char,      // 몬스터 상자
    Reward_Chest_Mastery,   // 마스터리 상자
    Reward_PvP,             // PvP 티켓
    Reward_Member,          // 프리미엄 회원
    Reward_Material_1,       // 재료1
    Reward_Material_2,       // 재료2
    Reward_Material_3,       // 재료3
    Reward_Material_4,       // 재료4
    Reward_Material_5,       // 재료5
    Reward_Material_6,       // 재료6
    Reward_CharFix1,         // 몬스터 확정 1
    Reward_CharFix2,         // 몬스터 확정 2
    Reward_CharFix3,         // 몬스터 확정 3
    Reward_CharFix4,         // 몬스터 확정 4
    Reward_MasteryFix1,         // 마스터리 확정 1
    Reward_MasteryFix2,         // 마스터리 확정 2
    Reward_MasteryFix3,         // 마스터리 확정 3
    Reward_MasteryFix4,         // 마스터리 확정 4
    Reward_MasteryFix5,         // 마스터리 확정 5
    Reward_MasteryFix6,         // 마스터리 확정 6
    Reward_Buff,            // 버프 획득
    Reward_Bonus,           // 보너스
        /// <summary>
    /// 몬스터 조각 1
    /// </summary>
    Reward_CharPiece1,
    Reward_CharPiece2,
    Reward_CharPiece3,
    Reward_CharPiece4,
    Reward_CharPiece5,
    Reward_CharPiece6,
}

#region PRICE LEVEL
public enum WeaponLevel
{
    P1_00,
    P1_99,
    P2_99,
    P3_99,
    P4_99,
    P5_99,
    P6_99,
    P7_99,
    P8_99,
    P9_99,
}
#endregion
