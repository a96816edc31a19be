#region Used
[System.Serializable]
public enum LeaderBoardType
{
    None,               // 없음.
    SoulAccu,          // 영혼석 누적
    BestStage,         // 최고 스테이지
    StageClearAccu,    // 스테이지 클리어 누적
    HonorAccu,         // 명예 누적
    PvPPoint,          // PvP 포인트
    PvPHallOfFame,     // PvP 명예의 전당
    SeasonSoulAccu,    // 시즌 영혼석 누적
    SeasonStageClearAccu,    // 시즌 스테이지 클리어 누적
}

[System.Serializable]
public enum LinkMenu
{
    None,        // 없음
    User,        // 유저
    Quest,       // 퀘스트
    Char,        // 캐릭터
    Equip,       // 장비,
    Dungeon,     // 탐색
    Shop,        // 상점,
    CharShop,        // 캐릭터 상점,
    EquipShop,        // 장비 샵,
    HonorShop,       // 명예 상점,
    PremiumShop,     // 프리미엄 상점,
    TimeShop,        // 타임 세일 상점,
    MysteryShop,     // 기밀 상점,
    EventShop,       // 이벤트 상점,
    PvP,        // PvP,
    DailyMission,   // 데일리 미션,
    UserMain,    // 유저 본쩐
    UserRebirth,    // 유저 환생
    UserTreasure,    // 유저 유물
    CharPiece,         // 캐릭터 조각,
    VIP,         // VIP
    Ad,          // 광고
    CharGachaShop,   // 캐릭터 가차샵
    EquipGachaShop,  // 장비 가차샵
    DungeonBoss,        // 탐색 보스
}

public enum LoginType
{
    Anonymous,
    Facebook,
    GameCenter
}

[System.Serializable]
public enum MapType
{
    Map001 = 1,
    Map002 = 2,
    Map003 = 3,
    Map004 = 4,
    Map005 = 5,
    Map006 = 6,
    Map007 = 7,
    Map008 = 8,
    Map009 = 9,
    Map010 = 10
}

[System.Serializable]
public enum MarketType
{
    None = 0,
    Google = 1,
    Apple = 2,
    OneStore = 3,
    Amazon = 4,
    MooStore = 5
}

[System.Serializable]
public enum MasteryCategory
{
    None = 0,
    Camp = 1,
    Bullet = 2,
    Support = 3
}

[System.Serializable]
public enum MasteryType
{
    None = 0,
    Normal = 1,
    Special = 2
}

[System.Serializable]
public enum MaterialType
{
    None = 0,
    Material1 = 1,
    Material2 = 2,
    Material3 = 3,
    Material4 = 4,
    Material5 = 5,
    Material6 = 6
}

[System.Serializable]
public enum MaintenanceType
{
    None = 0,
    Emergency = 1,
    Normal = 2,
    StoreUpdate = 3
}

public enum MissionType
{
    None,               // 없음
    AllClear,           // 전멸 횟수
    StageClear,         // 스테이지 클리어 횟수
    CharLvUp,           // 캐릭터 레벨업 횟수
    CharEnhance,        // 캐릭터 강화 횟수
    ChestOpen,          // 상자 열기 횟수
    MasteryLvUp,        // 마스터리 레벨업 횟수
    CampUpgrade,        // 캠프 업그레이드 횟수
    LabBuffUpgrade      // 연구소 버프강화 횟수
}

public enum MoveChapterType
{
    Prev,
    Next,
}

public enum MsgBoxTitleType
{
    Notice,  // 공지
    Alert,      // 경고
    Error       // 오류
}

[System.Serializable]
public enum MyPlatform
{
    None,
    Guest,
    GooglePlay,
    GameCenter,
    Test,
    Facebook
}

public enum NoticeTickerType
{
    None,
    Preparing,
    RewardGet, // 획득한 보상이 있습니다.
    AdSkipApplied_1,     // 광고완료
    AdSkipApplied_2,     // ~12시간 남았습니다.
    AdSkipApplied_3,     // ~시 지급 예정입니다.
    CashUse,         // 캐쉬를 사용했습니다.
    LanguageSetting,    // 언어 설정을 했습니다.
    PurchaseLimit,      // 구매에 기한이 없습니다.
    DeckSetting,        // 덱 편성을 했습니다.
    EnhanceNotEnough,   // 강화 아이템이 부족합니다.
    GoldNotEnough,      // 골드가 부족합니다.
    CashNotEnough,      // 캐쉬가 부족합니다.
    MpNotEnough,   // 수리공의 마력이 부족합니다.
    PopulationNotEnough,   // 정원이 부족합니다.
    GiftTimeOver,     // 히든 기프트를 오픈할 수 없습니다.
    AdCashTimeOver,     // 히든 캐시를 수령할 수 없습니다.
    CharNotEnough,    // 캐릭터 페이지를 추가할 수 없습니다.
    LvUp, // Lv이 상승했습니다.
    EnhanceUp, // 강화되었습니다.
    EvolveUp, // 진화가 완료되었습니다.
    TrancendUp, // 초월이 완료되었습니다.
    LabBuffUpGrade, // 버프가 상승했습니다.
    GoldGet, // 골드가 지급되었습니다.
    CashGet, // 캐시가 지급되었습니다.
    NormalCharChest, // 일반 몬스터 상자를 획득했습니다.
    RareCharChest,  // 레어 몬스터 상자를 획득했습니다.
    EpicCharChest,  // 에픽 몬스터 상자를 획득하였습니다.
    LegendCharChest,  // 유니크 몬스터 상자를 획득하였습니다.
    NormalCapsule, // 일반 캡슐을 획득했습니다.
    RareCapsule, // 레어 캡슐을 획득했습니다.
    EpicCapsule, // 에픽 캡슐을 획득했습니다
    LegendCapsule, // 유니크 캡슐을 획득했습니다.
    CharId  // 이미 배치된 몬스터가 있습니다.
}

[System.Serializable]
public enum OpenType
{
    None, // 없음
    UserLevel, // 플레이어 레벨
    Stage, // 스테이지
    IAP,     // 인앱 결재
    VIP, // VIP 레벨
    Soul, // 영혼석
    Rebirth, // 환생
    TimeShop, // 타임 상점
    MysteryShop, // 기밀 상점
    PremiumShop, // 프리미엄 상점
    CharGacha, // 캐릭터 가차
    EquipGacha, // 장비 가차
    DungeonExplore, // 던전 탐색
    Ad, // 광고 시청
    CharEvolve, // 캐릭터 진화
    CharTranscend, // 캐릭터 초월
    PvPWin, // PvP 승리 횟수
    PvPGroup, // PvP 그룹
    Honor, // 명예 획득 양
    DailyMission, // 일일 미션 완료
    VIPPoint, // VIP 포인트 획득
    AttendAccu // 출석 누적
}

[System.Serializable]
public enum OrbBuffId
{
    None,
    QuestLvUpGoldBuff,
    QuestCompleteTimeBuff,
    QuestOpenGoldBuff,
    QuestGoldGetBuff,
    ChestGoldGetBuff,
    ChestOrbGetBuff,
    TeamExploreUpBuff,
    HeavenAtkUpBuff,
    MiddleAtkUpBuff,
    DevilAtkUpBuff,
    HeavenHpUpBuff,
    MiddleHpUpBuff,
    DevilHpUpBuff
}

/// <summary>
/// 파츠 종류
/// </summary>
[System.Serializable]
public enum PartsType
{
    None = 0,
    Weapon,         // 무기
    Armor,          // 방어구
    SecondDef,      // 보조방어구
    Accessory       // 악세사리
}

/// <summary>
/// 조각 타입
/// </summary>
[System.Serializable]
public enum PieceType
{
    None = 0,
    Atk,        // 공격력
    Hp,         // 체력
    PhyDef,     // 물리방어력
    MagDef,     // 마법방어력
    Explore     // 탐색력
}

public enum PopupCharInfoType
{
    None,
    CharInfo,
    NewChar,
    DummyChar,
    EnemyChar,
    BossEnemyChar,
    BattleChar,
    // The owned hero's view, which the hero screen opens as CharInfo (CharItem.SelectChar), is
    // read as HasChar by CharInfoManager and as Upgrade by CharUpgradeItem: one mode.
    HasChar = CharInfo,
    Upgrade = CharInfo,
}

public enum PopupLaboratoryType
{
    Battle,
    Camp
}


public enum PopupMsgBoxType
{
    oneButton, // 1개 버튼
    twoButton, // 2개 버튼
}

[System.Serializable]
public enum PostboxFrom
{
    None,         // 없음
    OverGet,
    Membership,
    Coupon,
    Default,
    AdminDefault,
    Event,
    Admin
}

/// <summary>
/// 우편함 타입
/// </summary>
[System.Serializable]
public enum PostboxType
{
    None,                       // 없음,
    Notice,                     // 공지
    AttendReward,               // 7일출석보상
    ContAttendReward,           // 누적출석보상
    PvPDailyReward,             // PvP일일보상
    PvPSeasonReward,            // PvP시즌보상
    DungeonReward,              // 던전 조각 보상
    FacebookLikeReward,         // 페이스북 좋아요
    RebirthStoneReward,         // 다이아의 축복
    DailyReward,                // 매일 보상
    SeasonRankReward,           // 시즌 랭킹 보상
    WeekSpeedUpIAPReward,       // 주간 스피드업 보상
    MysteryShopReward,          // 기밀 상점 보상
    TutorialReward,             // 튜토리얼 보상
    DailyMissionPointReward,    // 일일 미션 보상
    EventShopMissionReward,     // 이벤트상점 미션 보상 = (데일리)
    MysteryShopPointReward,     // 기밀 상점 포인트 보상
    SignUpReward,                // 가입 축하 보상
    PeriodShop,                 // 기간형 상점
    LevelPackageShop,           // 레벨 패키지 상점
    AttendPackageShop,           // 출석 패키지 상점,
    StageClearMission,           // 스테이지 클리어 미션
}

[System.Serializable]
public enum PremiumShopItemId
{
    None,
    GoldPrice, // 골드 재화 획득량 증가, 시간형(24시간)
    SpeedUp3, // 메인 퀘스트(진행도) 진행 시간 개선!, 시간형(24시간)
    RebirthSoulBuff, // 환생 시 영혼석 획득량 15% 증가, 1회용(100%소모)
    DungeonMaterialBuff, // 탐색 시 재료 아이템 획득량 증가, 시간형(24시간)
    DungeonCompleteTimeBuff, // 탐색 시 탐색 시간 단축, 시간형(24시간)
    OfflineSpeedBuff, // 오프라인 보상 속도 증가, 시간형(24시간)
    RebirthStartFloorBuff, // 환생 시 시작 층수 증가, 시간형(24시간)
    CharLvUpGoldBuff // 캐릭터 레벨업 시 골드 소모량 감소, 시간형(24시간)
}

/// <summary>
/// 상품별 구매법
/// </summary>
[System.Serializable]
public enum PurchaseType
{
    None,
    Gold,       // 골드
    Cash,       // 캐쉬
    Soul,       // 영혼석
    Honor,      // 명예
    IAP,        // 구글 결제
    Ad,         // 광고 시청
    Gacha,      // 가차
    MysteryShopPoint,      // 기밀 상점 포인트
    BossToken,       // 보스토큰
    Orb // 구슬
}

public enum PuzzlePointType
{
    Empty,
    MP,     // 마력
    AP,     // 공격력
    Gold,   // 골드
    SP,     // 영혼석
    Atk,    // 주인공 공격력
}

[System.Serializable]
public enum PuzzleType
{
    None,
    Mp,     // 마력
    Ap,     // AP
    Sp,     // SP
    Gp,     // Gold
    Dp,     // 다이아
}

[System.Serializable]
public enum PvPBattleType
{
    None,
    Offense,            // 공격
    Defense,            // 방어
    OffenseRevenge,     // 복수 공격
    DefenseRevenge      // 복수 방어
}

[System.Serializable]
public enum PvPGroup
{
    None,
    Bronze,
    Silver,
    Gold,
    Platinum,
    Challenger,
    Master,
    Legend
}
/// <summary>
/// 주간 스피드업 재화보상 타입 
/// </summary>
[System.Serializable]
public enum RebirthStoneType
{
    None,
    Bronze,
    Silver,
    Emerald,
    Sapphire,
    Amethyst,
    Golddiamond,
    EnhanceBronze,
    EnhanceSilver,
    EnhanceEmerald,
    EnhanceSapphire,
    EnhanceAmethyst,
    EnhanceGolddiamond,
}

[System.Serializable]
public enum RepeatType
{
    None,
    Hour,
    Day,
    Week,
    Month,
}

[System.Serializable]
public enum RankType
{
    Number = 1,     // 1, 2, 3, ..
    Percent = 2,    // 10%, 20%, ..
}

/// <summary>
/// 보상 타입
/// </summary>
[System.Serializable]
public enum RewardType
{
    None,
    Gold,           // 골드
    Cash,           // 캐쉬
    Soul,           // 영혼석
    Honor,           // 명예
    CharId,         // 캐릭터ID
    TreasureId,     // 유물ID
    PvPTicket,      // PvP 티켓
    DungeonAutoTicket, // 탐색 자동화 이용권
    CharGachaTicket,   // 몬스터 굿즈 대장간 이용권
    EquipGachaTicket,  // 장비 굿즈 대장간 이용권
    Material1,    // 재료 정령석 1 파워이펙트핵
    Material2,    // 재료 정령석 2 사운드아카이브
    Material3,    // 재료 정령석 3 리버스모듈
    Material4,    // 재료 정령석 4 라그나로크유닛
    Material5,    // 재료 정령석 5 프로젝트그림
    Material6,    // 재료 정령석 6 이데아픽셀
    EquipId,           // 장비 ID
    CharGradeFixTicket5,    // 몬스터 에픽 확정 이용권
    CharGradeFixTicket6,    // 몬스터 유니크 확정 이용권
    EquipGradeFixTicket5,   // 장비 에픽 확정 이용권
    EquipGradeFixTicket6,   // 장비 유니크 확정 이용권
    ServerCharId,    // 서버에서 받아오는 전용 몬스터 르제로타, 등등.
    ServerEquipId,   // 서버에서 받아오는 전용 장비 등등.
    VIPPoint,        // Vip 포인트
    EmblemId,        // 액자 ID
    Buff,              // 버프 재화
    MasteryResetTicket, // 마스터리 초기화 이용권
    CharTranscendStone, // 몬스터 초월 스톤

    NormalPowder,      // 일반 파워 가루
    SpecialPowder,     // 유니크 파워 가루
    LegendPowder,      // 유니크 파워 가루
    BossToken, // 보스 토큰
    Orb, // 오브
    ArcheologyExp, // 고고학획득양
    DungeonBossTicket, // 보스탐색티켓

    PackageBonus, // 패키지 내 보너스 재화
            /// <summary>
        /// 몬스터 조각 1
        /// </summary>
    CharPiece1,
    CharPiece2,
    CharPiece3,
    CharPiece4,
    CharPiece5,
    CharPiece6,
    NormalCharChest, // 일반 몬스터 상자
    NormalMasteryChest, // 일반 마스터리 상자
    RareCharChest,  // 레어 몬스터 상자
    RareMasteryChest,   // 레어 마스터리  상자
    EpicCharChest,  // 에픽 몬스터 상자
    EpicMasteryChest,   // 에픽 마스터리 상자
    LegendCharChest,   // 유니크 몬스터 상자
    LegendMasteryChest,    // 유니크 마스터리 상자
    CharGradeFixTicket1,    // 몬스터 일반 확정 이용권
    CharGradeFixTicket2,    // 몬스터 레어 확정 이용권
    CharGradeFixTicket3,    // 몬스터 고유 확정 이용권
    CharGradeFixTicket4,    // 몬스터 초결 확정 이용권
    MasteryGradeFixTicket1,   // 마스터리 착용 확정 이용권
    MasteryGradeFixTicket2,   // 마스터리 늠름 확정 이용권
    MasteryGradeFixTicket3,   // 마스터리 장엄 확정 이용권
    MasteryGradeFixTicket4,   // 마스터리 숭고 확정 이용권
    MasteryGradeFixTicket5,   // 마스터리 영예 확정 이용권
    MasteryGradeFixTicket6,    // 마스터리 천상 확정 이용권,
    
}

[System.Serializable]
public enum ScheduleType
{
    None,           // 없음
    DailyMission,   // 데일리 미션
    MysteryShop,    // 기밀 상점
    EventShop,      // 이벤트 상점
}

[System.Serializable]
public enum ServerErrorCode
{
    Success = 0,                            // 성공
    ParseQueryFailed = 10001,               // 잘못된 데이터입니다.
    SSLTimeError = 10002,                   // 서버 checksum 오류가 발생했습니다.
    SocialKeyExists = 10003,                // 잘못된 계정입니다.
    AlreadyAttended = 10004,                // 출석체크는 하루에 한번만 가능합니다
    PostboxItemTimeExpired = 10005,         // 선물을 수령할 수 없습니다.
    StaminaNotEnough = 10006,               // 마력 제한을 초과할 수 없습니다.
    InvalidDataQuery = 10007,               // 게임데이터 오류가 발생했습니다.
    InternetNotReachable = 10008,           // NotReachable 현재 인터넷 연결이 되어 있지 않습니다.
    InternalError = 10009,                  // InternalError 서버 메인터넌스 중이거나 지원하지 않는 Error
    NotAllowCharacters = 10010,             // 설정할 수 없는 캐릭터 입니다.
    EmergencyBlock = 10011,                 // 긴급점검 중입니다.
    CheatingDetection = 10012,              // 접속 정보가 유출된 것 같습니다.
    SpeedHackDetection = 10013,             // 부정한 행위가 발견되었습니다.
    ServerMaintenance = 10014,              // Is Server Maintenance

    ExpiredOTPCode = 11001,                 // 만료 된 인증 코드입니다.
    InvalidOTPCode = 11002,                 // 인증번호가 일치하지 않습니다.
    ExistAuthType = 11003,                  // 이미 인증하였습니다.

    ExpiredCouponCode = 12001,              // 유효기간이 끝난 쿠폰입니다.
    UsedCouponCode = 12002,                 // 이미 사용한 쿠폰입니다.
    InvalidCouponCode = 12003,              // 일치하지 않는 쿠폰입니다.
    InvalidCouponRewardTable = 12004,       // 보상타입과 보상값이 일치하지 않음

    NotFoundOpponent = 13001,               // 상대방을 찾을 수 없습니다
    PvPIsBreakTime = 13002,

    AlreadyUserExists = 20001,              // 이미 닉네임이 생성 된 유저입니다.
    ExistUserName = 20002,                  // 사용중인 닉네임 입니다.
    ExistCharForumComment = 30001,          // 이미 동일한 몬스터의 도감 댓글을 작성하였습니다.
    NotOpenedDungeon = 40001,               // 아직 열리지 않는 던전입니다.
    NotOpenedDungeonBossId = 50001,         // 아직 열리지 않는 던전 보스입니다.
}

[System.Serializable]
public enum ServerRegion
{
    None,
    Global,
    Korea,
    Japan,
    Europe,
    Asia,
    China
}

public enum SfxType
{
    sfx_bullet_atk,
    sfx_bullet_gun,
    sfx_campexplosion, 
    sfx_die,
    sfx_heal_skill,
    sfx_hit_boom,
    sfx_hit_fire,
    sfx_hit_normal,
    sfx_hit_thunder,
    sfx_hit_water,
    sfx_statdown_skill,
    sfx_statup_skill,
    sfx_userskill1_1,
    sfx_userskill1_2,
    sfx_userskill1_3,
    sfx_userskill1_4,
    sfx_userskill2_1,
    sfx_userskill2_2,
    sfx_userskill3,
    sfx_userskill4,
    sfx_userskill5,
    sfx_E_bossgoblin_1,
    sfx_E_bossgoblin_2,
    sfx_E_catboss_1,
    sfx_E_catboss_2,
    sfx_E_deadtree,
    sfx_E_desertking,
    sfx_E_maskgoblin,
    sfx_E_twins,
    sfx_E_dragonviolet,
}

[System.Serializable]
public enum ShopItemId
{
    None,               //없음
    WeekSpeedUp,        // 주간 스피드업 패키지
    beginnerPack1,      // 전사 패키지
    beginnerPack2,      // 전략가 패키지
    CharPack1,          // 몬스터 패키지1
    CharPack2,          // 몬스터 패키지2
    EquipPack1,         // 파워 수집가 장비 상자
    EquipPack2,         // 테이머의 장비 상자
    CashPrice1,         // 캐쉬 재화 보상1
    CashPrice2,         // 캐쉬 재화 보상2
    CashPrice3,         // 캐쉬 재화 보상3
    CashPrice4,         // 캐쉬 재화 보상4
    CashPrice5,         // 캐쉬 재화 보상5
    CashPrice6,         // 캐쉬 재화 보상6
    CashPriceDouble1,    // 캐쉬 재화 보상1
    CashPriceDouble2,    // 캐쉬 재화 보상2
    CashPriceDouble3,    // 캐쉬 재화 보상3
    CashPriceDouble4,    // 캐쉬 재화 보상4
    CashPriceDouble5,    // 캐쉬 재화 보상5
    CashPriceDouble6,    // 캐쉬 재화 보상6
    CashPriceDiscount1,    // 캐쉬 재화 보상1
    CashPriceDiscount2,    // 캐쉬 재화 보상2
    CashPriceDiscount3,    // 캐쉬 재화 보상3
    CashPriceDiscount4,    // 캐쉬 재화 보상4
    CashPriceDiscount5,    // 캐쉬 재화 보상5
    CashPriceDiscount6,    // 캐쉬 재화 보상6
    EventShop,          // 이벤트 상점
    PeriodTypeA_7,       // 07일 기간형 패키지 A
    PeriodTypeA_30,      // 30일 기간형 패키지 A
    PeriodTypeB_7,       // 07일 기간형 패키지 B
    PeriodTypeB_30,      // 30일 기간형 패키지 B
    TranscendPack1,     // 초월 패키지
    ExplorePack1,       // 탐색 패키지
    ChallengerPack1,    // PvP 승급 패키지
    LevelPack1,         // 레벨 패키지
    AttendPack1,         // 출석 패키지 1
    Transcendpack2,     // 초월 패키지2
    Transcendpack3,     // 초월 패키지3
    StarterPack1,       // 입문 패키지1
    StarterPack2,       // 입문 패키지2
    StarterPack3,       // 입문 패키지3
    SpecialPack1,       // 특별 패키지1
    NewCharPack1,       // 신규 몬스터 패키지1
    NewCharPack2,       // 신규 몬스터 패키지2 
}

public enum ShopTabType
{
    PackageShop=0,
    DailyShop=1,
    ChestShop=2,
    CashShop=3,
    GoldShop=4,
}

/// <summary>
/// 상점 타입
/// </summary>
[System.Serializable]
public enum ShopType
{
    None,           // 없음
    Free,           // 무료
    IAP,            // 인앱결제
    Char,           // 몬스터 상점
    Equip,          // 장비 상점
    Honor,          // 명예 상점
    Time,           // 타임 세일
    Mystery,        // 기밀 상점
    Event,          // 이벤트 상점
    Premium,        // 프리미엄 상점
    Package,        // 패키지 상점
    Cash,           // 캐쉬 상점
    LevelPackage,        // 레벨 패키지, 기간형
    Period,         // 기간 형 상점
    AttendPackage,         // 출석 패키지, 기간형
}

public enum SkillApplyType
{
    None,
    CCDebuff,
    CCBuff,
    PhyShield,
    MagShield,
    Blood,
    Etc,
}

[System.Serializable]
public enum SkillEffPosType
{
    None,
    AtkPos,
    CurrPos,
    OrgPos,
    SkillBuffPos,
    BuffPos,
}

/// <summary>
/// 스킬 타입
/// </summary>
[System.Serializable]
public enum SkillType
{
    None,
    Atk,                    // 공격력
    Hp,                     // HP
    PhyDef,                 // 물리방어력
    MagDef,                 // 마법방어력
    MoveSpeed,              // 이동속도
    AtkSpeed,               // 공격속도
    CriPercent,             // 치명타 확률
    CriDamage,              // 치명타 데미지
    CharInterval,           // 소환간격
    RegenTime,              // 소환시간
    AtkRange,               // 공격 범위
    Evade,                  // 회피
    Stun,                   // 기절
    StunImmunity,           // 기절 면역
    Hold,                   // 속박
    HoldImmunity,           // 속박 면역
    KnockBack,              // 넉백
    KnockBackImmunity,      // 넉백 면역
    Fear,                   // 공포
    FearImmunity,           // 공포 면역
    Confusion,              // 혼란
    ConfusionImmunity,      // 혼란 면역
    Aggro,                  // 도발, 어그로
    Curse,                  // 저주
    CurseImmunity,          // 저주 면역
    Poison,                 // 중독
    PoisonImmunity,         // 중독 면역
    AllImmunity,            // 상태 이상면역
    PhyDefInvalid,          // 물리방어 무시
    MagDefInvalid,          // 마법방어 무시
    DamageDecrease,         // 수신 피해 감소
    Invincible,             // 무적
    PerfectHit,             // 필중
    PhyShield,              // 물리 보호막
    MagShield,              // 마법 보호막
    Reflect,                // 반사
    Stealth,                // 은신
    AtkCopy,                // 공격력 복사(공격 스킬만)
    AtkChange,              // 공격력 교체(공격 스킬만)
    Detect,                 // 탐지
    SkillTrigger,           // 보조스킬 확률 조작
    Clone,                  // 분신
    Revive,                 // 부활
    Teleport,               // 순간이동
    Heal,                   // 체력 회복
    OnceEvade,              // 회피 uni01
    Damage,                 // 몬스터 체력의 일정 % 데미지 skill value가 1.000 이면 1% skillRate = 몬스터머리x스킬값
    FixDamage,              // 고정 데미지
    SplashDamage,           // 스플래시 데미지 피아식별 없이 공격(자신이 힐러여도 힐러공격광역변경 효과 적용 가능)
    AddDamage,              // 해당 몬스터에게 추가데미지 몬스터머리
    Blood,                  // 공격시 일정확률 흡혈
    OneKill,                // 일정 확률로 적을 즉시 처치
    GoldGet,                //  골드 획득
    CashGet,                //  다이아몬드 획득
    SoulGet,                //  영혼석
    PhyShieldRemove,        // 보호막 부숨
    MagShieldRemove,        // 보호막 부숨
    Silence,                //마법공격 발동 불가
    SilenceImmunity,           // 침묵 면역
    LowestPriority      = 99,       // 최하위우선순위
}

public enum SortType
{
    None,           // 없음
    GetTime,        // 획득시간
    Grade,          // 등급
    Enhance,        // 강화
    Atk,            // 공격력
    Hp,             // Hp
    PhyDef,         // 물리방어력
    MagDef,         // 마법방어력
    AtkSpeed,       // 공격속도
    MoveSpeed,      // 이동속도
    Explore,        // 탐색력
    Evolve,         // 진화
    Transcend,      // 초월
    Heaven,         // 천상 속성
    Middle,         // 중립 속성
    Devil,          // 마계 속성
    Light,          // 빛 속성
    Dark,           // 어둠 속성
    Weapon,         // 무기파츠
    Armor,          // 방어구파츠
    SecondDef,      // 보조 방어구파츠
    Accessory,      // 악세서리파츠
    Piece,          // 조각
    Have1,          // 보유 조각 정렬 1
    Have2,          // 보유 조각 정렬 2
    Have3,          // 보유 조각 정렬 3
    Have4,          // 보유 조각 정렬 4
    Have,           // 보유 순
    Complete,       // 수집 상황 순,
    TeamAutoSetHeaven, // 팀 성향 자동 편성 > 속성 우선 순위 : 천상 속성
    TeamAutoSetMiddle, // 팀 성향 자동 편성 > 속성 우선 순위 : 중립 속성
    TeamAutoSetDevil, // 팀 성향 자동 편성 > 속성 우선 순위 : 마계 속성
    TeamAutoSetLight, // 팀 성향 자동 편성 > 속성 우선 순위 : 빛 속성
    TeamAutoSetDark, // 팀 성향 자동 편성 > 속성 우선 순위 : 어둠 속성
    TeamAutoSet, // 팀 성향 자동 편성 > 거리 우선 순위
    PvPTeamAutoSet, // PvP 팀 편성 : 팀-성향 자동 지정 > 거리 우선 순위
    EliteTeamAutoSet, // 던전 탐색 팀 편성 : 팀-성향 자동 지정 > 거리 우선 순위
    DungeonTeamAutoSet, // 던전 보스 팀 편성: 팀-성향 자동 지정 > 거리 우선 순위
    EquipAutoSet, // 장비 자동 편성
    BulkSellGrade, // 장비 일괄 판매 등급
    
    /// <summary>
    /// 몬스터 성향 (역할군) : 딜러
    /// </summary>
    Dealer,
    /// <summary>
    /// 몬스터 성향 (역할군) : 탱커
    /// </summary>
    Tanker,
    /// <summary>
    /// 몬스터 성향 (역할군) : 힐러
    /// </summary>
    Healer,
    /// <summary>
    /// 몬스터 성향 (역할군) : 서포터
    /// </summary>
    Supporter,
    
    OfflineSpeed,       // 오프라인 시간 기준
    GetSoul,          // 획득한 영혼석 경험치 기준
    StartStage,         // 입장할 수 있는 스테이지 기준
    
    /// <summary>
    /// 레벨로 정렬
    /// </summary>
    Level,
    
    /// <summary>
    /// 마력으로 정렬
    /// </summary>
    Mana,
}

public enum SoundVolumn
{
    Off,            //0
    Low,            //0.33
    Mid,            //0.66
    High,           //1
}



/// <summary>
/// 캐릭터 스페셜 스킬 타입 (특수효과 애니메이션 유무)
/// </summary>
[System.Serializable]
public enum SpecialSkillType
{
    None,
    Fear,
    KnockBack,
    Stun,
    Stealth,  
    Detect,
    Curse,
    Clone,
    Silence,
    Poison,
    Hold,
    Invincible,
    Confusion,
    Aggro,
    
    GoldGet,
    Damage,
    StatUp,
    StatDown,
    PhyShieldRemove,
    PhyShield,
    Heal,
    MagShield,
    
    SplashDamage,
}

#endregion
