/// <summary>
/// Declares 928 public string constants, and each one's value is exactly the text of its own name,
/// so MyUIStrings.X and the literal "X" are equal strings. The class has no methods, fields or
/// state apart from these constants. Because they are const, they are implicitly static, are
/// reached through the class name, and are fixed at compile time. The names come in runs that share
/// a leading prefix, such as PU_, SETTING_, UNIT_, STAGE_, BATTLE_, SHOP_, LBL_ and BTN_. There is
/// also a run of unprefixed names such as StageClearAccu, and a closing run from AtkRange to
/// MoveSpeed. The compiler copies a const value into each place that uses it, so a changed value
/// reaches another assembly only after that assembly is recompiled.
/// </summary>
public class MyUIStrings
{
	/// <summary>
	/// This starts the longest run, the PU_ names, which lasts until StageClearAccu. The second
	/// segment (PB, UI, RANK, RW, RB, USER, VIP, CAMP, TS and others) groups related names, but
	/// names with the same segment are mixed together rather than sorted. Declaration order has no
	/// effect on any const, so a new PU_ name can go anywhere in the run. The compiler rejects a
	/// duplicate name. Values stay unique only as long as each value keeps copying its name.
	/// </summary>
	public const string PU_PB_UG_Grade5_DESC = "PU_PB_UG_Grade5_DESC";
	public const string PU_PB_LBL_HelpReward = "PU_PB_LBL_HelpReward";
	/// <summary>
	/// PU_MSG_ names are scattered through the PU_ run instead of kept together: PB_PD, PB_PF,
	/// PB_RD and PB_AD here, and USER_ and RB_ forms lower down. A prefix test such as
	/// StartsWith("PU_MSG") would also match PU_MSGBOX_TITLE_Notice, which is declared much further
	/// down among the LBL_ names.
	/// </summary>
	public const string PU_MSG_PB_PD_DESC = "PU_MSG_PB_PD_DESC";
	/// <summary>
	/// PeriodTypeA_7, PeriodTypeA_30, PeriodTypeB_7 and PeriodTypeB_30 are four separate strings
	/// spread across the run. The letter and the digits are part of each value, and nothing in this
	/// class turns a letter or number into one of these names.
	/// </summary>
	public const string PU_PB_LBL_PeriodTypeA_7 = "PU_PB_LBL_PeriodTypeA_7";
	public const string PU_PB_LBL_BattleVIPReward = "PU_PB_LBL_BattleVIPReward";
	public const string PU_UI_BTN_StageInfo = "PU_UI_BTN_StageInfo";
	public const string PU_PB_LBL_CharCollectionReward = "PU_PB_LBL_CharCollectionReward";
	/// <summary>
	/// This name and PU_PB_LBL_PF_Admin, declared further down, differ only in their trailing text.
	/// The == operator and string.Equals compare strings ordinally and case-sensitively by default,
	/// so neither value matches the other. Each must be referenced by its exact name.
	/// </summary>
	public const string PU_PB_LBL_PF_AdminDefalut = "PU_PB_LBL_PF_AdminDefalut";
	public const string PU_PB_LBL_SpecialPackageShop = "PU_PB_LBL_SpecialPackageShop";
	/// <summary>
	/// Several names end in BestStage: this one, PU_UI_LBL_BestStage, PU_RW_LBL_BestStage,
	/// PU_USER_LBL_BestStage, PU_RB_RT_LBL_BestStage and the unprefixed BestStage. Each is a
	/// separate value, so picking the wrong prefix compiles without complaint and yields a
	/// different string.
	/// </summary>
	public const string PU_RANK_TAB_BestStage = "PU_RANK_TAB_BestStage";
	public const string PU_PB_LBL_ComeBackReward = "PU_PB_LBL_ComeBackReward";
	public const string PU_PB_BTN_AllPostDelete = "PU_PB_BTN_AllPostDelete";
	/// <summary>
	/// PU_UI_LBL_UserName and PU_USER_LBL_UserName are separate values that share only their last
	/// segment. The same holds for PU_UI_LBL_UserLevel, PU_USER_LBL_UserLevel and
	/// PU_RB_LU_UserLevel.
	/// </summary>
	public const string PU_UI_LBL_UserName = "PU_UI_LBL_UserName";
	public const string PU_PB_LBL_PF_Event = "PU_PB_LBL_PF_Event";
	public const string PU_UI_LBL_NotOpen = "PU_UI_LBL_NotOpen";
	public const string PU_PB_LBL_CharGacha = "PU_PB_LBL_CharGacha";
	public const string PU_UI_LBL_RebirthAccu = "PU_UI_LBL_RebirthAccu";
	public const string PU_PB_LBL_Capsule = "PU_PB_LBL_Capsule";
	/// <summary>
	/// Only two PU_AV_ names are declared, this one and PU_AV_TITLE. PU_VIP_LBL_MAX,
	/// PU_VIP_LVUP_BTN_MAX and UNIT_INFO_LBL_MAX all end the same way but are distinct strings.
	/// </summary>
	public const string PU_AV_MAX = "PU_AV_MAX";
	public const string PU_UI_LBL_PvPTeam = "PU_UI_LBL_PvPTeam";
	/// <summary>
	/// The PU_RANK_BTN_ names for other users come in two forms, PVPInfo here and STInfo further
	/// down. PU_RANK_AnotherUserRaidInfo and the PU_RANK_AnotherUserPVPInfo_FU and _BU names have
	/// no BTN segment, so a test on the PU_RANK_BTN_ prefix matches only the two BTN forms.
	/// </summary>
	public const string PU_RANK_BTN_AnotherUserPVPInfo = "PU_RANK_BTN_AnotherUserPVPInfo";
	public const string PU_US_BTN_UnitTab = "PU_US_BTN_UnitTab";
	/// <summary>
	/// The PU_RANK_AnotherUserInfo_ family includes MissileDelay, CampMastery, Buff, BuffRange, Hp,
	/// Power, Confirm, Stats, Camp and Campinfo. Some suffixes begin with others: Camp is a prefix
	/// of Campinfo and CampMastery, and Buff is a prefix of BuffRange. A StartsWith test on the
	/// shorter suffix would therefore match the longer names too.
	/// </summary>
	public const string PU_RANK_AnotherUserInfo_MissileDelay = "PU_RANK_AnotherUserInfo_MissileDelay";
	public const string PU_PB_LBL_RebirthStone = "PU_PB_LBL_RebirthStone";
	public const string PU_UI_LBL_Rank = "PU_UI_LBL_Rank";
	/// <summary>
	/// The PU_RW_LBL_ rank names are Rank1_100, Rank10Percent and RankOthers. The digits and
	/// underscore are part of each value. Nothing here computes a name from a rank number.
	/// </summary>
	public const string PU_RW_LBL_Rank1_100 = "PU_RW_LBL_Rank1_100";
	public const string PU_PB_LBL_SevenDayReward = "PU_PB_LBL_SevenDayReward";
	public const string PU_RANK_LBL_RankDesc = "PU_RANK_LBL_RankDesc";
	public const string PU_PB_LBL_PF_Coupon = "PU_PB_LBL_PF_Coupon";
	public const string PU_RANK_BTN_All = "PU_RANK_BTN_All";
	public const string PU_UI_TAB_Stage = "PU_UI_TAB_Stage";
	/// <summary>
	/// PU_PB_UG_ and PU_PB_EG_ each have Grade5 and Grade6 in both _TITLE and _DESC forms, giving
	/// eight separate strings mixed through the run. PU_PB_UG_Grade5_DESC opens the class, and this
	/// one follows further down.
	/// </summary>
	public const string PU_PB_UG_Grade5_TITLE = "PU_PB_UG_Grade5_TITLE";
	public const string PU_RANK_AnotherUserPVPInfo_FU = "PU_RANK_AnotherUserPVPInfo_FU";
	public const string PU_PB_LBL_SeasonBestStageRankReward = "PU_PB_LBL_SeasonBestStageRankReward";
	public const string PU_PB_LBL_CharGachaMileageCount = "PU_PB_LBL_CharGachaMileageCount";
	/// <summary>
	/// Besides the numbered grade forms, PU_PB_UG_ and PU_PB_EG_ also have plain _TITLE and _DESC
	/// names. PU_PB_UG_TITLE does not equal PU_PB_UG_Grade5_TITLE, so code that chooses between the
	/// grade form and the plain form needs both names.
	/// </summary>
	public const string PU_PB_UG_TITLE = "PU_PB_UG_TITLE";
	public const string PU_RANK_AnotherUserInfo_CampMastery = "PU_RANK_AnotherUserInfo_CampMastery";
	public const string PU_RANK_AnotherUserRaidInfo = "PU_RANK_AnotherUserRaidInfo";
	public const string PU_PB_LBL_PeriodTypeA_30 = "PU_PB_LBL_PeriodTypeA_30";
	public const string PU_UI_BTN_RaidInfo = "PU_UI_BTN_RaidInfo";
	public const string PU_RANK_AnotherUserInfo_Buff = "PU_RANK_AnotherUserInfo_Buff";
	public const string PU_PB_EG_Grade5_TITLE = "PU_PB_EG_Grade5_TITLE";
	public const string PU_PB_LBL_HonorShop = "PU_PB_LBL_HonorShop";
	public const string PU_PB_LBL_AttendPackageShop = "PU_PB_LBL_AttendPackageShop";
	public const string PU_PB_LBL_EquipShop = "PU_PB_LBL_EquipShop";
	public const string PU_PB_LBL_StageVIPReward = "PU_PB_LBL_StageVIPReward";
	public const string PU_UI_LBL_DungeonBoss = "PU_UI_LBL_DungeonBoss";
	public const string PU_DT_BTN_UnitTab = "PU_DT_BTN_UnitTab";
	public const string PU_RANK_AnotherUserPVPInfo_BU = "PU_RANK_AnotherUserPVPInfo_BU";
	public const string PU_RANK_LBL_SeasonEndTime = "PU_RANK_LBL_SeasonEndTime";
	public const string PU_PB_LBL_DailyMission = "PU_PB_LBL_DailyMission";
	public const string PU_PB_LBL_PF_VIP = "PU_PB_LBL_PF_VIP";
	public const string PU_RANK_AnotherUserInfo_Hp = "PU_RANK_AnotherUserInfo_Hp";
	/// <summary>
	/// PU_RANK_LBL_RankDesc and PU_RANK_LBL_TotalRankDesc are separate values. Neither begins with
	/// the other, but both end in RankDesc, so an EndsWith test would match both.
	/// </summary>
	public const string PU_RANK_LBL_TotalRankDesc = "PU_RANK_LBL_TotalRankDesc";
	public const string PU_PB_UG_Grade6_DESC = "PU_PB_UG_Grade6_DESC";
	public const string PU_PB_EG_TITLE = "PU_PB_EG_TITLE";
	public const string PU_RANK_AnotherUserInfo_Power = "PU_RANK_AnotherUserInfo_Power";
	/// <summary>
	/// The PU_RANK_TAB_ names are BestStage, Total, HonorAccu, StageAccu, Season and SoulAccu.
	/// Their suffixes overlap with unprefixed names lower in the class, such as HonorAccu and
	/// SoulAccu, but the full strings differ.
	/// </summary>
	public const string PU_RANK_TAB_Total = "PU_RANK_TAB_Total";
	public const string PU_PB_LBL_Error = "PU_PB_LBL_Error";
	public const string PU_PB_LBL_NotPost = "PU_PB_LBL_NotPost";
	public const string PU_RANK_TAB_HonorAccu = "PU_RANK_TAB_HonorAccu";
	public const string PU_RANK_AnotherUserInfo_Confirm = "PU_RANK_AnotherUserInfo_Confirm";
	public const string PU_UI_LBL_BestStage = "PU_UI_LBL_BestStage";
	public const string PU_AV_TITLE = "PU_AV_TITLE";
	public const string PU_UI_LBL_UserInfo = "PU_UI_LBL_UserInfo";
	public const string PU_PB_LBL_DailyMissionPoint = "PU_PB_LBL_DailyMissionPoint";
	public const string PU_PB_LBL_LevelPackageShop = "PU_PB_LBL_LevelPackageShop";
	public const string PU_UI_TAB_DungeonBoss = "PU_UI_TAB_DungeonBoss";
	public const string PU_PB_LBL_PF_Admin = "PU_PB_LBL_PF_Admin";
	public const string PU_RW_TITLE = "PU_RW_TITLE";
	public const string PU_PB_CF_BTN_Delete = "PU_PB_CF_BTN_Delete";
	public const string PU_UI_TAB_Camp = "PU_UI_TAB_Camp";
	public const string PU_RANK_AnotherUserInfo_Stats = "PU_RANK_AnotherUserInfo_Stats";
	public const string PU_PB_LBL_Update = "PU_PB_LBL_Update";
	public const string PU_UI_LBL_Raid = "PU_UI_LBL_Raid";
	public const string PU_PB_EG_Grade6_DESC = "PU_PB_EG_Grade6_DESC";
	public const string PU_UI_TITLE = "PU_UI_TITLE";
	public const string PU_PB_LBL_SeasonSoulAccuRankReward = "PU_PB_LBL_SeasonSoulAccuRankReward";
	/// <summary>
	/// PU_UI_LBL_LastRank and PU_UI_LBL_Rank are separate values. PU_UI_LBL_Rank also differs from
	/// PU_RANK_LBL_Rank, which has the same last segment under another prefix.
	/// </summary>
	public const string PU_UI_LBL_LastRank = "PU_UI_LBL_LastRank";
	public const string PU_UI_LBL_PvPWin = "PU_UI_LBL_PvPWin";
	public const string PU_PB_BTN_AllGet = "PU_PB_BTN_AllGet";
	public const string PU_PB_EG_Grade6_TITLE = "PU_PB_EG_Grade6_TITLE";
	public const string PU_RW_LBL_SoulAccu = "PU_RW_LBL_SoulAccu";
	public const string PU_PB_LBL_CharShop = "PU_PB_LBL_CharShop";
	public const string PU_RW_LBL_Rank10Percent = "PU_RW_LBL_Rank10Percent";
	public const string PU_RW_LBL_BestStage = "PU_RW_LBL_BestStage";
	public const string PU_PB_LBL_PeriodShop = "PU_PB_LBL_PeriodShop";
	public const string PU_PB_LBL_EventShop = "PU_PB_LBL_EventShop";
	public const string PU_UI_LBL_LastAttendTime = "PU_UI_LBL_LastAttendTime";
	public const string PU_PB_UG_DESC = "PU_PB_UG_DESC";
	public const string PU_PB_LBL_Unlimited = "PU_PB_LBL_Unlimited";
	public const string PU_RANK_BTN_SeasonReward = "PU_RANK_BTN_SeasonReward";
	public const string PU_US_BTN_ScenarioTab = "PU_US_BTN_ScenarioTab";
	public const string PU_IM_DESC = "PU_IM_DESC";
	public const string PU_PB_LBL_CivilWarReward = "PU_PB_LBL_CivilWarReward";
	/// <summary>
	/// PU_UI_TAB_ has Stage, DungeonBoss, Camp, PvP and Raid, and PU_UI_BTN_ has a matching …Info
	/// name for each of these five. The PU_UI_LBL_…Team names exist only for PvP, DungeonBoss,
	/// Stage and Raid.
	/// </summary>
	public const string PU_UI_TAB_PvP = "PU_UI_TAB_PvP";
	public const string PU_RANK_AnotherUserInfo_Camp = "PU_RANK_AnotherUserInfo_Camp";
	public const string PU_PB_EG_Grade5_DESC = "PU_PB_EG_Grade5_DESC";
	public const string PU_UI_LBL_UserLevel = "PU_UI_LBL_UserLevel";
	public const string PU_PB_LBL_PackageShopReward = "PU_PB_LBL_PackageShopReward";
	public const string PU_PB_LBL_PvPDailyReward = "PU_PB_LBL_PvPDailyReward";
	public const string PU_UI_BTN_DungeonBossInfo = "PU_UI_BTN_DungeonBossInfo";
	public const string PU_PB_LBL_DungeonVIPReward = "PU_PB_LBL_DungeonVIPReward";
	/// <summary>
	/// PU_US_ (UnitTab, ScenarioTab, Replay, TITLE) and PU_DT_ (UnitTab, EquipTab, TITLE) both have
	/// BTN_UnitTab. These are still two separate strings because the second segment differs.
	/// </summary>
	public const string PU_US_BTN_Replay = "PU_US_BTN_Replay";
	public const string PU_PB_LBL_StoryReward = "PU_PB_LBL_StoryReward";
	public const string PU_RANK_TITLE = "PU_RANK_TITLE";
	public const string PU_PB_LBL_MysteryShopPoint = "PU_PB_LBL_MysteryShopPoint";
	public const string PU_PB_CF_TITLE = "PU_PB_CF_TITLE";
	public const string PU_RANK_AnotherUserInfo_Campinfo = "PU_RANK_AnotherUserInfo_Campinfo";
	public const string PU_UI_LBL_PvP = "PU_UI_LBL_PvP";
	public const string PU_MSG_PB_PF_DESC = "PU_MSG_PB_PF_DESC";
	public const string PU_MSG_PB_RD_DESC = "PU_MSG_PB_RD_DESC";
	public const string PU_RW_LBL_Desc = "PU_RW_LBL_Desc";
	public const string PU_PB_TITLE = "PU_PB_TITLE";
	public const string PU_PB_LBL_Dungeon = "PU_PB_LBL_Dungeon";
	public const string PU_PB_LBL_PeriodTypeB_7 = "PU_PB_LBL_PeriodTypeB_7";
	public const string PU_PB_UG_Grade6_TITLE = "PU_PB_UG_Grade6_TITLE";
	public const string PU_UI_LBL_HonorAccu = "PU_UI_LBL_HonorAccu";
	public const string PU_PB_LBL_EquipCollectionReward = "PU_PB_LBL_EquipCollectionReward";
	public const string PU_RANK_TAB_StageAccu = "PU_RANK_TAB_StageAccu";
	public const string PU_PB_LBL_PostDesc = "PU_PB_LBL_PostDesc";
	public const string PU_UI_LBL_DungeonBossTeam = "PU_UI_LBL_DungeonBossTeam";
	public const string PU_UI_LBL_TeamInfo = "PU_UI_LBL_TeamInfo";
	public const string PU_PB_LBL_Default = "PU_PB_LBL_Default";
	public const string PU_PB_LBL_EquipMake = "PU_PB_LBL_EquipMake";
	public const string PU_PB_LBL_ContAttendReward = "PU_PB_LBL_ContAttendReward";
	public const string PU_PB_LBL_PackageShop = "PU_PB_LBL_PackageShop";
	/// <summary>
	/// There are just two PU_IM_ names, TITLE here and DESC declared earlier. Declaration order
	/// does not pair names; only the shared prefix does.
	/// </summary>
	public const string PU_IM_TITLE = "PU_IM_TITLE";
	public const string PU_PB_LBL_PF_OverGet = "PU_PB_LBL_PF_OverGet";
	public const string PU_RANK_BTN_Nearme = "PU_RANK_BTN_Nearme";
	public const string PU_PB_LBL_EquipGacha = "PU_PB_LBL_EquipGacha";
	public const string PU_RANK_BTN_UserInfo = "PU_RANK_BTN_UserInfo";
	public const string PU_DT_BTN_EquipTab = "PU_DT_BTN_EquipTab";
	public const string PU_DT_TITLE = "PU_DT_TITLE";
	public const string PU_RANK_TAB_Season = "PU_RANK_TAB_Season";
	public const string PU_RANK_AnotherUserInfo_BuffRange = "PU_RANK_AnotherUserInfo_BuffRange";
	public const string PU_RANK_TAB_SoulAccu = "PU_RANK_TAB_SoulAccu";
	public const string PU_UI_TAB_Raid = "PU_UI_TAB_Raid";
	public const string PU_MSG_PB_AD_DESC = "PU_MSG_PB_AD_DESC";
	public const string PU_RANK_LBL_Rank = "PU_RANK_LBL_Rank";
	public const string PU_PB_LBL_MysteryShop = "PU_PB_LBL_MysteryShop";
	public const string PU_UI_LBL_StageTeam = "PU_UI_LBL_StageTeam";
	public const string PU_PB_CF_LBL_Reward = "PU_PB_CF_LBL_Reward";
	public const string PU_PB_LBL_StageClearMission = "PU_PB_LBL_StageClearMission";
	public const string PU_PB_LBL_DailyReward = "PU_PB_LBL_DailyReward";
	public const string PU_PB_LBL_DungeonBoss = "PU_PB_LBL_DungeonBoss";
	public const string PU_US_TITLE = "PU_US_TITLE";
	public const string PU_UI_LBL_SoulAccu = "PU_UI_LBL_SoulAccu";
	public const string PU_PB_LBL_PeriodTypeB_30 = "PU_PB_LBL_PeriodTypeB_30";
	public const string PU_PB_LBL_TimeShop = "PU_PB_LBL_TimeShop";
	public const string PU_PB_LBL_PvPSeasonReward = "PU_PB_LBL_PvPSeasonReward";
	public const string PU_RW_LBL_RankOthers = "PU_RW_LBL_RankOthers";
	public const string PU_RANK_BTN_AnotherUserSTInfo = "PU_RANK_BTN_AnotherUserSTInfo";
	public const string PU_UI_BTN_PvPInfo = "PU_UI_BTN_PvPInfo";
	public const string PU_UI_BTN_CampInfo = "PU_UI_BTN_CampInfo";
	public const string PU_PB_LBL_AttendReward = "PU_PB_LBL_AttendReward";
	public const string PU_UI_LBL_RaidTeam = "PU_UI_LBL_RaidTeam";
	public const string PU_PB_EG_DESC = "PU_PB_EG_DESC";
	public const string PU_PB_LBL_ServerCheck = "PU_PB_LBL_ServerCheck";
	public const string PU_PB_LBL_EventShopMission = "PU_PB_LBL_EventShopMission";
	/// <summary>
	/// From here to the end of the PU_ run the second segments shift to RB, USER, VIP, CAMP, TS and
	/// STAS, again mixed together. Names such as PU_RB_LU_UserLevel and PU_USER_LBL_UserLevel share
	/// last segments but are distinct values.
	/// </summary>
	public const string PU_RB_LU_UserLevel = "PU_RB_LU_UserLevel";
	public const string PU_USER_TAB_Rebirth = "PU_USER_TAB_Rebirth";
	public const string PU_USER_BTN_EmblemChange = "PU_USER_BTN_EmblemChange";
	/// <summary>
	/// Seven names recur across several forms: Silver, Golddiamond, Emerald, Bronze, Sapphire,
	/// EnhanceBronze and Amethyst. All seven appear as PU_RB_LBL_ names, as PU_RB_RL_LBL_Reward
	/// names, and as unprefixed Stone…Accu names. The PU_RB_RT_LBL_ form appears only for Silver,
	/// Sapphire, Emerald and Bronze.
	/// </summary>
	public const string PU_RB_LBL_Silver = "PU_RB_LBL_Silver";
	public const string PU_RB_SL_LBL_Buff = "PU_RB_SL_LBL_Buff";
	public const string PU_RB_RT_LBL_RebirthStoneNone = "PU_RB_RT_LBL_RebirthStoneNone";
	/// <summary>
	/// The PU_RB_MO_ names have a _TITLE for Elite, Explore, PvP, CampMastery and MenuOpen. _DESC1
	/// and _DESC2 are declared for the first four only, so a name built from MenuOpen and DESC1
	/// would not equal any constant here.
	/// </summary>
	public const string PU_RB_MO_Elite_TITLE = "PU_RB_MO_Elite_TITLE";
	public const string PU_VIP_LBL_BattleAbility = "PU_VIP_LBL_BattleAbility";
	public const string PU_STAS_TITLE = "PU_STAS_TITLE";
	public const string PU_RB_RT_LBL_Silver = "PU_RB_RT_LBL_Silver";
	public const string PU_VIP_RD_LBL_DungeonMaterialPlus = "PU_VIP_RD_LBL_DungeonMaterialPlus";
	public const string PU_RB_RL_LBL_RewardInfo = "PU_RB_RL_LBL_RewardInfo";
	/// <summary>
	/// PU_USER_NN_ and PU_USER_NC_ are separate families, each with its own TITLE and InputDesc.
	/// PU_USER_NN_LBL_InputDesc and PU_USER_NC_LBL_InputDesc differ only in that one segment.
	/// </summary>
	public const string PU_USER_NN_TITLE = "PU_USER_NN_TITLE";
	public const string PU_RB_LBL_SoulGet = "PU_RB_LBL_SoulGet";
	public const string PU_USER_NC_LBL_ToName = "PU_USER_NC_LBL_ToName";
	public const string PU_USER_EC_INFO_TITLE = "PU_USER_EC_INFO_TITLE";
	public const string PU_USER_LBL_MountSkill = "PU_USER_LBL_MountSkill";
	public const string PU_RB_RL_LBL_Grade = "PU_RB_RL_LBL_Grade";
	/// <summary>
	/// VIP names split into PU_VIP_LBL_, PU_VIP_LVUP_, PU_VIP_INFO_ and PU_VIP_RD_. BattleAbility,
	/// StageAbility and DungeonAbility each appear under LBL, LVUP_LBL and RD_BTN, giving nine
	/// separate strings.
	/// </summary>
	public const string PU_VIP_LVUP_BTN_MAX = "PU_VIP_LVUP_BTN_MAX";
	public const string PU_RB_RT_LBL_UserLevel = "PU_RB_RT_LBL_UserLevel";
	public const string PU_USER_LBL_OfflineSpeed = "PU_USER_LBL_OfflineSpeed";
	public const string PU_USER_LBL_BestProgressStage = "PU_USER_LBL_BestProgressStage";
	public const string PU_VIP_RD_LBL_DailyCash = "PU_VIP_RD_LBL_DailyCash";
	public const string PU_USER_LBL_PhyatkChar = "PU_USER_LBL_PhyatkChar";
	public const string PU_VIP_INFO_LBL_AbilityGetDesc = "PU_VIP_INFO_LBL_AbilityGetDesc";
	public const string PU_VIP_RD_LBL_DailyHonor = "PU_VIP_RD_LBL_DailyHonor";
	public const string PU_VIP_LVUP_LBL_BattleAbility = "PU_VIP_LVUP_LBL_BattleAbility";
	public const string PU_VIP_RD_TITLE = "PU_VIP_RD_TITLE";
	public const string PU_VIP_INFO_TITLE = "PU_VIP_INFO_TITLE";
	public const string PU_RB_LBL_Golddiamond = "PU_RB_LBL_Golddiamond";
	public const string PU_CAMP_BTN_CancelEdit = "PU_CAMP_BTN_CancelEdit";
	public const string PU_VIP_RD_LBL_RebirthStartFloorPlus = "PU_VIP_RD_LBL_RebirthStartFloorPlus";
	public const string PU_USER_LBL_MagatkChar = "PU_USER_LBL_MagatkChar";
	public const string PU_USER_BTN_SkillChange = "PU_USER_BTN_SkillChange";
	/// <summary>
	/// The PU_TS_INFO_LBL_OpenType_ family has many suffixes spread across this part of the run.
	/// ArcheologyExp is a prefix of ArcheologyExpCount and ArcheologyExpUse, so a StartsWith test
	/// on the shortest would match all three. PU_MSG_TS_INFO_LBL_OpenType_Noice starts with PU_MSG
	/// rather than PU_TS, so it falls outside a PU_TS_ test.
	/// </summary>
	public const string PU_TS_INFO_LBL_OpenType_PvPWin = "PU_TS_INFO_LBL_OpenType_PvPWin";
	public const string PU_VIP_RD_LBL_QuestOpenGoldPlus = "PU_VIP_RD_LBL_QuestOpenGoldPlus";
	public const string PU_RB_RT_LBL_RebirthComplete = "PU_RB_RT_LBL_RebirthComplete";
	public const string PU_VIP_LVUP_LBL_ToLv = "PU_VIP_LVUP_LBL_ToLv";
	public const string PU_RB_LBL_SoulInfo = "PU_RB_LBL_SoulInfo";
	public const string PU_RB_RL_LBL_RewardAmethyst = "PU_RB_RL_LBL_RewardAmethyst";
	/// <summary>
	/// PU_CAMP_DESC_Points is a prefix of PU_CAMP_DESC_PointsToLearnSM_Enough and
	/// PU_CAMP_DESC_PointsToLearnSM_NotEnough. Those two also share everything up to their final
	/// word. Only an exact comparison tells the three apart.
	/// </summary>
	public const string PU_CAMP_DESC_Points = "PU_CAMP_DESC_Points";
	public const string PU_RB_RL_LBL_RewardGolddiamond = "PU_RB_RL_LBL_RewardGolddiamond";
	public const string PU_USER_BTN_NameChange = "PU_USER_BTN_NameChange";
	public const string PU_RB_RL_LBL_RewardSapphire = "PU_RB_RL_LBL_RewardSapphire";
	public const string PU_CAMP_LBL_MissileTitle = "PU_CAMP_LBL_MissileTitle";
	public const string PU_RB_BTN_DoubleGet = "PU_RB_BTN_DoubleGet";
	public const string PU_CAMP_BTN_QuickEdit = "PU_CAMP_BTN_QuickEdit";
	public const string PU_USER_LBL_UserLevel = "PU_USER_LBL_UserLevel";
	public const string PU_USER_NC_LBL_ChangeName = "PU_USER_NC_LBL_ChangeName";
	public const string PU_RB_BS_TITLE = "PU_RB_BS_TITLE";
	public const string PU_VIP_LBL_AbilityCount = "PU_VIP_LBL_AbilityCount";
	/// <summary>
	/// PU_RB_DESC_RebirthLEVEL1, LEVEL2 and LEVEL3 are declared out of order (3, then 1, then 2).
	/// Order has no effect, and the digit is part of each value.
	/// </summary>
	public const string PU_RB_DESC_RebirthLEVEL3 = "PU_RB_DESC_RebirthLEVEL3";
	public const string PU_TS_LBL_Reward = "PU_TS_LBL_Reward";
	public const string PU_CAMP_TAB_Support = "PU_CAMP_TAB_Support";
	public const string PU_RB_RL_LBL_RewardBronze = "PU_RB_RL_LBL_RewardBronze";
	public const string PU_USER_TITLE = "PU_USER_TITLE";
	public const string PU_TS_INFO_LBL_OpenType_CharTranscend = "PU_TS_INFO_LBL_OpenType_CharTranscend";
	public const string PU_RB_LBL_Emerald = "PU_RB_LBL_Emerald";
	public const string PU_USER_LBL_SoulAccu = "PU_USER_LBL_SoulAccu";
	public const string PU_USER_LBL_OfflineBestStage = "PU_USER_LBL_OfflineBestStage";
	public const string PU_VIP_LVUP_LBL_NextLvPoint = "PU_VIP_LVUP_LBL_NextLvPoint";
	public const string PU_VIP_RD_LBL_RebirthSoulPlus = "PU_VIP_RD_LBL_RebirthSoulPlus";
	public const string PU_CAMP_TAB_Camp = "PU_CAMP_TAB_Camp";
	public const string PU_VIP_RD_LBL_OfflineSpeedPlus = "PU_VIP_RD_LBL_OfflineSpeedPlus";
	public const string PU_RB_DESC_RebirthLEVEL1 = "PU_RB_DESC_RebirthLEVEL1";
	public const string PU_RB_LBL_None = "PU_RB_LBL_None";
	public const string PU_RB_RT_LBL_RebirthCount = "PU_RB_RT_LBL_RebirthCount";
	public const string PU_RB_BS_DESC = "PU_RB_BS_DESC";
	public const string PU_USER_EC_LBL_NoHasEmblem = "PU_USER_EC_LBL_NoHasEmblem";
	public const string PU_TS_LBL_RewardGet = "PU_TS_LBL_RewardGet";
	public const string PU_VIP_RD_LBL_QuestAutoCashDiscountPlus = "PU_VIP_RD_LBL_QuestAutoCashDiscountPlus";
	public const string PU_CAMP_DESC_Consume = "PU_CAMP_DESC_Consume";
	public const string PU_RB_LBL_Bronze = "PU_RB_LBL_Bronze";
	public const string PU_TS_INFO_LBL_OpenType_NoGet = "PU_TS_INFO_LBL_OpenType_NoGet";
	/// <summary>
	/// The value PU_CAMP_LBL_atk ends in lowercase atk, while the closing run declares Atk and
	/// PhyAtk with capitals. Ordinal comparison is case-sensitive, so atk and Atk never match.
	/// </summary>
	public const string PU_CAMP_LBL_atk = "PU_CAMP_LBL_atk";
	public const string PU_USER_LBL_BestLv = "PU_USER_LBL_BestLv";
	public const string PU_RB_RL_LBL_RewardEmerald = "PU_RB_RL_LBL_RewardEmerald";
	public const string PU_CAMP_INFO_TITLE_Special = "PU_CAMP_INFO_TITLE_Special";
	public const string PU_TS_INFO_LBL_OpenType_VIPPoint = "PU_TS_INFO_LBL_OpenType_VIPPoint";
	public const string PU_RB_MO_CampMastery_DESC1 = "PU_RB_MO_CampMastery_DESC1";
	public const string PU_STAS_TAB_StageBuff = "PU_STAS_TAB_StageBuff";
	public const string PU_USER_TAB_User = "PU_USER_TAB_User";
	public const string PU_VIP_INFO_LBL_AbilityGetInfo = "PU_VIP_INFO_LBL_AbilityGetInfo";
	public const string PU_RB_LU_TITLE = "PU_RB_LU_TITLE";
	public const string PU_RB_TG_DESC_Sub = "PU_RB_TG_DESC_Sub";
	public const string PU_VIP_RD_LBL_RaidTicketChargeTimePlus = "PU_VIP_RD_LBL_RaidTicketChargeTimePlus";
	public const string PU_RB_RT_LBL_Sapphire = "PU_RB_RT_LBL_Sapphire";
	public const string PU_CAMP_LBL_Bullet = "PU_CAMP_LBL_Bullet";
	public const string PU_TS_BTN_RewardValue = "PU_TS_BTN_RewardValue";
	public const string PU_RB_MO_Explore_TITLE = "PU_RB_MO_Explore_TITLE";
	public const string PU_RB_RL_LBL_RewardSilver = "PU_RB_RL_LBL_RewardSilver";
	public const string PU_RB_RL_LBL_RewardEnhanceBronze = "PU_RB_RL_LBL_RewardEnhanceBronze";
	public const string PU_CAMP_TAB_Missile = "PU_CAMP_TAB_Missile";
	public const string PU_TS_INFO_TITLE = "PU_TS_INFO_TITLE";
	public const string PU_RB_LBL_RebirthDesc = "PU_RB_LBL_RebirthDesc";
	public const string PU_VIP_LVUP_LBL_AbilityCount = "PU_VIP_LVUP_LBL_AbilityCount";
	public const string PU_USER_LBL_HourStage = "PU_USER_LBL_HourStage";
	public const string PU_STAS_TAB_RaidBuff = "PU_STAS_TAB_RaidBuff";
	public const string PU_TS_INFO_LBL_OpenType_PremiumShop = "PU_TS_INFO_LBL_OpenType_PremiumShop";
	public const string PU_USER_LBL_BestStage = "PU_USER_LBL_BestStage";
	public const string PU_VIP_RD_LBL_AbilityUse = "PU_VIP_RD_LBL_AbilityUse";
	public const string PU_TS_INFO_LBL_OpenType_Stage = "PU_TS_INFO_LBL_OpenType_Stage";
	public const string PU_VIP_RD_BTN_StageAbility = "PU_VIP_RD_BTN_StageAbility";
	public const string PU_USER_NC_BTN_Edit = "PU_USER_NC_BTN_Edit";
	/// <summary>
	/// PU_MSG_USER_SC_DESC_NoSlot sits in the PU_MSG_ group, not the PU_USER_SC_ group, even though
	/// it shares the USER_SC segment. A PU_USER_ prefix test does not match it.
	/// </summary>
	public const string PU_MSG_USER_SC_DESC_NoSlot = "PU_MSG_USER_SC_DESC_NoSlot";
	public const string PU_RB_MO_Elite_DESC1 = "PU_RB_MO_Elite_DESC1";
	public const string PU_RB_MO_PvP_TITLE = "PU_RB_MO_PvP_TITLE";
	public const string PU_CAMP_LBL_BuffRange = "PU_CAMP_LBL_BuffRange";
	public const string PU_RB_SL_TITLE = "PU_RB_SL_TITLE";
	public const string PU_RB_LBL_RebirthStoneDesc = "PU_RB_LBL_RebirthStoneDesc";
	public const string PU_USER_PC_TITLE = "PU_USER_PC_TITLE";
	/// <summary>
	/// PU_CAMP_DESC_Special_1 to _4 are declared out of order, with _3 here and the others further
	/// down. The unnumbered PU_CAMP_DESC_Special is a fifth value and a prefix of all four.
	/// </summary>
	public const string PU_CAMP_DESC_Special_3 = "PU_CAMP_DESC_Special_3";
	public const string PU_USER_NC_TITLE = "PU_USER_NC_TITLE";
	public const string PU_STAS_TAB_PvPBuff = "PU_STAS_TAB_PvPBuff";
	public const string PU_VIP_RD_LBL_DailyToken = "PU_VIP_RD_LBL_DailyToken";
	public const string PU_USER_NN_BTN_Done = "PU_USER_NN_BTN_Done";
	public const string PU_TS_INFO_LBL_OpenType_CharEvolve = "PU_TS_INFO_LBL_OpenType_CharEvolve";
	public const string PU_VIP_LBL_MAX = "PU_VIP_LBL_MAX";
	public const string PU_RB_TG_DESC_Main = "PU_RB_TG_DESC_Main";
	public const string PU_TS_INFO_LBL_OpenType_DungeonExplore = "PU_TS_INFO_LBL_OpenType_DungeonExplore";
	public const string PU_CAMP_DESC_Total = "PU_CAMP_DESC_Total";
	public const string PU_CAMP_LBL_Point = "PU_CAMP_LBL_Point";
	public const string PU_RB_LU_DESC = "PU_RB_LU_DESC";
	public const string PU_VIP_LVUP_TITLE = "PU_VIP_LVUP_TITLE";
	/// <summary>
	/// This name begins with PU_MSG_ and then repeats the TS_INFO_LBL_OpenType_ pattern, so it
	/// equals none of the PU_TS_INFO_LBL_OpenType_ values.
	/// </summary>
	public const string PU_MSG_TS_INFO_LBL_OpenType_Noice = "PU_MSG_TS_INFO_LBL_OpenType_Noice";
	public const string PU_TS_BTN_Reward = "PU_TS_BTN_Reward";
	public const string PU_VIP_RD_LBL_DungeonCompleteTimePlus = "PU_VIP_RD_LBL_DungeonCompleteTimePlus";
	public const string PU_RB_LBL_Sapphire = "PU_RB_LBL_Sapphire";
	public const string PU_RB_MO_PvP_DESC1 = "PU_RB_MO_PvP_DESC1";
	public const string PU_USER_EC_LBL_ChangeDesc = "PU_USER_EC_LBL_ChangeDesc";
	public const string PU_USER_LBL_UserName = "PU_USER_LBL_UserName";
	public const string PU_TS_INFO_LBL_OpenType_Soul = "PU_TS_INFO_LBL_OpenType_Soul";
	public const string PU_RB_RT_LBL_RebirthStoneGet = "PU_RB_RT_LBL_RebirthStoneGet";
	public const string PU_CAMP_DESC_Special = "PU_CAMP_DESC_Special";
	public const string PU_RB_LBL_Current = "PU_RB_LBL_Current";
	public const string PU_RB_RL_LBL_Stage = "PU_RB_RL_LBL_Stage";
	public const string PU_USER_LBL_OfflineSpeedBuff = "PU_USER_LBL_OfflineSpeedBuff";
	public const string PU_USER_TAB_Treasure = "PU_USER_TAB_Treasure";
	public const string PU_VIP_RD_LBL_PvPTicketChargeTimePlus = "PU_VIP_RD_LBL_PvPTicketChargeTimePlus";
	public const string PU_USER_PC_LBL_Sort = "PU_USER_PC_LBL_Sort";
	public const string PU_STAS_TAB_User = "PU_STAS_TAB_User";
	public const string PU_RB_MO_PvP_DESC2 = "PU_RB_MO_PvP_DESC2";
	public const string PU_CAMP_DESC_MasteryMAX = "PU_CAMP_DESC_MasteryMAX";
	public const string PU_RB_MO_CampMastery_DESC2 = "PU_RB_MO_CampMastery_DESC2";
	public const string PU_TS_TITLE = "PU_TS_TITLE";
	public const string PU_CAMP_DESC_PointsToLearnSM_Enough = "PU_CAMP_DESC_PointsToLearnSM_Enough";
	public const string PU_VIP_LBL_DungeonAbility = "PU_VIP_LBL_DungeonAbility";
	public const string PU_RB_LBL_Next = "PU_RB_LBL_Next";
	public const string PU_VIP_LVUP_LBL_StageAbility = "PU_VIP_LVUP_LBL_StageAbility";
	/// <summary>
	/// PU_USER_SC_BTN_SkillMount and PU_USER_SC_BTN_SkillUnmount are separate values, and neither
	/// is a prefix of the other. The other PU_USER_SC_ names are SkillOpenLv, SkillSelect and
	/// TITLE.
	/// </summary>
	public const string PU_USER_SC_BTN_SkillMount = "PU_USER_SC_BTN_SkillMount";
	public const string PU_CAMP_ED_LBL_Remain = "PU_CAMP_ED_LBL_Remain";
	public const string PU_RB_TITLE = "PU_RB_TITLE";
	public const string PU_CAMP_BTN_EditDone = "PU_CAMP_BTN_EditDone";
	public const string PU_VIP_LVUP_LBL_NextLv = "PU_VIP_LVUP_LBL_NextLv";
	public const string PU_RB_MO_MenuOpen_TITLE = "PU_RB_MO_MenuOpen_TITLE";
	public const string PU_VIP_RD_LBL_EventShopDiscountPlus = "PU_VIP_RD_LBL_EventShopDiscountPlus";
	public const string PU_VIP_LBL_AbilityDesc = "PU_VIP_LBL_AbilityDesc";
	public const string PU_RB_RT_LBL_SoulAccu = "PU_RB_RT_LBL_SoulAccu";
	public const string PU_VIP_RD_LBL_QuestCompleteTimePlus = "PU_VIP_RD_LBL_QuestCompleteTimePlus";
	public const string PU_VIP_RD_LBL_DungeonBossTicketChargeTimePlus = "PU_VIP_RD_LBL_DungeonBossTicketChargeTimePlus";
	public const string PU_VIP_LVUP_LBL_AbilityUse = "PU_VIP_LVUP_LBL_AbilityUse";
	public const string PU_TS_INFO_LBL_OpenType_MaxLv = "PU_TS_INFO_LBL_OpenType_MaxLv";
	public const string PU_RB_MO_Elite_DESC2 = "PU_RB_MO_Elite_DESC2";
	public const string PU_TS_INFO_LBL_OpenType_CharGacha = "PU_TS_INFO_LBL_OpenType_CharGacha";
	public const string PU_CAMP_LBL_CampTitle = "PU_CAMP_LBL_CampTitle";
	public const string PU_CAMP_RESET_TITLE = "PU_CAMP_RESET_TITLE";
	public const string PU_MSG_USER_NS_DESC = "PU_MSG_USER_NS_DESC";
	public const string PU_RB_RT_LBL_Emerald = "PU_RB_RT_LBL_Emerald";
	public const string PU_USER_LBL_OfflineStage = "PU_USER_LBL_OfflineStage";
	public const string PU_USER_EC_LBL_HasEmblem = "PU_USER_EC_LBL_HasEmblem";
	public const string PU_USER_SC_LBL_SkillOpenLv = "PU_USER_SC_LBL_SkillOpenLv";
	public const string PU_VIP_TITLE = "PU_VIP_TITLE";
	/// <summary>
	/// The PU_STAS_TAB_ names are StageBuff, RaidBuff, PvPBuff, User, NormalBuff and
	/// DungeonBossBuff, with PU_STAS_TITLE separate. PU_USER_TAB_STAS is a different value that
	/// ends in STAS.
	/// </summary>
	public const string PU_STAS_TAB_NormalBuff = "PU_STAS_TAB_NormalBuff";
	public const string PU_RB_LBL_EnhanceBronze = "PU_RB_LBL_EnhanceBronze";
	public const string PU_RB_LBL_RebirthStoneGet = "PU_RB_LBL_RebirthStoneGet";
	public const string PU_RB_BS_LBL_Stage = "PU_RB_BS_LBL_Stage";
	public const string PU_VIP_RD_LBL_GameSpeedPlus = "PU_VIP_RD_LBL_GameSpeedPlus";
	public const string PU_VIP_INFO_LBL_AbilityGet = "PU_VIP_INFO_LBL_AbilityGet";
	/// <summary>
	/// PU_VIP_RD_LBL_DailyCharGradeFixTicket6 and PU_VIP_RD_LBL_DailyEquipGradeFixTicket6 end in
	/// the digit 6 as part of the value. No other-numbered form is declared.
	/// </summary>
	public const string PU_VIP_RD_LBL_DailyCharGradeFixTicket6 = "PU_VIP_RD_LBL_DailyCharGradeFixTicket6";
	public const string PU_TS_LBL_TreasureCount = "PU_TS_LBL_TreasureCount";
	public const string PU_MSG_RB_NR_DESC = "PU_MSG_RB_NR_DESC";
	public const string PU_USER_SC_LBL_SkillSelect = "PU_USER_SC_LBL_SkillSelect";
	public const string PU_CAMP_BTN_ResetFreeCount = "PU_CAMP_BTN_ResetFreeCount";
	public const string PU_VIP_RD_LBL_DailyCharGachaTicket = "PU_VIP_RD_LBL_DailyCharGachaTicket";
	public const string PU_USER_LBL_Total = "PU_USER_LBL_Total";
	public const string PU_TS_INFO_LBL_OpenType_MysteryShop = "PU_TS_INFO_LBL_OpenType_MysteryShop";
	public const string PU_CAMP_LBL_CoolTime = "PU_CAMP_LBL_CoolTime";
	public const string PU_VIP_LVUP_LBL_AbilityUseDesc = "PU_VIP_LVUP_LBL_AbilityUseDesc";
	public const string PU_CAMP_DESC_PointsToLearnSM_NotEnough = "PU_CAMP_DESC_PointsToLearnSM_NotEnough";
	public const string PU_RB_BTN_Rebirth = "PU_RB_BTN_Rebirth";
	public const string PU_RB_LBL_Stage = "PU_RB_LBL_Stage";
	public const string PU_RB_DESC_RebirthLEVEL2 = "PU_RB_DESC_RebirthLEVEL2";
	public const string PU_RB_SG_DESC = "PU_RB_SG_DESC";
	public const string PU_USER_EC_TITLE = "PU_USER_EC_TITLE";
	public const string PU_STAS_TAB_DungeonBossBuff = "PU_STAS_TAB_DungeonBossBuff";
	public const string PU_CAMP_TITLE = "PU_CAMP_TITLE";
	public const string PU_TS_RL_LBL_TreasureCount = "PU_TS_RL_LBL_TreasureCount";
	public const string PU_TS_INFO_LBL_OpenType_PvPGroup = "PU_TS_INFO_LBL_OpenType_PvPGroup";
	public const string PU_VIP_RD_LBL_StageJump = "PU_VIP_RD_LBL_StageJump";
	public const string PU_VIP_LVUP_LBL_DungeonAbility = "PU_VIP_LVUP_LBL_DungeonAbility";
	public const string PU_VIP_RD_LBL_DailyEquipGradeFixTicket6 = "PU_VIP_RD_LBL_DailyEquipGradeFixTicket6";
	public const string PU_RB_RT_LBL_RebirthStoneResult = "PU_RB_RT_LBL_RebirthStoneResult";
	public const string PU_VIP_RD_BTN_DungeonAbility = "PU_VIP_RD_BTN_DungeonAbility";
	public const string PU_USER_SC_BTN_SkillUnmount = "PU_USER_SC_BTN_SkillUnmount";
	public const string PU_TS_INFO_LBL_OpenType_Ad = "PU_TS_INFO_LBL_OpenType_Ad";
	public const string PU_USER_PC_LBL_NoEvolveChar = "PU_USER_PC_LBL_NoEvolveChar";
	public const string PU_USER_EC_LBL_UseEmblem = "PU_USER_EC_LBL_UseEmblem";
	public const string PU_RB_MO_Explore_DESC1 = "PU_RB_MO_Explore_DESC1";
	public const string PU_RB_MO_Explore_DESC2 = "PU_RB_MO_Explore_DESC2";
	public const string PU_TS_RL_TITLE = "PU_TS_RL_TITLE";
	public const string PU_USER_TAB_STAS = "PU_USER_TAB_STAS";
	public const string PU_TS_INFO_LBL_OpenType_ArcheologyExpCount = "PU_TS_INFO_LBL_OpenType_ArcheologyExpCount";
	public const string PU_CAMP_LBL_Hp = "PU_CAMP_LBL_Hp";
	public const string PU_USER_NC_LBL_InputDesc = "PU_USER_NC_LBL_InputDesc";
	public const string PU_USER_SC_TITLE = "PU_USER_SC_TITLE";
	public const string PU_CAMP_ED_Ok = "PU_CAMP_ED_Ok";
	public const string PU_CAMP_BTN_NormalEdit = "PU_CAMP_BTN_NormalEdit";
	public const string PU_TS_RL_LBL_RewardDesc = "PU_TS_RL_LBL_RewardDesc";
	public const string PU_USER_EC_INFO_BTN_Change = "PU_USER_EC_INFO_BTN_Change";
	public const string PU_RB_SG_TITLE = "PU_RB_SG_TITLE";
	/// <summary>
	/// The PU_CAMP_ED_ names are Remain, Ok, PU_Apply and TITLE. In this value PU_ appears a second
	/// time inside the string, so splitting it on underscores gives more parts than its neighbours
	/// do.
	/// </summary>
	public const string PU_CAMP_ED_PU_Apply = "PU_CAMP_ED_PU_Apply";
	public const string PU_USER_LBL_MinuteStage = "PU_USER_LBL_MinuteStage";
	public const string PU_RB_TG_TITLE = "PU_RB_TG_TITLE";
	public const string PU_TS_INFO_LBL_OpenType_ArcheologyExpUse = "PU_TS_INFO_LBL_OpenType_ArcheologyExpUse";
	public const string PU_CAMP_LBL_SupportTitle = "PU_CAMP_LBL_SupportTitle";
	public const string PU_TS_INFO_LBL_OpenType_Rebirth = "PU_TS_INFO_LBL_OpenType_Rebirth";
	public const string PU_USER_BTN_ProfileChange = "PU_USER_BTN_ProfileChange";
	public const string PU_RB_LBL_CurrentStage = "PU_RB_LBL_CurrentStage";
	public const string PU_RB_LBL_RebirthStone = "PU_RB_LBL_RebirthStone";
	public const string PU_CAMP_TAB_All = "PU_CAMP_TAB_All";
	public const string PU_TS_INFO_LBL_GetCondition = "PU_TS_INFO_LBL_GetCondition";
	public const string PU_MSG_USER_NN_DESC = "PU_MSG_USER_NN_DESC";
	public const string PU_USER_NN_LBL_InputDesc = "PU_USER_NN_LBL_InputDesc";
	public const string PU_CAMP_INFO_TITLE_Normal = "PU_CAMP_INFO_TITLE_Normal";
	public const string PU_RB_RL_TITLE = "PU_RB_RL_TITLE";
	public const string PU_TS_INFO_LBL_Buff = "PU_TS_INFO_LBL_Buff";
	public const string PU_CAMP_RESET_DESC = "PU_CAMP_RESET_DESC";
	public const string PU_CAMP_INFO_TITLE = "PU_CAMP_INFO_TITLE";
	public const string PU_USER_LBL_OnlineBestStage = "PU_USER_LBL_OnlineBestStage";
	public const string PU_RB_LBL_StageSoulGet = "PU_RB_LBL_StageSoulGet";
	/// <summary>
	/// The PU_CAMP_BTN_ reset names are ResetFree, ResetFreeCount and ResetCash. ResetFree is a
	/// prefix of ResetFreeCount, so only an exact comparison separates them.
	/// </summary>
	public const string PU_CAMP_BTN_ResetCash = "PU_CAMP_BTN_ResetCash";
	public const string PU_TS_INFO_LBL_OpenType_EquipGacha = "PU_TS_INFO_LBL_OpenType_EquipGacha";
	public const string PU_RB_RT_LBL_BestStage = "PU_RB_RT_LBL_BestStage";
	public const string PU_RB_RT_LBL_Bronze = "PU_RB_RT_LBL_Bronze";
	public const string PU_RB_SL_LBL_Stage = "PU_RB_SL_LBL_Stage";
	public const string PU_VIP_RD_LBL_DailyEquipGachaTicket = "PU_VIP_RD_LBL_DailyEquipGachaTicket";
	public const string PU_VIP_RD_LBL_DailyDungeonAutoTicket = "PU_VIP_RD_LBL_DailyDungeonAutoTicket";
	public const string PU_USER_PC_LBL_NotList = "PU_USER_PC_LBL_NotList";
	public const string PU_USER_LBL_RebirthAccu = "PU_USER_LBL_RebirthAccu";
	public const string PU_RB_LBL_Prev = "PU_RB_LBL_Prev";
	public const string PU_RB_BTN_RebirthStoneInfo = "PU_RB_BTN_RebirthStoneInfo";
	public const string PU_TS_LBL_TreasureList = "PU_TS_LBL_TreasureList";
	public const string PU_RB_BTN_GetList = "PU_RB_BTN_GetList";
	public const string PU_RB_MO_CampMastery_TITLE = "PU_RB_MO_CampMastery_TITLE";
	public const string PU_RB_RT_LBL_RebirthAccu = "PU_RB_RT_LBL_RebirthAccu";
	public const string PU_CAMP_BTN_ResetFree = "PU_CAMP_BTN_ResetFree";
	public const string PU_USER_PC_LBL_ChangeDesc = "PU_USER_PC_LBL_ChangeDesc";
	public const string PU_RB_RT_LBL_SoulGet = "PU_RB_RT_LBL_SoulGet";
	/// <summary>
	/// The PU_USER_TAB_ names are Rebirth, User, Treasure, STAS, VIP and Camp. Each differs from
	/// the similarly suffixed PU_CAMP_TAB_ and PU_STAS_TAB_ names.
	/// </summary>
	public const string PU_USER_TAB_VIP = "PU_USER_TAB_VIP";
	public const string PU_TS_LBL_AllRewardGet = "PU_TS_LBL_AllRewardGet";
	public const string PU_RB_SL_LBL_Total = "PU_RB_SL_LBL_Total";
	public const string PU_TS_INFO_LBL_OpenType_Honor = "PU_TS_INFO_LBL_OpenType_Honor";
	public const string PU_USER_LBL_BestEnhance = "PU_USER_LBL_BestEnhance";
	public const string PU_USER_TAB_Camp = "PU_USER_TAB_Camp";
	public const string PU_CAMP_DESC_Special_1 = "PU_CAMP_DESC_Special_1";
	public const string PU_CAMP_DESC_Special_2 = "PU_CAMP_DESC_Special_2";
	public const string PU_TS_INFO_LBL_OpenType_DailyMission = "PU_TS_INFO_LBL_OpenType_DailyMission";
	public const string PU_CAMP_DESC_Special_4 = "PU_CAMP_DESC_Special_4";
	public const string PU_VIP_LBL_StageAbility = "PU_VIP_LBL_StageAbility";
	public const string PU_TS_INFO_LBL_OpenType_ArcheologyExp = "PU_TS_INFO_LBL_OpenType_ArcheologyExp";
	public const string PU_CAMP_ED_TITLE = "PU_CAMP_ED_TITLE";
	public const string PU_RB_SL_LBL_Default = "PU_RB_SL_LBL_Default";
	public const string PU_MSG_RB_NR_TITLE = "PU_MSG_RB_NR_TITLE";
	public const string PU_USER_LBL_OfflineStageDesc = "PU_USER_LBL_OfflineStageDesc";
	public const string PU_VIP_RD_BTN_BattleAbility = "PU_VIP_RD_BTN_BattleAbility";
	public const string PU_RB_LBL_Amethyst = "PU_RB_LBL_Amethyst";
	/// <summary>
	/// From here to StoneAmethystAccu the names have no prefix. Many of them are also the last
	/// segment of PU_ names: SoulAccu, for example, also ends PU_UI_LBL_SoulAccu,
	/// PU_USER_LBL_SoulAccu, PU_RB_RT_LBL_SoulAccu, PU_RANK_TAB_SoulAccu and PU_RW_LBL_SoulAccu.
	/// Each full string is still distinct.
	/// </summary>
	public const string StageClearAccu = "StageClearAccu";
	public const string BossTokenAccu = "BossTokenAccu";
	public const string StageJump = "StageJump";
	public const string QuestGoldGet = "QuestGoldGet";
	public const string SoulAccu = "SoulAccu";
	/// <summary>
	/// DungeonCompleteTimeA, B and C are separate values. A is declared well below B and C, which
	/// has no effect. The letter is part of each value.
	/// </summary>
	public const string DungeonCompleteTimeB = "DungeonCompleteTimeB";
	public const string DungeonCompleteTimeC = "DungeonCompleteTimeC";
	public const string AttendAccu = "AttendAccu";
	public const string PlayTimeAccu = "PlayTimeAccu";
	public const string OrbAccu = "OrbAccu";
	public const string EquipAccu = "EquipAccu";
	public const string EquipGachaAccu = "EquipGachaAccu";
	public const string StoneEnhanceBronzeAccu = "StoneEnhanceBronzeAccu";
	public const string CharGachaAccu = "CharGachaAccu";
	public const string NormalPowderAccu = "NormalPowderAccu";
	public const string RebirthAccu = "RebirthAccu";
	public const string VIPPointAccu = "VIPPointAccu";
	public const string RebirthStartFloor = "RebirthStartFloor";
	public const string PvPBattleAccu = "PvPBattleAccu";
	public const string StoneGolddiamondAccu = "StoneGolddiamondAccu";
	public const string UserSkillTime = "UserSkillTime";
	public const string DailyMissionClearAccu = "DailyMissionClearAccu";
	public const string CashAccu = "CashAccu";
	public const string DailyMissionPointAccu = "DailyMissionPointAccu";
	public const string HonorAccu = "HonorAccu";
	public const string ArcheologyExpAccu = "ArcheologyExpAccu";
	public const string SpecialPowderAccu = "SpecialPowderAccu";
	public const string GameSpeed = "GameSpeed";
	public const string QuestLvUpGold = "QuestLvUpGold";
	public const string OfflineSpeed = "OfflineSpeed";
	public const string PvPWinAccu = "PvPWinAccu";
	public const string ChestGoldGet = "ChestGoldGet";
	public const string BestStage = "BestStage";
	public const string LegendPowderAccu = "LegendPowderAccu";
	public const string StoneSilverAccu = "StoneSilverAccu";
	public const string CharLvUpGold = "CharLvUpGold";
	/// <summary>
	/// DungeonMaterialA, B and C are three separate strings. Nothing here maps a letter to one of
	/// them.
	/// </summary>
	public const string DungeonMaterialA = "DungeonMaterialA";
	public const string DungeonMaterialB = "DungeonMaterialB";
	public const string DungeonMaterialC = "DungeonMaterialC";
	public const string QuestCompleteTime = "QuestCompleteTime";
	public const string RebirthSoul = "RebirthSoul";
	public const string PvPBestSeriseWin = "PvPBestSeriseWin";
	public const string DungeonClearAccu = "DungeonClearAccu";
	/// <summary>
	/// MatAccu1 to MatAccu6 are six separate strings whose trailing digit is part of the value. A
	/// name with any other digit would match none of them.
	/// </summary>
	public const string MatAccu1 = "MatAccu1";
	public const string MatAccu2 = "MatAccu2";
	public const string MatAccu3 = "MatAccu3";
	public const string MatAccu4 = "MatAccu4";
	public const string MatAccu5 = "MatAccu5";
	public const string MatAccu6 = "MatAccu6";
	public const string StoneEmeraldAccu = "StoneEmeraldAccu";
	public const string StoneSapphireAccu = "StoneSapphireAccu";
	public const string DungeonCompleteTimeA = "DungeonCompleteTimeA";
	public const string CharAccu = "CharAccu";
	public const string BestSeriseAttend = "BestSeriseAttend";
	public const string OpenTreasures = "OpenTreasures";
	public const string ChestOrbGet = "ChestOrbGet";
	public const string StoneBronzeAccu = "StoneBronzeAccu";
	public const string PvPBestPoint = "PvPBestPoint";
	public const string QuestOpenGold = "QuestOpenGold";
	public const string StoneAmethystAccu = "StoneAmethystAccu";
	/// <summary>
	/// Here the SETTING_ run begins, with MS_SETTING_ names, MS_LANGUAGE_Change and
	/// PU_ST_BTN_SaveData mixed in. Position has no effect, so each name still has to be referenced
	/// in full.
	/// </summary>
	public const string SETTING_LBL_On = "SETTING_LBL_On";
	public const string MS_SETTING_Save_None = "MS_SETTING_Save_None";
	public const string SETTING_BTN_Help = "SETTING_BTN_Help";
	public const string SETTING_BTN_Coupon = "SETTING_BTN_Coupon";
	/// <summary>
	/// SETTING_CS_LBL_Global and SETTING_CS_LBL_Korea are two separate values. The other
	/// SETTING_CS_ names are BTN_Result, BTN_Contact and TITLE, and the results are
	/// MS_SETTING_CS_Success and MS_SETTING_CS_Fail.
	/// </summary>
	public const string SETTING_CS_LBL_Global = "SETTING_CS_LBL_Global";
	public const string SETTING_LBL_BGM = "SETTING_LBL_BGM";
	public const string SETTING_LOAD_TITLE = "SETTING_LOAD_TITLE";
	public const string MS_SETTING_LoadFail = "MS_SETTING_LoadFail";
	public const string SETTING_LBL_Login_Fail = "SETTING_LBL_Login_Fail";
	public const string SETTING_BTN_Load = "SETTING_BTN_Load";
	public const string SETTING_LBL_Language = "SETTING_LBL_Language";
	/// <summary>
	/// There are two login pairs: SETTING_BTN_GoogleLogin with SETTING_BTN_GoogleLogout, and
	/// SETTING_BTN_Login with SETTING_BTN_Logout. Login is not a prefix of GoogleLogin, so the
	/// pairs do not overlap under StartsWith.
	/// </summary>
	public const string SETTING_BTN_GoogleLogin = "SETTING_BTN_GoogleLogin";
	public const string SETTING_LBL_EFF = "SETTING_LBL_EFF";
	public const string SETTING_LOAD_LBL_Load = "SETTING_LOAD_LBL_Load";
	public const string SETTING_BTN_Login = "SETTING_BTN_Login";
	public const string SETTING_BTN_GoogleLogout = "SETTING_BTN_GoogleLogout";
	public const string MS_SETTING_CS_Success = "MS_SETTING_CS_Success";
	public const string MS_LANGUAGE_Change = "MS_LANGUAGE_Change";
	public const string SETTING_LBL_LastSave = "SETTING_LBL_LastSave";
	public const string SETTING_BTN_CS = "SETTING_BTN_CS";
	public const string SETTING_BTN_Share = "SETTING_BTN_Share";
	public const string SETTING_BTN_Facebook = "SETTING_BTN_Facebook";
	public const string SETTING_CS_BTN_Result = "SETTING_CS_BTN_Result";
	/// <summary>
	/// SETTING_BTN_GraphicNormal and SETTING_BTN_GraphicHigh are the only two Graphic names
	/// declared.
	/// </summary>
	public const string SETTING_BTN_GraphicNormal = "SETTING_BTN_GraphicNormal";
	public const string SETTING_BTN_GraphicHigh = "SETTING_BTN_GraphicHigh";
	public const string SETTING_TITLE = "SETTING_TITLE";
	public const string MS_SETTING_Change = "MS_SETTING_Change";
	public const string SETTING_BTN_EULA = "SETTING_BTN_EULA";
	public const string SETTING_BTN_Logout = "SETTING_BTN_Logout";
	/// <summary>
	/// MS_SETTING_GoogleSave and MS_SETTING_AppleSave sit beside MS_SETTING_SaveComplete,
	/// MS_SETTING_SaveFail and MS_SETTING_Save_None. Save_None has an extra underscore, so it does
	/// not follow the SaveX pattern of the others.
	/// </summary>
	public const string MS_SETTING_GoogleSave = "MS_SETTING_GoogleSave";
	public const string SETTING_CS_LBL_Korea = "SETTING_CS_LBL_Korea";
	public const string SETTING_LBL_SOUND = "SETTING_LBL_SOUND";
	public const string MS_SETTING_NoData = "MS_SETTING_NoData";
	public const string MS_SETTING_CS_Fail = "MS_SETTING_CS_Fail";
	public const string SETTING_BTN_Review = "SETTING_BTN_Review";
	public const string SETTING_SAVE_LBL_Save = "SETTING_SAVE_LBL_Save";
	public const string MS_SETTING_LoadComplete = "MS_SETTING_LoadComplete";
	/// <summary>
	/// This PU_-prefixed name is declared inside the SETTING_ run. Declaration order has no effect,
	/// and it behaves like any other constant.
	/// </summary>
	public const string PU_ST_BTN_SaveData = "PU_ST_BTN_SaveData";
	public const string SETTING_CS_TITLE = "SETTING_CS_TITLE";
	public const string SETTING_LANGUAGE_TITLE = "SETTING_LANGUAGE_TITLE";
	public const string SETTING_LBL_Off = "SETTING_LBL_Off";
	public const string SETTING_LBL_Data = "SETTING_LBL_Data";
	public const string SETTING_LANGUAGE_DESC = "SETTING_LANGUAGE_DESC";
	public const string SETTING_SAVE_TITLE = "SETTING_SAVE_TITLE";
	public const string MS_SETTING_SaveFail = "MS_SETTING_SaveFail";
	public const string MS_SETTING_AppleSave = "MS_SETTING_AppleSave";
	public const string MS_SETTING_SaveComplete = "MS_SETTING_SaveComplete";
	public const string SETTING_CS_BTN_Contact = "SETTING_CS_BTN_Contact";
	public const string SETTING_BTN_Save = "SETTING_BTN_Save";
	/// <summary>
	/// There are exactly four DAILYREWARD_ names. DAILYREWARD_Desc has no LBL or BTN segment,
	/// unlike DAILYREWARD_LBL_Day and DAILYREWARD_BTN_RewardGet.
	/// </summary>
	public const string DAILYREWARD_TITLE = "DAILYREWARD_TITLE";
	public const string DAILYREWARD_BTN_RewardGet = "DAILYREWARD_BTN_RewardGet";
	public const string DAILYREWARD_Desc = "DAILYREWARD_Desc";
	public const string DAILYREWARD_LBL_Day = "DAILYREWARD_LBL_Day";
	/// <summary>
	/// Here the UNIT_ run begins, split into UNIT_INFO_ and plain UNIT_ names. More UNIT_ names,
	/// UNIT_INFO_LBL_Getfrom and the UNIT_GETFROM_ family, are declared later among the Tutorial_
	/// names.
	/// </summary>
	public const string UNIT_INFO_BTN_LvUp = "UNIT_INFO_BTN_LvUp";
	public const string UNIT_LBL_SortEnhance = "UNIT_LBL_SortEnhance";
	public const string UNIT_INFO_BTN_Enhance = "UNIT_INFO_BTN_Enhance";
	public const string UNIT_INFO_LBL_CharLv = "UNIT_INFO_LBL_CharLv";
	public const string UNIT_INFO_LBL_EvolveStats = "UNIT_INFO_LBL_EvolveStats";
	public const string UNIT_INFO_LBL_Power2 = "UNIT_INFO_LBL_Power2";
	/// <summary>
	/// UNIT_INFO_LBL_Grade1 to Grade4 are four values declared out of order. The general LBL_Grade1
	/// to LBL_Grade6, further down, are a separate set of strings.
	/// </summary>
	public const string UNIT_INFO_LBL_Grade3 = "UNIT_INFO_LBL_Grade3";
	public const string UNIT_INFO_LBL_MAX = "UNIT_INFO_LBL_MAX";
	public const string UNIT_INFO_BTN_Evolve = "UNIT_INFO_BTN_Evolve";
	public const string UNIT_INFO_TAB_Info = "UNIT_INFO_TAB_Info";
	public const string UNIT_INFO_LBL_MaxLvUp = "UNIT_INFO_LBL_MaxLvUp";
	public const string UNIT_INFO_LBL_EnhancePlus = "UNIT_INFO_LBL_EnhancePlus";
	/// <summary>
	/// UNIT_INFO_LBL_MaxLv is a prefix of both UNIT_INFO_LBL_MaxLv1 and UNIT_INFO_LBL_MaxLvUp.
	/// Likewise UNIT_INFO_LBL_MaxEnhance is a prefix of MaxEnhance2. Only exact comparison tells
	/// these apart.
	/// </summary>
	public const string UNIT_INFO_LBL_MaxLv = "UNIT_INFO_LBL_MaxLv";
	public const string UNIT_INFO_LBL_Grade1 = "UNIT_INFO_LBL_Grade1";
	public const string UNIT_INFO_LBL_Grade2 = "UNIT_INFO_LBL_Grade2";
	public const string UNIT_INFO_LBL_Skill = "UNIT_INFO_LBL_Skill";
	public const string UNIT_INFO_LBL_Grade4 = "UNIT_INFO_LBL_Grade4";
	public const string UNIT_INFO_BTN_Mount = "UNIT_INFO_BTN_Mount";
	public const string UNIT_INFO_LBL_LvSkill = "UNIT_INFO_LBL_LvSkill";
	public const string UNIT_INFO_LBL_CashUse = "UNIT_INFO_LBL_CashUse";
	public const string UNIT_INFO_TAB_Skill = "UNIT_INFO_TAB_Skill";
	/// <summary>
	/// UNIT_INFO_LBL_Transcend1 to 3 are declared together, while Power1 and Power2 are declared
	/// apart. In each case the digit is part of the value.
	/// </summary>
	public const string UNIT_INFO_LBL_Transcend1 = "UNIT_INFO_LBL_Transcend1";
	public const string UNIT_INFO_LBL_Transcend2 = "UNIT_INFO_LBL_Transcend2";
	public const string UNIT_INFO_LBL_Transcend3 = "UNIT_INFO_LBL_Transcend3";
	public const string UNIT_INFO_LBL_Power1 = "UNIT_INFO_LBL_Power1";
	public const string UNIT_INFO_LBL_MaxEnhance2 = "UNIT_INFO_LBL_MaxEnhance2";
	public const string UNIT_INFO_LBL_MaxEnhance = "UNIT_INFO_LBL_MaxEnhance";
	public const string UNIT_INFO_LBL_TeamPower = "UNIT_INFO_LBL_TeamPower";
	public const string UNIT_BTN_Team = "UNIT_BTN_Team";
	public const string UNIT_LBL_All = "UNIT_LBL_All";
	public const string UNIT_INFO_LBL_Evolve = "UNIT_INFO_LBL_Evolve";
	public const string UNIT_LBL_SortLevel = "UNIT_LBL_SortLevel";
	public const string UNIT_INFO_LBL_Condition = "UNIT_INFO_LBL_Condition";
	public const string UNIT_INFO_LBL_TranscendStats = "UNIT_INFO_LBL_TranscendStats";
	public const string UNIT_INFO_BTN_Release = "UNIT_INFO_BTN_Release";
	public const string UNIT_LBL_OpenSlot = "UNIT_LBL_OpenSlot";
	public const string UNIT_INFO_TAB_Growth = "UNIT_INFO_TAB_Growth";
	public const string UNIT_INFO_BTN_Transcend = "UNIT_INFO_BTN_Transcend";
	public const string UNIT_LBL_SortMana = "UNIT_LBL_SortMana";
	public const string UNIT_BTN_Legend = "UNIT_BTN_Legend";
	public const string UNIT_INFO_DESC_TeamCount = "UNIT_INFO_DESC_TeamCount";
	public const string UNIT_LBL_SortGrade = "UNIT_LBL_SortGrade";
	public const string UNIT_INFO_LBL_MaxLv1 = "UNIT_INFO_LBL_MaxLv1";
	public const string UNIT_TITLE = "UNIT_TITLE";
	/// <summary>
	/// Here the STAGE_ run begins; it opens with MS_STAGE_NormalStageOpne. The value repeats the
	/// name exactly, so a lookup must use the same spelling.
	/// </summary>
	public const string MS_STAGE_NormalStageOpne = "MS_STAGE_NormalStageOpne";
	/// <summary>
	/// STAGE_LBL_StageTipPower1 to 4 are declared together and 5 comes later. The five values are
	/// distinct, and nothing here builds one from a number.
	/// </summary>
	public const string STAGE_LBL_StageTipPower1 = "STAGE_LBL_StageTipPower1";
	public const string STAGE_LBL_StageTipPower2 = "STAGE_LBL_StageTipPower2";
	public const string STAGE_LBL_StageTipPower3 = "STAGE_LBL_StageTipPower3";
	public const string STAGE_LBL_StageTipPower4 = "STAGE_LBL_StageTipPower4";
	public const string STAGE_LBL_EnemyTeam = "STAGE_LBL_EnemyTeam";
	public const string STAGE_BTN_Start = "STAGE_BTN_Start";
	public const string STAGE_LBL_TeamSetting = "STAGE_LBL_TeamSetting";
	public const string STAGE_LBL_ReleaseChar = "STAGE_LBL_ReleaseChar";
	/// <summary>
	/// STAGE_TAB_Easy, STAGE_TAB_Hard and STAGE_TAB_Hell are the only three STAGE_TAB_ names.
	/// </summary>
	public const string STAGE_TAB_Easy = "STAGE_TAB_Easy";
	public const string STAGE_TAB_Hard = "STAGE_TAB_Hard";
	public const string STAGE_LBL_StageTipPower5 = "STAGE_LBL_StageTipPower5";
	public const string STAGE_LBL_Chapter = "STAGE_LBL_Chapter";
	public const string STAGE_BTN_RewardGet = "STAGE_BTN_RewardGet";
	public const string STAGE_TAB_Hell = "STAGE_TAB_Hell";
	public const string STAGE_LBL_MyTeam = "STAGE_LBL_MyTeam";
	public const string STAGE_LBL_StarReward = "STAGE_LBL_StarReward";
	/// <summary>
	/// Here the BATTLE_ run begins, with BTN_ and LBL_ names. BATTLE_BTN_Next and
	/// BATTLE_BTN_NextStage are separate values, and the first is a prefix of the second.
	/// </summary>
	public const string BATTLE_BTN_Exit = "BATTLE_BTN_Exit";
	public const string BATTLE_LBL_Stage = "BATTLE_LBL_Stage";
	public const string BATTLE_LBL_CapsuleReward = "BATTLE_LBL_CapsuleReward";
	public const string BATTLE_LBL_Clear = "BATTLE_LBL_Clear";
	public const string BATTLE_BTN_Retry = "BATTLE_BTN_Retry";
	/// <summary>
	/// The BATTLE_LBL_Pause_ names are GetItems, Sound, Difficulty and Title. BATTLE_LBL_Lose is a
	/// prefix of BATTLE_LBL_Lose_AdsDesc, and BATTLE_LBL_SpecialReward is a substring of
	/// BATTLE_LBL_NoSpecialReward.
	/// </summary>
	public const string BATTLE_LBL_Pause_GetItems = "BATTLE_LBL_Pause_GetItems";
	public const string BATTLE_LBL_NoSpecialReward = "BATTLE_LBL_NoSpecialReward";
	public const string BATTLE_LBL_Pause_Sound = "BATTLE_LBL_Pause_Sound";
	public const string BATTLE_LBL_Lose = "BATTLE_LBL_Lose";
	public const string BATTLE_LBL_Lose_AdsDesc = "BATTLE_LBL_Lose_AdsDesc";
	public const string BATTLE_LBL_SpecialReward = "BATTLE_LBL_SpecialReward";
	public const string BATTLE_BTN_Next = "BATTLE_BTN_Next";
	public const string BATTLE_BTN_Continue = "BATTLE_BTN_Continue";
	public const string BATTLE_BTN_MaxUp = "BATTLE_BTN_MaxUp";
	public const string BATTLE_BTN_NextStage = "BATTLE_BTN_NextStage";
	public const string BATTLE_LBL_Pause_Difficulty = "BATTLE_LBL_Pause_Difficulty";
	public const string BATTLE_LBL_PlayTime = "BATTLE_LBL_PlayTime";
	public const string BATTLE_LBL_Pause_Title = "BATTLE_LBL_Pause_Title";
	public const string BATTLE_LBL_AlreadyGet = "BATTLE_LBL_AlreadyGet";
	/// <summary>
	/// Here the LABBUFF_ run begins, with TAB_, BTN_, CAMP_, CAMPINFO_, LEGEND_, BATTLE_ and SPELL_
	/// names. MS_LABBUFF_UpgradeFree, declared in the middle, starts with MS_ and so falls outside
	/// a LABBUFF_ prefix test.
	/// </summary>
	public const string LABBUFF_BATTLE_TITLE = "LABBUFF_BATTLE_TITLE";
	/// <summary>
	/// LABBUFF_CAMPINFO_BuffDesc1 to 5 are five separate values in mixed order.
	/// LABBUFF_CAMPINFO_Buff is a prefix of all of them.
	/// </summary>
	public const string LABBUFF_CAMPINFO_BuffDesc1 = "LABBUFF_CAMPINFO_BuffDesc1";
	public const string LABBUFF_CAMPINFO_BuffDesc2 = "LABBUFF_CAMPINFO_BuffDesc2";
	public const string LABBUFF_CAMP_CampStep = "LABBUFF_CAMP_CampStep";
	public const string LABBUFF_LEGEND_LBL_Condition = "LABBUFF_LEGEND_LBL_Condition";
	public const string LABBUFF_CAMPINFO_BuffDesc5 = "LABBUFF_CAMPINFO_BuffDesc5";
	public const string LABBUFF_CAMPINFO_BuffDesc3 = "LABBUFF_CAMPINFO_BuffDesc3";
	public const string LABBUFF_LEGEND_TITLE = "LABBUFF_LEGEND_TITLE";
	public const string LABBUFF_TAB_Battle = "LABBUFF_TAB_Battle";
	public const string LABBUFF_TAB_Legend = "LABBUFF_TAB_Legend";
	public const string LABBUFF_CAMPINFO_Upgrade = "LABBUFF_CAMPINFO_Upgrade";
	public const string LABBUFF_TAB_Camp = "LABBUFF_TAB_Camp";
	public const string LABBUFF_SPELL_TITLE = "LABBUFF_SPELL_TITLE";
	public const string LABBUFF_CAMP_CampDesc = "LABBUFF_CAMP_CampDesc";
	public const string LABBUFF_CAMPINFO_Buff = "LABBUFF_CAMPINFO_Buff";
	public const string LABBUFF_BTN_Upgrade = "LABBUFF_BTN_Upgrade";
	public const string LABBUFF_CAMP_Need = "LABBUFF_CAMP_Need";
	public const string LABBUFF_CAMP_BTN_Info = "LABBUFF_CAMP_BTN_Info";
	public const string LABBUFF_BTN_Free = "LABBUFF_BTN_Free";
	public const string MS_LABBUFF_UpgradeFree = "MS_LABBUFF_UpgradeFree";
	public const string LABBUFF_CAMPINFO_BuffDesc4 = "LABBUFF_CAMPINFO_BuffDesc4";
	public const string LABBUFF_BTN_Max = "LABBUFF_BTN_Max";
	public const string LABBUFF_TAB_Spell = "LABBUFF_TAB_Spell";
	public const string LABBUFF_CAMPINFO_TITLE = "LABBUFF_CAMPINFO_TITLE";
	/// <summary>
	/// The MISSION_ run has exactly four names: two TABs (DailyMission, Achievement) and two BTNs
	/// (RewardGet, Done).
	/// </summary>
	public const string MISSION_BTN_RewardGet = "MISSION_BTN_RewardGet";
	public const string MISSION_TAB_DailyMission = "MISSION_TAB_DailyMission";
	public const string MISSION_BTN_Done = "MISSION_BTN_Done";
	public const string MISSION_TAB_Achievement = "MISSION_TAB_Achievement";
	/// <summary>
	/// The SHOP_CHEST_ names use four tiers, Normal, Rare, Epic and Legend. Each tier appears in
	/// four forms: INFO_LBL_…Char, INFO_LBL_…Get, INFO_LBL_…Chest and LBL_…Open. That gives sixteen
	/// separate values, declared in no fixed order.
	/// </summary>
	public const string SHOP_CHEST_INFO_LBL_LegendChar = "SHOP_CHEST_INFO_LBL_LegendChar";
	public const string SHOP_CHEST_INFO_TITLE = "SHOP_CHEST_INFO_TITLE";
	/// <summary>
	/// SHOP_PACKAGE_LBL_LimitedCount is a suffix of SHOP_PACKAGE_LBL_DayLimitedCount and
	/// SHOP_PACKAGE_LBL_MonthLimitedCount, so an EndsWith test would match all three.
	/// </summary>
	public const string SHOP_PACKAGE_LBL_LimitedCount = "SHOP_PACKAGE_LBL_LimitedCount";
	public const string SHOP_TAB_ChestShop = "SHOP_TAB_ChestShop";
	public const string SHOP_CASH_LBL_ShopDesc = "SHOP_CASH_LBL_ShopDesc";
	public const string SHOP_CHEST_LBL_NormalOpen = "SHOP_CHEST_LBL_NormalOpen";
	public const string SHOP_GOLD_TITLE = "SHOP_GOLD_TITLE";
	public const string SHOP_CHEST_INFO_LBL_RareChar = "SHOP_CHEST_INFO_LBL_RareChar";
	public const string SHOP_CHEST_INFO_LBL_GetInfo = "SHOP_CHEST_INFO_LBL_GetInfo";
	public const string SHOP_TAB_DailyShop = "SHOP_TAB_DailyShop";
	public const string SHOP_CHEST_INFO_LBL_LegendGet = "SHOP_CHEST_INFO_LBL_LegendGet";
	public const string SHOP_CHEST_INFO_LBL_EpicGet = "SHOP_CHEST_INFO_LBL_EpicGet";
	public const string SHOP_TREASURE_LBL_ShopDesc = "SHOP_TREASURE_LBL_ShopDesc";
	public const string SHOP_CHEST_INFO_LBL_NormalChar = "SHOP_CHEST_INFO_LBL_NormalChar";
	public const string SHOP_TAB_PackageShop = "SHOP_TAB_PackageShop";
	public const string SHOP_CHEST_RESULT = "SHOP_CHEST_RESULT";
	/// <summary>
	/// The MS_SHOP_IAP_ names are Success, TrySuccess, Fail, UserCancel and Msg_desc. Success is a
	/// suffix of TrySuccess, and Msg_desc is the only one with a lowercase word.
	/// </summary>
	public const string MS_SHOP_IAP_Success = "MS_SHOP_IAP_Success";
	public const string SHOP_CHEST_INFO_LBL_LegendChest = "SHOP_CHEST_INFO_LBL_LegendChest";
	public const string SHOP_PACKAGE_LBL_ShopDesc = "SHOP_PACKAGE_LBL_ShopDesc";
	public const string SHOP_CHEST_LBL_GachaRate = "SHOP_CHEST_LBL_GachaRate";
	public const string SHOP_CASH_TITLE = "SHOP_CASH_TITLE";
	public const string SHOP_PACKAGE_LBL_DayLimitedCount = "SHOP_PACKAGE_LBL_DayLimitedCount";
	public const string SHOP_CHEST_INFO_LBL_RareGet = "SHOP_CHEST_INFO_LBL_RareGet";
	public const string SHOP_CHEST_TITLE = "SHOP_CHEST_TITLE";
	public const string SHOP_CHEST_INFO_LBL_RareChest = "SHOP_CHEST_INFO_LBL_RareChest";
	public const string MS_SHOP_IAP_UserCancel = "MS_SHOP_IAP_UserCancel";
	public const string SHOP_CHEST_BTN_More = "SHOP_CHEST_BTN_More";
	public const string SHOP_PACKAGE_LBL_DailyShopDesc = "SHOP_PACKAGE_LBL_DailyShopDesc";
	public const string SHOP_PACKAGE_LBL_Free = "SHOP_PACKAGE_LBL_Free";
	public const string SHOP_PACKAGE_LBL_MonthLimitedCount = "SHOP_PACKAGE_LBL_MonthLimitedCount";
	public const string MS_SHOP_IAP_Msg_desc = "MS_SHOP_IAP_Msg_desc";
	public const string SHOP_CHEST_INFO_LBL_EpicChest = "SHOP_CHEST_INFO_LBL_EpicChest";
	public const string SHOP_CHEST_LBL_EpicOpen = "SHOP_CHEST_LBL_EpicOpen";
	public const string MS_SHOP_IAP_Fail = "MS_SHOP_IAP_Fail";
	public const string SHOP_TAB_GoldShop = "SHOP_TAB_GoldShop";
	public const string SHOP_CHEST_LBL_RareOpen = "SHOP_CHEST_LBL_RareOpen";
	public const string SHOP_PACKAGE_TITLE = "SHOP_PACKAGE_TITLE";
	public const string SHOP_CHEST_NEXT = "SHOP_CHEST_NEXT";
	public const string SHOP_CHEST_INFO_LBL_NormalGet = "SHOP_CHEST_INFO_LBL_NormalGet";
	public const string SHOP_TAB_CashShop = "SHOP_TAB_CashShop";
	public const string SHOP_CHEST_LBL_LegendOpen = "SHOP_CHEST_LBL_LegendOpen";
	public const string SHOP_CHEST_INFO_LBL_NormalChest = "SHOP_CHEST_INFO_LBL_NormalChest";
	public const string SHOP_CHEST_INFO_LBL_EpicChar = "SHOP_CHEST_INFO_LBL_EpicChar";
	public const string MS_SHOP_IAP_TrySuccess = "MS_SHOP_IAP_TrySuccess";
	public const string SHOP_CASH_BTN_Detail = "SHOP_CASH_BTN_Detail";
	public const string SHOP_PACKAGE_LBL_Ad = "SHOP_PACKAGE_LBL_Ad";
	public const string SHOP_CHEST_BTN_Exit = "SHOP_CHEST_BTN_Exit";
	/// <summary>
	/// The LOBBY_ run holds BTN_ names plus LOBBY_EXIT_DESC and two LOBBY_LBL_NeedLogIn… names.
	/// LOBBY_BTN_EXIT is uppercase and LOBBY_BTN_Free is mixed case; the values keep that case
	/// exactly.
	/// </summary>
	public const string LOBBY_LBL_NeedLogInGooglePlay = "LOBBY_LBL_NeedLogInGooglePlay";
	public const string LOBBY_BTN_Free = "LOBBY_BTN_Free";
	public const string LOBBY_BTN_Shop = "LOBBY_BTN_Shop";
	public const string LOBBY_BTN_Ad = "LOBBY_BTN_Ad";
	public const string LOBBY_BTN_Chest = "LOBBY_BTN_Chest";
	public const string LOBBY_BTN_Lab = "LOBBY_BTN_Lab";
	public const string LOBBY_BTN_Special = "LOBBY_BTN_Special";
	public const string LOBBY_BTN_EXIT = "LOBBY_BTN_EXIT";
	public const string LOBBY_BTN_Gift = "LOBBY_BTN_Gift";
	public const string LOBBY_BTN_StageBattle = "LOBBY_BTN_StageBattle";
	public const string LOBBY_LBL_NeedLogInGameCenter = "LOBBY_LBL_NeedLogInGameCenter";
	public const string LOBBY_BTN_Char = "LOBBY_BTN_Char";
	public const string LOBBY_EXIT_DESC = "LOBBY_EXIT_DESC";
	public const string LOBBY_BTN_Mission = "LOBBY_BTN_Mission";
	/// <summary>
	/// Here a run of mostly uppercase prefixes begins: GDPR_, DOWNLOAD_, EULA_, GUESTLOGIN_,
	/// GOOGLEACCESS_ and GOOGLEPLAY_. It ends before the Tutorial_ names.
	/// </summary>
	public const string GDPR_LBL_Desc = "GDPR_LBL_Desc";
	public const string DOWNLOAD_Progress2 = "DOWNLOAD_Progress2";
	public const string DOWNLOAD_Progress3 = "DOWNLOAD_Progress3";
	public const string DOWNLOAD_Progress4 = "DOWNLOAD_Progress4";
	public const string DOWNLOAD_Progress5 = "DOWNLOAD_Progress5";
	public const string EULA_LBL_AgreeDesc = "EULA_LBL_AgreeDesc";
	/// <summary>
	/// DOWNLOAD_Progress1 is declared after Progress2 to Progress5. Order has no effect; the five
	/// values are distinct and differ only in the final digit.
	/// </summary>
	public const string DOWNLOAD_Progress1 = "DOWNLOAD_Progress1";
	public const string GUESTLOGIN_TITLE = "GUESTLOGIN_TITLE";
	public const string GOOGLEACCESS_TITLE = "GOOGLEACCESS_TITLE";
	public const string DOWNLOAD_Ready = "DOWNLOAD_Ready";
	public const string DOWNLOAD_Copyright = "DOWNLOAD_Copyright";
	public const string GOOGLEPLAY_TITLE = "GOOGLEPLAY_TITLE";
	public const string GOOGLEACCESS_LBL_FileTitle = "GOOGLEACCESS_LBL_FileTitle";
	public const string DOWNLOAD_Loading = "DOWNLOAD_Loading";
	public const string EULA_TITLE = "EULA_TITLE";
	public const string GOOGLEACCESS_LBL_AgreeDesc = "GOOGLEACCESS_LBL_AgreeDesc";
	public const string EULA_BTN_Substance = "EULA_BTN_Substance";
	public const string EULA_LBL_Terms = "EULA_LBL_Terms";
	public const string GOOGLEPLAY_LBL_Install = "GOOGLEPLAY_LBL_Install";
	/// <summary>
	/// The GOOGLEACCESS_LBL_ names come in Address and File groups, each with a Title, Desc1 and
	/// Desc2. There are also a plain Desc, an AgreeDesc and GOOGLEACCESS_TITLE.
	/// </summary>
	public const string GOOGLEACCESS_LBL_AddressTitle = "GOOGLEACCESS_LBL_AddressTitle";
	public const string GOOGLEACCESS_LBL_AddressDesc2 = "GOOGLEACCESS_LBL_AddressDesc2";
	public const string GDPR_TITLE = "GDPR_TITLE";
	public const string GOOGLEACCESS_LBL_Desc = "GOOGLEACCESS_LBL_Desc";
	public const string GDPR_BTN_Agree = "GDPR_BTN_Agree";
	public const string GOOGLEACCESS_LBL_AddressDesc1 = "GOOGLEACCESS_LBL_AddressDesc1";
	public const string GOOGLEACCESS_LBL_FileDesc1 = "GOOGLEACCESS_LBL_FileDesc1";
	public const string GOOGLEACCESS_LBL_FileDesc2 = "GOOGLEACCESS_LBL_FileDesc2";
	public const string EULA_LBL_Privacy = "EULA_LBL_Privacy";
	public const string GUESTLOGIN_LBL_Desc = "GUESTLOGIN_LBL_Desc";
	/// <summary>
	/// Here the Tutorial_ and Guide_ run begins. These names use mixed case rather than the
	/// uppercase prefixes above, and ordinal comparison would not match TUTORIAL_ to Tutorial_.
	/// Most Tutorial_ topics come as a _Title and _Desc pair, but Stage_Info and StopX2 have only
	/// _Desc.
	/// </summary>
	public const string Tutorial_GameStart = "Tutorial_GameStart";
	public const string Tutorial_Missile_Desc = "Tutorial_Missile_Desc";
	public const string Guide_Battle_Button = "Guide_Battle_Button";
	public const string Tutorial_Summon_Monster_Title = "Tutorial_Summon_Monster_Title";
	public const string Tutorial_Mana_Title = "Tutorial_Mana_Title";
	public const string Tutorial_User_Skill_Title = "Tutorial_User_Skill_Title";
	public const string Tutorial_Missile_Title = "Tutorial_Missile_Title";
	public const string Tutorial_Stage_Info_Desc = "Tutorial_Stage_Info_Desc";
	public const string Tutorial_Auto_Camera_Desc = "Tutorial_Auto_Camera_Desc";
	public const string Tutorial_Summon_Monster_Desc = "Tutorial_Summon_Monster_Desc";
	public const string Tutorial_StopX2_Desc = "Tutorial_StopX2_Desc";
	public const string Tutorial_Auto_Camera_Title = "Tutorial_Auto_Camera_Title";
	/// <summary>
	/// UNIT_INFO_LBL_Getfrom and the UNIT_GETFROM_ names (TITLE, CapterReward, StageClear, Capsule)
	/// are declared in this run rather than with the other UNIT_ names. Note that Getfrom and
	/// GETFROM differ in case.
	/// </summary>
	public const string UNIT_INFO_LBL_Getfrom = "UNIT_INFO_LBL_Getfrom";
	public const string Tutorial_NextPage = "Tutorial_NextPage";
	public const string UNIT_GETFROM_TITLE = "UNIT_GETFROM_TITLE";
	public const string Tutorial_Camp_Desc = "Tutorial_Camp_Desc";
	public const string Guide_Tip_Button = "Guide_Tip_Button";
	public const string UNIT_GETFROM_CapterReward = "UNIT_GETFROM_CapterReward";
	public const string Tutorial_Camp_Title = "Tutorial_Camp_Title";
	public const string Tutorial_Mana_Desc = "Tutorial_Mana_Desc";
	public const string UNIT_GETFROM_StageClear = "UNIT_GETFROM_StageClear";
	public const string Tutorial_User_Skill_Desc = "Tutorial_User_Skill_Desc";
	public const string UNIT_GETFROM_Capsule = "UNIT_GETFROM_Capsule";
	/// <summary>
	/// The last mixed run begins here, with LBL_, BTN_ and MS_ names and a few others. It includes
	/// PU_MSGBOX_TITLE_Notice and LBL_NSPhotoLibraryUsageDescription, each of which equals its name
	/// like every other constant.
	/// </summary>
	public const string LBL_Cash = "LBL_Cash";
	public const string LBL_Devil = "LBL_Devil";
	public const string MS_GOOGLEPLAY_Desc = "MS_GOOGLEPLAY_Desc";
	public const string LBL_SpeedType_Normal = "LBL_SpeedType_Normal";
	public const string LBL_EpicCapsule = "LBL_EpicCapsule";
	public const string MS_REWARD_LBL_Desc = "MS_REWARD_LBL_Desc";
	/// <summary>
	/// The BTN_ names are Ok, Yes, No, Close, Apply, Back, RewardGet, Change, Cancel, Agree, Get,
	/// Use and Done. BTN_RewardGet is a different string from DAILYREWARD_BTN_RewardGet,
	/// STAGE_BTN_RewardGet and MISSION_BTN_RewardGet.
	/// </summary>
	public const string BTN_Ok = "BTN_Ok";
	public const string LBL_Stun = "LBL_Stun";
	public const string LBL_BulletRange = "LBL_BulletRange";
	public const string PU_MSGBOX_TITLE_Notice = "PU_MSGBOX_TITLE_Notice";
	public const string LBL_Healer = "LBL_Healer";
	public const string LBL_PhyShield = "LBL_PhyShield";
	/// <summary>
	/// The time-unit names come in four families, each covering Seconds, Minutes, Hours and Days:
	/// plain, …Remain, and LBL_Before…. Together that makes twelve separate values in mixed order.
	/// </summary>
	public const string LBL_Hours = "LBL_Hours";
	/// <summary>
	/// Seven LBL_ names are weekdays, Monday to Sunday, declared in no calendar order. No
	/// index-to-name mapping appears in this class.
	/// </summary>
	public const string LBL_Thursday = "LBL_Thursday";
	public const string MS_HELO_INFO_Gem = "MS_HELO_INFO_Gem";
	public const string LBL_Stealth = "LBL_Stealth";
	/// <summary>
	/// LBL_Grade4 is declared apart from LBL_Grade1 to 3, 5 and 6. Order has no effect, and all six
	/// values are distinct.
	/// </summary>
	public const string LBL_Grade4 = "LBL_Grade4";
	public const string BTN_Yes = "BTN_Yes";
	public const string MS_DUPLICATELOGIN_Desc = "MS_DUPLICATELOGIN_Desc";
	public const string REVIEW_LBL_Desc = "REVIEW_LBL_Desc";
	public const string LBL_Invincible = "LBL_Invincible";
	public const string LBL_MeleeRange = "LBL_MeleeRange";
	public const string LBL_Poison = "LBL_Poison";
	public const string LBL_Hold = "LBL_Hold";
	public const string LBL_Default = "LBL_Default";
	/// <summary>
	/// The MS_TITLE_ names are Normal, Emergency, Alert, Event and Error. PU_MSGBOX_TITLE_Notice is
	/// separate and does not start with MS_TITLE_.
	/// </summary>
	public const string MS_TITLE_Normal = "MS_TITLE_Normal";
	public const string LBL_StatUp = "LBL_StatUp";
	public const string LBL_Tuesday = "LBL_Tuesday";
	public const string LBL_Fear = "LBL_Fear";
	public const string LBL_Wednesday = "LBL_Wednesday";
	public const string LBL_Middle = "LBL_Middle";
	/// <summary>
	/// Chest and capsule names each use the Normal, Rare, Epic and Legend tiers: LBL_…CharChest and
	/// LBL_…Capsule. The MS_HELO_INFO_…TreasureChest names use Normal, Magic, Epic and Legend
	/// instead, so Rare does not carry over to them.
	/// </summary>
	public const string LBL_RareCharChest = "LBL_RareCharChest";
	/// <summary>
	/// MS_1STAR_INFO, MS_2STAR_INFO and MS_3STAR_INFO go with MS_STAR_TITLE. The digit sits inside
	/// the name, so MS_STAR_ is not a prefix of the numbered three.
	/// </summary>
	public const string MS_2STAR_INFO = "MS_2STAR_INFO";
	public const string MS_HELO_INFO_MagicTreasureChest = "MS_HELO_INFO_MagicTreasureChest";
	public const string MS_3STAR_INFO = "MS_3STAR_INFO";
	/// <summary>
	/// The LBL_SpeedType_ names are VerySlow, Slow, Normal, Fast and VeryFast. Slow is a suffix of
	/// VerySlow and Fast of VeryFast, so only an exact comparison separates them.
	/// </summary>
	public const string LBL_SpeedType_VeryFast = "LBL_SpeedType_VeryFast";
	public const string BTN_No = "BTN_No";
	/// <summary>
	/// For eleven MS_HELO_INFO_ names, the part after the prefix equals a value in the closing run;
	/// for example, MS_HELO_INFO_ followed by CriDamage is MS_HELO_INFO_CriDamage.
	/// MS_HELO_INFO_Gold and MS_HELO_INFO_Gem have no such counterpart there.
	/// </summary>
	public const string MS_HELO_INFO_CriDamage = "MS_HELO_INFO_CriDamage";
	public const string MS_HELO_INFO_EpicTreasureChest = "MS_HELO_INFO_EpicTreasureChest";
	public const string BTN_Close = "BTN_Close";
	public const string LBL_Seconds = "LBL_Seconds";
	public const string LBL_SpeedType_Fast = "LBL_SpeedType_Fast";
	public const string LBL_GoldGet = "LBL_GoldGet";
	public const string LBL_BulletSingle = "LBL_BulletSingle";
	public const string LBL_Heaven = "LBL_Heaven";
	public const string LBL_Bullet = "LBL_Bullet";
	public const string MS_HELO_INFO_Evade = "MS_HELO_INFO_Evade";
	public const string LBL_MeleeSingle = "LBL_MeleeSingle";
	public const string LBL_StatDown = "LBL_StatDown";
	public const string MS_NEWCHAR_TITLE = "MS_NEWCHAR_TITLE";
	public const string BTN_Apply = "BTN_Apply";
	public const string LBL_HoursRemain = "LBL_HoursRemain";
	public const string LBL_Aggro = "LBL_Aggro";
	public const string LBL_KnockBack = "LBL_KnockBack";
	public const string LBL_NormalCharChest = "LBL_NormalCharChest";
	public const string LBL_Confusion = "LBL_Confusion";
	public const string MS_1STAR_INFO = "MS_1STAR_INFO";
	public const string MS_GOTOSTORE_GEM = "MS_GOTOSTORE_GEM";
	public const string LBL_Monday = "LBL_Monday";
	public const string MS_TITLE_Emergency = "MS_TITLE_Emergency";
	public const string BTN_Back = "BTN_Back";
	public const string MS_HELO_INFO_MagDef = "MS_HELO_INFO_MagDef";
	public const string LBL_Balance = "LBL_Balance";
	public const string LBL_LegendCharChest = "LBL_LegendCharChest";
	public const string LBL_NSPhotoLibraryUsageDescription = "LBL_NSPhotoLibraryUsageDescription";
	public const string CHEAT_DETECT = "CHEAT_DETECT";
	public const string LBL_Heal = "LBL_Heal";
	public const string MS_GOTOSTORE_GOLD = "MS_GOTOSTORE_GOLD";
	public const string LBL_BeforeMinutes = "LBL_BeforeMinutes";
	public const string LBL_Days = "LBL_Days";
	public const string LBL_Magic = "LBL_Magic";
	public const string MS_HELO_INFO_PhyDef = "MS_HELO_INFO_PhyDef";
	public const string LBL_Damage = "LBL_Damage";
	public const string LBL_SpeedType_Slow = "LBL_SpeedType_Slow";
	public const string LBL_Friday = "LBL_Friday";
	public const string LBL_Physical = "LBL_Physical";
	public const string LBL_SpeedType_VerySlow = "LBL_SpeedType_VerySlow";
	public const string LBL_Bomber = "LBL_Bomber";
	public const string LBL_BeforeDays = "LBL_BeforeDays";
	public const string LBL_None = "LBL_None";
	public const string BTN_RewardGet = "BTN_RewardGet";
	public const string MS_TITLE_Alert = "MS_TITLE_Alert";
	public const string MS_HELO_INFO_Hp = "MS_HELO_INFO_Hp";
	public const string LBL_Grade1 = "LBL_Grade1";
	public const string LBL_Grade2 = "LBL_Grade2";
	public const string LBL_Grade3 = "LBL_Grade3";
	public const string LBL_SplashDamage = "LBL_SplashDamage";
	public const string LBL_Grade5 = "LBL_Grade5";
	public const string LBL_Grade6 = "LBL_Grade6";
	public const string MS_TITLE_Event = "MS_TITLE_Event";
	public const string LBL_Dealer = "LBL_Dealer";
	public const string MS_DESC_INTERNET_NEED = "MS_DESC_INTERNET_NEED";
	public const string LBL_Clone = "LBL_Clone";
	public const string NEWCHAR_TouchInfo = "NEWCHAR_TouchInfo";
	public const string LBL_Detect = "LBL_Detect";
	public const string MS_HELO_INFO_NormalTreasureChest = "MS_HELO_INFO_NormalTreasureChest";
	public const string MS_HELO_INFO_CriPercent = "MS_HELO_INFO_CriPercent";
	public const string MS_HELO_INFO_MoveSpeed = "MS_HELO_INFO_MoveSpeed";
	public const string LBL_BeforeSeconds = "LBL_BeforeSeconds";
	public const string MS_HELO_INFO_Gold = "MS_HELO_INFO_Gold";
	public const string LBL_DaysRemain = "LBL_DaysRemain";
	public const string MS_TITLE_Error = "MS_TITLE_Error";
	public const string BTN_Done = "BTN_Done";
	public const string LBL_Tanker = "LBL_Tanker";
	public const string LBL_MinutesRemain = "LBL_MinutesRemain";
	public const string MS_LEGENDBUFF_DESC = "MS_LEGENDBUFF_DESC";
	public const string REVIEW_LBL_TITLE = "REVIEW_LBL_TITLE";
	public const string LBL_Sunday = "LBL_Sunday";
	public const string LBL_RareCapsule = "LBL_RareCapsule";
	public const string BTN_Change = "BTN_Change";
	public const string MS_HELO_INFO_LegendTreasureChest = "MS_HELO_INFO_LegendTreasureChest";
	public const string MS_HELO_INFO_MagAtk = "MS_HELO_INFO_MagAtk";
	public const string LBL_Minutes = "LBL_Minutes";
	public const string LBL_Supporter = "LBL_Supporter";
	public const string MS_HELO_INFO_AtkSpeed = "MS_HELO_INFO_AtkSpeed";
	public const string MS_HELO_INFO_AtkRange = "MS_HELO_INFO_AtkRange";
	public const string LBL_LegendCapsule = "LBL_LegendCapsule";
	public const string BTN_Cancel = "BTN_Cancel";
	public const string MS_HELO_INFO_PhyAtk = "MS_HELO_INFO_PhyAtk";
	public const string BTN_Agree = "BTN_Agree";
	public const string LBL_EpicCharChest = "LBL_EpicCharChest";
	public const string MS_GAMECENTER_Desc = "MS_GAMECENTER_Desc";
	public const string LBL_Melee = "LBL_Melee";
	public const string LBL_BulletPassThrougnArrow = "LBL_BulletPassThrougnArrow";
	public const string LBL_Gold = "LBL_Gold";
	public const string LBL_Sprinter = "LBL_Sprinter";
	public const string LBL_PhyShieldRemove = "LBL_PhyShieldRemove";
	public const string LBL_SecondsRemain = "LBL_SecondsRemain";
	public const string BTN_Get = "BTN_Get";
	public const string LBL_MP = "LBL_MP";
	public const string BTN_Use = "BTN_Use";
	public const string LBL_Saturday = "LBL_Saturday";
	public const string MS_STAR_TITLE = "MS_STAR_TITLE";
	public const string LBL_Curse = "LBL_Curse";
	public const string LBL_MagShield = "LBL_MagShield";
	public const string NEWCHAR_Desc = "NEWCHAR_Desc";
	public const string LBL_BeforeHours = "LBL_BeforeHours";
	public const string LBL_NormalCapsule = "LBL_NormalCapsule";
	public const string LBL_Silence = "LBL_Silence";
	/// <summary>
	/// The closing run of unprefixed names starts here and runs to MoveSpeed. These are the values
	/// whose text appears after MS_HELO_INFO_ in the eleven names noted above.
	/// </summary>
	public const string AtkRange = "AtkRange";
	public const string CharInterval = "CharInterval";
	public const string RegenTime = "RegenTime";
	public const string PhyAtk = "PhyAtk";
	public const string OurCampAtk = "OurCampAtk";
	/// <summary>
	/// Atk is separate from PhyAtk, MagAtk, OurCampAtk and PU_CAMP_LBL_atk. Ordinal comparison
	/// treats Atk and atk as different strings.
	/// </summary>
	public const string Atk = "Atk";
	/// <summary>
	/// The value is the two-character string Hp. MS_HELO_INFO_Hp, PU_CAMP_LBL_Hp and
	/// PU_RANK_AnotherUserInfo_Hp are each a different, longer string that ends with it.
	/// </summary>
	public const string Hp = "Hp";
	public const string PhyDef = "PhyDef";
	public const string CampCoolTime = "CampCoolTime";
	public const string CriDamage = "CriDamage";
	public const string Explore = "Explore";
	public const string OurCampHp = "OurCampHp";
	public const string MagAtk = "MagAtk";
	public const string AtkSpeed = "AtkSpeed";
	public const string CriPercent = "CriPercent";
	public const string MagDef = "MagDef";
	public const string Evade = "Evade";
	/// <summary>
	/// CampBuffRange differs from PU_CAMP_LBL_BuffRange and PU_RANK_AnotherUserInfo_BuffRange. The
	/// three share only the BuffRange ending.
	/// </summary>
	public const string CampBuffRange = "CampBuffRange";
	/// <summary>
	/// MoveSpeed is the last constant in the class. MS_HELO_INFO_MoveSpeed equals MS_HELO_INFO_
	/// followed by this value.
	/// </summary>
	public const string MoveSpeed = "MoveSpeed";
}
