/*
 * Maps game enums, grades, ids and indexes to sprite-name strings for the UI atlas, and holds hex
 * colour strings plus the helpers that turn them into Unity colours. Constants hold the sprite
 * names and the RRGGBBAA values, and the static getters choose among them with if or switch
 * chains. Other getters build a name by formatting a number or an enum member name onto a prefix
 * field. Colour strings become Color values only through HexToColor, which the Color-returning
 * getters call again on every request. For unmatched input, getters variously return null, the
 * literal "None", string.Empty or a fallback entry, so each method's result has to be checked on
 * its own terms. GetTexture2DFromUISprite stands apart: it copies one sprite's pixels out of its
 * atlas texture into a new Texture2D.
 */
using System;
using UnityEngine;

public class MySprites
{
	/// <summary>
	/// Several getters return this when no input case matches, among them GetMaterialTypeImageName,
	/// GetCharTribeImageName, GetDungeonBgImageName, GetRewardTypeImageName and
	/// GetAchieveIconImageName. A caller can therefore test for the literal "None" as "no sprite".
	/// The value is not hex, so passing it to HexToColor throws a FormatException.
	/// </summary>
	public const string None = "None";

	/// <summary>
	/// Every color_ constant below is an eight-digit RRGGBBAA hex string meant for HexToColor. For
	/// example, "FFFFFFFF" parses to bytes 255,255,255,255, which is opaque white. Names ending in
	/// _s hold the shadow colour paired with the label colour just above them. Upper-case and
	/// lower-case digits both parse, so the mixed casing in this block makes no difference.
	/// </summary>
	public const string color_label_nomal = "FFFFFFFF"; // label	기본
	/// <summary>
	/// "1C333EFF" parses to bytes 28,51,62,255. The same value is also stored in
	/// color_label_point2_s. They are separate constants, so changing one leaves the other as it
	/// is.
	/// </summary>
	public const string color_label_nomal_s = "1C333EFF"; // 	기본 그림자

	public const string color_label_point = "FFE612FF"; // 	강조
	public const string color_label_point_s = "331300FF"; // 	강조 그림자

	public const string color_label_point2 = "36FF00FF"; // 	강조2
	public const string color_label_point2_s = "1C333EFF"; // 	강조2 그림자

	public const string color_label_disable = "BCBCBCFF"; // 	disable 폰트
	public const string color_label_disable_s = "202020FF"; // disable 폰트 그림자

	public const string color_label_tabpoint = "FFFFFFFF"; // 탭	강조
	public const string color_label_tabpoint_s = "3E1C1CFF"; // 탭	강조 그림자

	public const string color_label_tabnormal = "E5BFBFFF"; // 탭	기본
	public const string color_label_tabnormal_s = "3E1C1CFF"; // 탭	기본 그림자

	public const string color_label_mana = "48D6FFFF"; // 마나 폰트
	public const string color_label_mana_s = "070046FF"; // 마나 폰트 그림자

	public const string color_label_cost = "E6DBD4FF"; // Cost
	public const string color_label_cost_s = "311D23FF"; // Cost 그림자

	public const string color_label_info = "54443BFF"; // 기본 버튼 폰트

	public const string color_label_title = "662D0AFF"; // 패킷팝업제목


	/// <summary>
	/// The easy, hard and hell label colours each come with an _s shadow partner. For example,
	/// "FF6100FF" parses to 255,97,0,255 and its shadow "3A1D00FF" to 58,29,0,255.
	/// </summary>
	public const string color_label_easy = "7EFF00FF"; // 쉬움

	public const string color_label_easy_s = "043600FF"; // 쉬움 그림자

	public const string color_label_hard = "FF6100FF"; // 어려움

	public const string color_label_hard_s = "3A1D00FF"; // 어려움 그림자

	public const string color_label_hell = "FF3A3AFF"; // 지옥

	public const string color_label_hell_s = "3A0500FF"; // 지옥 그림자




	/// <summary>
	/// The five block colours are plain opaque values. Like every other colour here, they become
	/// Color values only when a caller passes them through HexToColor.
	/// </summary>
	public const string color_block_mp = "6DA4FFFF"; // 블럭MP
	public const string color_block_ap = "A8FF6DFF"; // 블럭AP
	public const string color_block_sp = "D96DFFFF"; // 블럭SP
	public const string color_block_gold = "F7D00BFF"; // 블럭Gold
	public const string color_block_atk = "FF0000FF"; // 블럭 강화석


	public const string color_white = "ffffffff";
	/// <summary>
	/// Alpha 0x4D is 77, which HexToColor turns into 77/255, about 0.30. This draws white at
	/// roughly thirty percent opacity, while color_white above is fully opaque.
	/// </summary>
	public const string color_white_alpha3 = "ffffff4d";

	/// <summary>
	/// Many constants from here on are named after their own hex value. If the value is edited, the
	/// name has to be edited with it, or the name will no longer match the colour it holds.
	/// </summary>
	public const string color_c4d4d3ff_n = "c4d4d3ff";

	public const string color_444548ff_d = "444548ff";

	public const string color_5d7283ff_n = "5d7283ff";

	public const string color_f3ed8cff_n = "F3ED8CFF";

	public const string color_ed934aff = "ed934aff";

	/// <summary>
	/// This holds "a17777ff", the same value as color_a17777ff_d further down. The two are
	/// independent constants, so changing one does not change the other.
	/// </summary>
	public const string color_btn_label_red = "a17777ff";

	public const string color_b9d9e8ff_n = "b9d9e8ff";

	public const string color_55585fff_d = "55585fff";

	public const string color_70a4bcff_n = "70a4bcff";

	public const string color_7d8da0ff_n = "7d8da0ff";

	public const string color_ffca3bff_n = "ffca3bff";

	public const string color_00baffff_n = "00baffff";

	public const string color_ec7514ff_n = "ec7514ff";

	/// <summary>
	/// The soul title and value colours differ. GetRewardValueColor uses color_soul_value_label
	/// ("c040f0ff" → 192,64,240,255) for enabled Soul rewards.
	/// </summary>
	public const string color_soul_title_label = "a470bcff";

	public const string color_soul_value_label = "c040f0ff";

	/// <summary>
	/// This shares "ec7514ff" with color_ec7514ff_n. GetRewardValueColor reads this one for enabled
	/// Honor rewards, so changing color_ec7514ff_n leaves honor values unchanged.
	/// </summary>
	public const string color_honor_value_label = "ec7514ff";


	public const string color_ff0000ff = "ff0000ff";

	public const string color_orb_label_n = "3385FFFF";

	public const string color_66db42ff_n = "66db42ff";

	public const string color_3c7394ff_n = "3c7394ff";

	public const string color_ff5e5eff_n = "ff5e5eff";


	public const string color_1a2437ff_n = "1a2437ff";

	public const string color_0f3c2eff_n = "0f3c2eff";

	public const string color_13f1ffff_n = "13f1ffff";

	public const string color_343f55ff_n = "343f55ff";

	public const string color_304156ff_n = "304156ff";

	public const string color_305633ff_n = "305633ff";

	public const string color_28292eff_d = "28292eff";

	public const string color_04090fff_n = "04090fff";

	public const string color_30ff00ff = "30ff00ff";

	public const string color_quest_color_tint = "41525bff";

	/// <summary>
	/// This has the same value as color_piece_item_odd below. Likewise, color_304156ff_n above and
	/// color_frame_02_default below share one value.
	/// </summary>
	public const string color_161c29ff = "161c29ff";

	public const string color_15181eff_d = "15181eff";

	public const string color_081019ff = "081019ff";

	public const string color_54BB84FF = "54BB84FF";

    /// <summary>
    /// GetEquipCharFrameColor picks one of these six frame colours by grade 1 to 6. It also falls
    /// back to entry 1 for any other grade, so adding a seventh grade means adding both a constant
    /// and a branch there.
    /// </summary>
    public const string color_equip_char_frame_1 = "c0804aff";
    public const string color_equip_char_frame_2 = "d1d7daff";
    public const string color_equip_char_frame_3 = "08c800ff";
    public const string color_equip_char_frame_4 = "007fd0ff";
    public const string color_equip_char_frame_5 = "a326c7ff";
    public const string color_equip_char_frame_6 = "ffd200ff";

    /// <summary>
    /// GetEquipCharBgColor uses these background colours the same way: grade 1 to 6 picks entry 1
    /// to 6, and any other grade reuses entry 1. For example, grade 2's "283139ff" parses to
    /// 40,49,57,255.
    /// </summary>
    public const string color_equip_char_bg_1 = "1f1b15ff";
    public const string color_equip_char_bg_2 = "283139ff";
    public const string color_equip_char_bg_3 = "003023ff";
    public const string color_equip_char_bg_4 = "002149ff";
    public const string color_equip_char_bg_5 = "260031ff";
    public const string color_equip_char_bg_6 = "381a0bff";

	public const string color_piece_item_odd = "161c29ff";

	public const string color_frame_02_default = "304156ff";

	public const string color_a17777ff_d = "a17777ff";

	/// <summary>
	/// "00000080" is black with alpha 0x80, which is 128. HexToColor turns that into 128/255, about
	/// 0.502, not exactly 0.5.
	/// </summary>
	public const string color_goblin_npc_d = "00000080";

	public const string color_ffffffff = "ffffffff";

	public const string color_bec3cbff = "bec3cbff";

	public const string color_fffc00ff = "fffc00ff";

	public const string color_666666ff = "666666ff";

	/// <summary>
	/// Both constants share the RGB 0,87,218. The first has alpha 0x66 (102, about 0.40 after
	/// HexToColor) and the second is fully opaque.
	/// </summary>
	public const string color_0057da66  = "0057da66";

	public const string color_0057daff  = "0057daff";

	public const string color_dc4e4eff = "dc4e4eff";

	public const string color_745e72ff = "745e72ff";

    /// <summary>
    /// Alpha 0x66 is 102, so this red draws at about forty percent opacity.
    /// </summary>
    public const string color_ff001266 = "ff001266";

    public const string color_e43e49ff = "e43e49ff";

    /// <summary>
    /// The name shows only six digits, but the value carries an ff alpha. HexToColor reads all
    /// eight characters, so the alpha pair must stay in the value.
    /// </summary>
    public const string color_c63c79 = "c63c79ff";

    public const string color_3cc67d = "3cc67dff";

	public const string color_0397ff = "0397ffff";

	/// <summary>
	/// Alpha 0xAB is 171, about 0.67. In the next constant, alpha 0x22 is 34, about 0.13, so that
	/// one is nearly transparent.
	/// </summary>
	public const string color_00BFFFAB = "00BFFFAB";

	public const string color_61727722 = "61727722";

	public const string color_FFCD00FF = "FFCD00FF";


	/// <summary>
	/// Glow start colours 1 to 6 pair with the end colours below. GetImgBoxGlowColor returns one of
	/// these strings, not a Color, chosen by grade and its isStart flag. For any grade outside 1 to
	/// 6 it returns start1 whatever isStart is.
	/// </summary>
	public const string color_box_glow_start1 = "A15E4AFF";

	public const string color_box_glow_start2 = "9491A1FF";

	public const string color_box_glow_start3 = "0EE133FF";

	public const string color_box_glow_start4 = "0DA9FFFF";

	public const string color_box_glow_start5 = "F116FFFF";

	public const string color_box_glow_start6 = "FFF700FF";



	/// <summary>
	/// These end colours are reached only when isStart is false and the grade is 1 to 6. For
	/// example, grade 4 returns "0C36FFFF", which parses to 12,54,255,255.
	/// </summary>
	public const string color_box_glow_end1 = "E26A3DFF";

	public const string color_box_glow_end2 = "B3B3B3FF";

	public const string color_box_glow_end3= "009927FF";

	public const string color_box_glow_end4 = "0C36FFFF";

	public const string color_box_glow_end5 = "A300DFFF";

	public const string color_box_glow_end6 = "FF9B14FF";


	/// <summary>
	/// GetEfResultImageColor selects these result colours by grade 1 to 6 and returns entry 1 for
	/// any other grade. Like the glow colours, they are returned as raw hex strings for the caller
	/// to parse.
	/// </summary>
	public const string color_ef_result_1 = "9F4F2BFF";

	public const string color_ef_result_2 = "B2B2B2FF";

	public const string color_ef_result_3 = "07FF1DFF";

	public const string color_ef_result_4 = "07BDFFFF";

	public const string color_ef_result_5 = "FB00FFFF";

	public const string color_ef_result_6 = "FFCE12FF";


	public const string color_bosstoken_n = "70A4BCFF";

	public const string color_archeology_n = "C4A080FF";


	/// <summary>
	/// The three HP bar colours are opaque. "00ff12ff" parses to 0,255,18,255, "f6ff00ff" to
	/// 246,255,0,255 and "ff2524ff" to 255,37,36,255.
	/// </summary>
	public const string color_hpbar_unit = "00ff12ff";

	public const string color_hpbar_enemy = "f6ff00ff";

	public const string color_hpbar_bg = "ff2524ff";

	/// <summary>
	/// Reads the first eight characters as four two-digit hex bytes in R, G, B, A order and returns
	/// them as a Color32. That Color32 is converted implicitly to the Color return type, dividing
	/// each channel by 255. For example, "1C333EFF" gives bytes 28,51,62,255 and Color(0.110,
	/// 0.200, 0.243, 1). A leading '#' is not handled, because the digits must start at index 0.
	/// Fewer than eight characters makes Substring throw ArgumentOutOfRangeException, a non-hex
	/// pair makes byte.Parse throw FormatException, and a null string throws. Characters after the
	/// eighth are ignored.
	/// </summary>
	public static Color HexToColor (string hex)
	{
		// The offsets 0, 2, 4 and 6 pick RR, GG, BB and AA. Changing that order would reinterpret
		// every colour constant in the class, because they are all written as RRGGBBAA.
		byte r = byte.Parse (hex.Substring (0, 2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse (hex.Substring (2, 2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse (hex.Substring (4, 2), System.Globalization.NumberStyles.HexNumber);
		byte a = byte.Parse (hex.Substring (6, 2), System.Globalization.NumberStyles.HexNumber);
		// Color32 keeps 0 to 255 bytes, and the implicit conversion to Color is where the /255
		// scaling happens. An "80" alpha therefore ends up as 128/255, not as 0.5 exactly.
		return new Color32 (r, g, b, a);
	}
		
	//상점
	public const string img_shop_CashPrice1_n = "img_shop_CashPrice1_n";

	/// <summary>
	/// CashPrice1 through CashPrice6 are chosen by GetShopItemCashTypeImage with a zero-based
	/// index. Index 0 gives CashPrice1_n, index 5 gives CashPrice6_n, and any other index gives
	/// null.
	/// </summary>
	public const string img_shop_CashPrice2_n = "img_shop_CashPrice2_n";

	public const string img_shop_CashPrice3_n = "img_shop_CashPrice3_n";

	public const string img_shop_CashPrice4_n = "img_shop_CashPrice4_n";

	public const string img_shop_CashPrice5_n = "img_shop_CashPrice5_n";

	public const string img_shop_CashPrice6_n = "img_shop_CashPrice6_n";

    public const string img_shop_WeekSpeedUp_n = "img_shop_WeekSpeedUp_n";

	public const string img_shop_BeginnerPack1_n = "img_shop_BeginnerPack1_n";

	public const string img_shop_BeginnerPack2_n = "img_shop_BeginnerPack2_n";

	public const string img_shop_CharPack1_n = "img_shop_CharPack1_n";

	public const string img_shop_CharPack2_n = "img_shop_CharPack2_n";

	public const string img_shop_EquipPack1_n = "img_shop_EquipPack1_n";

	public const string img_shop_EquipPack2_n = "img_shop_EquipPack2_n";

	public const string img_line_bar_02 = "img_line_bar_02";

	public const string img_line_bar_03 = "img_line_bar_03";

	public const string img_line_bar_05 = "img_line_bar_05";

	public const string img_line_bar_06 = "img_line_bar_06";


	//장비 제작
	public const string ico_equipmaking_d = "ico_equipmaking_d";

	/// <summary>
	/// Sprite-name constants store the atlas sprite name as their value, and that value is what
	/// lookups use. A name changed in the atlas therefore has to be changed in the string, not only
	/// in the field name.
	/// </summary>
	public const string ico_equipmaking_n = "ico_equipmaking_n";


	public const string img_treasure_chest_01 = "img_treasure_chest_01";

	public const string img_filter = "img_filter";

	public const string img_all = "img_all";
	//버튼
	public const string btn_01_n = "btn_01_n";

	/// <summary>
	/// The getters in this class pick _n when their isEnable flag is true and _d when it is false,
	/// and GetDungeonImageName uses _a for true. Constants declared in _n/_d or _n/_a pairs follow
	/// the same suffix pattern.
	/// </summary>
	public const string btn_02_n = "btn_02_n";

	public const string btn_03_n = "btn_03_n";

	public const string btn_04_d = "btn_04_d";

	public const string btn_04_n = "btn_04_n";

	public const string btn_05_n = "btn_05_n";

	public const string btn_06_n = "btn_06_n";

	public const string btn_06_a = "btn_06_a";

	public const string btn_07_d = "btn_07_d";

	public const string btn_07_n = "btn_07_n";

	public const string btn_08_n = "btn_08_n";

	public const string btn_09_d = "btn_09_d";

	public const string btn_09_n = "btn_09_n";

	public const string btn_10_n = "btn_10_n";

	public const string btn_11_n = "btn_11_n";

	public const string btn_12_n = "btn_12_n";

	public const string btn_12_a = "btn_12_a";

	public const string btn_14_n = "btn_14_n";

	public const string btn_14_d = "btn_14_d";

	public const string btn_15_n = "btn_15_n";

	public const string btn_15_d = "btn_15_d";

	public const string btn_16_n = "btn_16_n";

	public const string btn_16_a = "btn_16_a";

	public const string btn_19_n = "btn_19_n";

	public const string btn_24_a = "btn_24_a";

	public const string btn_24_n = "btn_24_n";

	public const string btn_25_d = "btn_25_d";

	public const string btn_25_n = "btn_25_n";

	public const string btn_27_n = "btn_27_n";

	public const string btn_28_n = "btn_28_n";

	public const string btn_29_n = "btn_29_n";

	public const string btn_29_a = "btn_29_a";

	public const string btn_30_n = "btn_30_n";

	public const string btn_switch_a = "btn_switch_a";
	public const string btn_switch_d = "btn_switch_d";

	public const string btn_control_a = "btn_control_a";
	public const string btn_control_d = "btn_control_d";

	//유저스킬
	public const string btn_userskill_01 = "btn_userskill_01";

	/// <summary>
	/// These btn_userskill_ names are fixed constants. GetUserSkillImageName builds
	/// img_userskill_&lt;type&gt;_n/_d names from a different prefix field, so the two sets name
	/// different sprites.
	/// </summary>
	public const string btn_userskill_02 = "btn_userskill_02";

	public const string btn_userskill_03 = "btn_userskill_03";

	public const string btn_userskill_04 = "btn_userskill_04";

	public const string btn_userskill_blank = "btn_userskill_blank";

	//토글 속도
	public const string btn_look_d = "btn_look_d";

	public const string btn_look_n = "btn_look_n";

	public const string btn_checkbox_a = "btn_checkbox_a";

	public const string btn_checkbox_n = "btn_checkbox_n";

	public const string btn_line_up_high = "btn_line_up_high";

	public const string btn_line_up_low = "btn_line_up_low";

	//이미지
	public const string img_bg_01 = "img_bg_01";

	public const string img_bg_02 = "img_bg_02";

	public const string img_bg_03 = "img_bg_03";

	public const string img_bg_05 = "img_bg_05";

	public const string img_bg_13 = "img_bg_13";

	public const string img_bg_14 = "img_bg_14";

	public const string ico_mission_a = "ico_mission_a";
	public const string ico_mission_n = "ico_mission_n";

	public const string img_window_02 = "img_window_02";

	public const string img_window_06 = "img_window_06";

	public const string img_triangle_01 = "img_triangle_01";

	public const string img_triangle_02 = "img_triangle_02";

	public const string img_triangle_03_n = "img_triangle_03_n";

	public const string img_triangle_03_d = "img_triangle_03_d";

	public const string img_box_table_07 = "img_box_table_07";

	public const string img_frame_elitedungeon_n = "img_frame_elitedungeon_n";
	public const string img_frame_elitedungeon_d = "img_frame_elitedungeon_d";

	public const string img_shop_QuestGoldGet_n = "img_shop_QuestGoldGet_n";

	public const string ico_buff_01_d = "ico_buff_01_d";
	public const string ico_buff_01_n = "ico_buff_01_n";

	public const string ico_buff_02_d = "ico_buff_02_d";
	public const string ico_buff_02_n = "ico_buff_02_n";

	public const string ico_buff_03_d = "ico_buff_03_d";
	public const string ico_buff_03_n = "ico_buff_03_n";

	/// <summary>
	/// The _01_ icon pairs (cash, gold, soul, honor, orb) are the ones
	/// GetMissionRewardTypeImageName returns. GetRewardTypeImageName returns the matching _02_
	/// pairs for the same reward types.
	/// </summary>
	public const string ico_cash_01_d = "ico_cash_01_d";
	public const string ico_cash_01_n = "ico_cash_01_n";

	public const string ico_gold_01_d = "ico_gold_01_d";
	public const string ico_gold_01_n = "ico_gold_01_n";

	public const string ico_soul_01_d = "ico_soul_01_d";
	public const string ico_soul_01_n = "ico_soul_01_n";

	public const string ico_honor_01_d = "ico_honor_01_d";
	public const string ico_honor_01_n = "ico_honor_01_n";

	public const string ico_orb_01_d = "ico_orb_01_d";
	public const string ico_orb_01_n = "ico_orb_01_n";

	public const string ico_orb_02_d = "ico_orb_02_d";
	public const string ico_orb_02_n = "ico_orb_02_n";

	/// <summary>
	/// GetRewardTypeImageName and GetEquipMakeIconImageName return ico_elite_01 for BossToken.
	/// GetBuffTypeImageName returns ico_elite_02 for BuffType.DailyToken.
	/// </summary>
	public const string ico_elite_01_n = "ico_elite_01_n";
	public const string ico_elite_01_d = "ico_elite_01_d";

	public const string ico_elite_02_n = "ico_elite_02_n";
	public const string ico_elite_02_d = "ico_elite_02_d";

	/// <summary>
	/// GetMissionRewardTypeImageName switches the _01 pair on isEnable for CharTranscendStone. Only
	/// an _n form exists for _02, and GetRewardTypeImageName returns it whatever isEnable is.
	/// </summary>
	public const string ico_coin_transcend_01_n = "ico_coin_transcend_01_n";
	public const string ico_coin_transcend_01_d = "ico_coin_transcend_01_d";

	public const string ico_coin_transcend_02_n = "ico_coin_transcend_02_n";

	public const string ico_allopen_n = "ico_allopen_n";
	public const string ico_allopen_d = "ico_allopen_d";

	public const string btn_33_n = "btn_33_n";
	public const string btn_33_d = "btn_33_d";

	public const string ico_autoprogress_01_n = "ico_autoprogress_01_n";
	public const string ico_autoprogress_01_d = "ico_autoprogress_01_d";

	public const string ico_autoprogress_02_n = "ico_autoprogress_02_n";
	public const string ico_autoprogress_02_d = "ico_autoprogress_02_d";

	public const string ico_alllvup_n = "ico_alllvup_n";
	public const string ico_alllvup_d = "ico_alllvup_d";

	public const string ico_alllvup_equal_n = "ico_alllvup_equal_n";
	public const string ico_alllvup_equal_d = "ico_alllvup_equal_d";

	public const string ico_alllvup_maxup_n = "ico_alllvup_maxup_n";
	public const string ico_alllvup_maxup_d = "ico_alllvup_maxup_d";

	public const string ico_look_03 = "ico_look_03";

	public const string img_lvup = "img_lvup";

	public const string img_lvup_d = "img_lvup_d";

	public const string img_lvup_font_n = "img_lvup_font_n";

	public const string img_lvup_font_d = "img_lvup_font_d";

	public const string img_plus_01 = "img_plus_01";

	public const string img_plus_01_d = "img_plus_01_d";

	public const string btn_arrow_01_n = "btn_arrow_01_n";

	public const string btn_arrow_01_d = "btn_arrow_01_d";

	public const string btn_arrow_02_n = "btn_arrow_02_n";

	public const string btn_arrow_02_d = "btn_arrow_02_d";

	public const string ico_cash_02_n = "ico_cash_02_n";
	public const string ico_cash_02_d = "ico_cash_02_d";

	/// <summary>
	/// GetMissionRewardTypeImageName maps EquipGradeFixTicket5 and EquipGradeFixTicket6 to the
	/// equip5 and equip6 _01 pairs. GetRewardTypeImageName maps the same tickets to the _02 pairs.
	/// </summary>
	public const string ico_coin_equip5_01_n = "ico_coin_equip5_01_n";
	public const string ico_coin_equip5_01_d = "ico_coin_equip5_01_d";

	public const string ico_coin_equip6_01_n = "ico_coin_equip6_01_n";
	public const string ico_coin_equip6_01_d = "ico_coin_equip6_01_d";

	public const string ico_coin_equip5_02_n = "ico_coin_equip5_02_n";
	public const string ico_coin_equip5_02_d = "ico_coin_equip5_02_d";

	public const string ico_coin_equip6_02_n = "ico_coin_equip6_02_n";
	public const string ico_coin_equip6_02_d = "ico_coin_equip6_02_d";

	public const string ico_coin_equip_01_n = "ico_coin_equip_01_n";
	public const string ico_coin_equip_01_d = "ico_coin_equip_01_d";

	public const string ico_coin_equip_02_n = "ico_coin_equip_02_n";
	public const string ico_coin_equip_02_d = "ico_coin_equip_02_d";

	/// <summary>
	/// The unit5 and unit6 coins follow the same pattern for CharGradeFixTicket5 and
	/// CharGradeFixTicket6: _01 pairs for mission rewards and _02 pairs for rewards.
	/// </summary>
	public const string ico_coin_unit5_01_n = "ico_coin_unit5_01_n";
	public const string ico_coin_unit5_01_d = "ico_coin_unit5_01_d";

	public const string ico_coin_unit6_01_n = "ico_coin_unit6_01_n";
	public const string ico_coin_unit6_01_d = "ico_coin_unit6_01_d";

	public const string ico_coin_unit5_02_n = "ico_coin_unit5_02_n";
	public const string ico_coin_unit5_02_d = "ico_coin_unit5_02_d";

	public const string ico_coin_unit6_02_n = "ico_coin_unit6_02_n";
	public const string ico_coin_unit6_02_d = "ico_coin_unit6_02_d";

	public const string ico_coin_unit_02_n = "ico_coin_unit_02_n";
	public const string ico_coin_unit_02_d = "ico_coin_unit_02_d";

	public const string ico_coin_unit_01_n = "ico_coin_unit_01_n";
	public const string ico_coin_unit_01_d = "ico_coin_unit_01_d";

	public const string ico_gold_02_n = "ico_gold_02_n";

	public const string ico_gold_02_d = "ico_gold_02_d";

	public const string ico_honor_02_n = "ico_honor_02_n";

	public const string img_team_dungeon = "img_team_dungeon";

	public const string ico_honor_02_d = "ico_honor_02_d";

	public const string ico_mileage_02_n = "ico_mileage_02_n";

	public const string ico_mileage_02_d = "ico_mileage_02_d";

	public const string ico_point_02_n = "ico_point_02_n";

	public const string ico_point_02_d = "ico_point_02_d";

	public const string ico_soul_02_n = "ico_soul_02_n";

	public const string ico_soul_02_d = "ico_soul_02_d";

	/// <summary>
	/// ico_abilitypoint_02 has only an _n form. The disabled VIPPoint icon in
	/// GetRewardTypeImageName is therefore taken from the _01 pair.
	/// </summary>
	public const string ico_abilitypoint_01_n = "ico_abilitypoint_01_n";

	public const string ico_abilitypoint_01_d = "ico_abilitypoint_01_d";
	public const string ico_abilitypoint_02_n = "ico_abilitypoint_02_n";

	public const string ico_weekspeedup_n = "ico_weekspeedup_n";

	public const string ico_weekspeedup_d = "ico_weekspeedup_d";

	//피스
	public const string ico_A_01 = "ico_A_01";

	public const string ico_B_01 = "ico_B_01";

	/// <summary>
	/// GetPieceIconImage picks the _1 set by grade and GetPieceIconLargeImage picks the _2 set. In
	/// both, any grade other than 1 to 5 falls through to the 06 entry.
	/// </summary>
	public const string ico_piece01_1 = "ico_piece01_1";
	public const string ico_piece02_1 = "ico_piece02_1";
	public const string ico_piece03_1 = "ico_piece03_1";
	public const string ico_piece04_1 = "ico_piece04_1";
	public const string ico_piece05_1 = "ico_piece05_1";
	public const string ico_piece06_1 = "ico_piece06_1";

	public const string ico_piece01_2 = "ico_piece01_2";
	public const string ico_piece02_2 = "ico_piece02_2";
	public const string ico_piece03_2 = "ico_piece03_2";
	public const string ico_piece04_2 = "ico_piece04_2";
	public const string ico_piece05_2 = "ico_piece05_2";
	public const string ico_piece06_2 = "ico_piece06_2";

	public const string ico_piece_list = "ico_piece_list";

	public const string ico_piece_list_d = "ico_piece_list_d";

	/// <summary>
	/// GetMissionRewardTypeImageName uses the ArcheologyExp _01 pair, and GetRewardTypeImageName
	/// uses the _02 pair.
	/// </summary>
	public const string ico_ArcheologyExp_01_n = "ico_ArcheologyExp_01_n";
	public const string ico_ArcheologyExp_01_d = "ico_ArcheologyExp_01_d";

	public const string ico_ArcheologyExp_02_n = "ico_ArcheologyExp_02_n";
	public const string ico_ArcheologyExp_02_d = "ico_ArcheologyExp_02_d";

	//메뉴

	public const string ico_stage_n = "ico_stage_n";

	public const string ico_stage_d = "ico_stage_d";

	public const string ico_loop_n = "ico_loop_n";

	public const string ico_loop_d = "ico_loop_d";

	public const string ico_time_d = "ico_time_d";

	public const string ico_time_n = "ico_time_n";

	public const string ico_team = "ico_team";


	public const string ico_team_add = "ico_team_add";

	public const string ico_next_n = "ico_next_n";

	public const string ico_quest_n = "ico_quest_n";

	public const string ico_quest_a = "ico_quest_a";

	public const string ico_character_n = "ico_character_n";

	public const string ico_character_a = "ico_character_a";

	public const string ico_dungeon_n = "ico_dungeon_n";

	public const string ico_dungeon_d = "ico_dungeon_d";

	public const string ico_dungeon_a = "ico_dungeon_a";

	public const string ico_explore_n = "ico_explore_n";

	public const string ico_explore_a = "ico_explore_a";

	public const string ico_treasure_n = "ico_treasure_n";

	public const string ico_treasure_a = "ico_treasure_a";

	public const string ico_todaymission_a = "ico_todaymission_a";

	public const string ico_todaymission_n = "ico_todaymission_n";

	public const string ico_lv_d = "ico_lv_d";

	public const string ico_lv_n = "ico_lv_n";

	public const string ico_center_camp = "ico_center_camp";

	public const string ico_watch_01_n = "ico_watch_01_n";

	public const string ico_watch_01_d = "ico_watch_01_d";

	public const string ico_quick_n = "ico_quick_n";

	public const string ico_quick_d = "ico_quick_d";

	public const string ico_arrow_n = "ico_arrow_n";

	public const string ico_arrow_d = "ico_arrow_d";

	public const string ico_next_d = "ico_next_d";

	public const string ico_pvp_n = "ico_pvp_n";

	public const string ico_pvp_a = "ico_pvp_a";

	/// <summary>
	/// This icon has _n and _a forms but no _d. GetRewardTypeImageName returns _n when PvPTicket is
	/// enabled and _a when it is disabled.
	/// </summary>
	public const string ico_coin_pvp_n = "ico_coin_pvp_n";

	public const string ico_coin_pvp_a = "ico_coin_pvp_a";

	public const string ico_shop_n = "ico_shop_n";

	public const string ico_shop_a = "ico_shop_a";

	public const string ico_buff_n = "ico_buff_n";

	public const string ico_buff_a = "ico_buff_a";

	public const string ico_charInven = "ico_charInven";

	public const string ico_equipInven = "ico_equipInven";

	public const string ico_custom_n = "ico_custom_n";

	public const string ico_custom_d = "ico_custom_d";

	//장비
	public const string ico_triangle = "ico_triangle";

	public const string ico_center_detail_tap_open = "ico_center_detail_tap_open";

	public const string ico_center_detail_tap_close = "ico_center_detail_tap_close";

	//속성
	public const string ico_heaven = "ico_heaven";

	/// <summary>
	/// GetCharTribeImageName returns ico_heaven, ico_middle and ico_devil for Tribe.Heaven,
	/// Tribe.Middle and Tribe.Devil. GetAttributeImageName returns ico_light and ico_dark for
	/// CharAttribute.Light and CharAttribute.Dark.
	/// </summary>
	public const string ico_middle = "ico_middle";

	public const string ico_devil = "ico_devil";

	public const string ico_light = "ico_light";

	public const string ico_dark = "ico_dark";

	//스텟 아이콘
	public const string ico_stat_atk = "ico_stat_atk";

	/// <summary>
	/// Both GetStatIconImageName overloads return these stat icons. The CharStatType overload maps
	/// CharInterval to ico_stat_regentime and RegenTime to ico_stat_revival_time, so the two names
	/// do not line up word for word with the enum members.
	/// </summary>
	public const string ico_stat_magic_atk = "ico_stat_magic_atk";

	public const string ico_stat_stamina = "ico_stat_stamina";

	public const string ico_stat_defense = "ico_stat_defense";

	public const string ico_stat_magic_defense = "ico_stat_magic_defense";

	public const string ico_stat_explore_01 = "ico_stat_explore_01";

	public const string ico_stat_atk_space = "ico_stat_atk_space";

	public const string ico_stat_atk_speed = "ico_stat_atk_speed";

	public const string ico_stat_critical_chance = "ico_stat_critical_chance";

	public const string ico_stat_critical_damage = "ico_stat_critical_damage";

	public const string ico_stat_dodge = "ico_stat_dodge";

	public const string ico_stat_regentime = "ico_stat_regentime";

	public const string ico_stat_revival_time = "ico_stat_revival_time";

	public const string ico_stat_speed = "ico_stat_speed";

	public const string ico_point_01_n = "ico_point_01_n";

	public const string ico_point_01_d = "ico_point_01_d";

	//파티
	public const string ico_center_team = "ico_center_team";

	public const string ico_center_team_add = "ico_center_team_add";

	public const string ico_center_team_explore = "ico_center_team_explore";

	/// <summary>
	/// GetMaterialTypeImageName, GetMaterialTypeDiableImageName and GetMissionRewardTypeImageName
	/// return the material _01 to _06 icons for Material1 to Material6. GetRewardTypeImageName uses
	/// the material2_ set instead.
	/// </summary>
	public const string ico_material_01_n = "ico_material_01_n";

	public const string ico_material_02_n = "ico_material_02_n";

	public const string ico_material_03_n = "ico_material_03_n";

	public const string ico_material_04_n = "ico_material_04_n";

	public const string ico_material_05_n = "ico_material_05_n";

	public const string ico_material_06_n = "ico_material_06_n";

	public const string ico_material_01_d = "ico_material_01_d";

	public const string ico_material_02_d = "ico_material_02_d";

	public const string ico_material_03_d = "ico_material_03_d";

	public const string ico_material_04_d = "ico_material_04_d";

	public const string ico_material_05_d = "ico_material_05_d";

	public const string ico_material_06_d = "ico_material_06_d";

	public const string ico_material2_01_n = "ico_material2_01_n";

	public const string ico_material2_02_n = "ico_material2_02_n";

	public const string ico_material2_03_n = "ico_material2_03_n";

	public const string ico_material2_04_n = "ico_material2_04_n";

	public const string ico_material2_05_n = "ico_material2_05_n";

	public const string ico_material2_06_n = "ico_material2_06_n";

	public const string ico_material2_01_d = "ico_material2_01_d";

	public const string ico_material2_02_d = "ico_material2_02_d";

	public const string ico_material2_03_d = "ico_material2_03_d";

	public const string ico_material2_04_d = "ico_material2_04_d";

	public const string ico_material2_05_d = "ico_material2_05_d";

	public const string ico_material2_06_d = "ico_material2_06_d";

	/// <summary>
	/// equipdust1 levels 01, 02 and 03 stand for normal, special and legend powder in
	/// GetEquipSellGetPowderImageName, GetMissionRewardTypeImageName and GetEquipMakeIconImageName.
	/// The equipdust2 icons have no _d forms, and GetRewardTypeImageName returns them whatever
	/// isEnable is.
	/// </summary>
	public const string ico_equipdust1_01_n = "ico_equipdust1_01_n";

	public const string ico_equipdust1_01_d = "ico_equipdust1_01_d";

	public const string ico_equipdust1_02_n = "ico_equipdust1_02_n";

	public const string ico_equipdust1_02_d = "ico_equipdust1_02_d";

	public const string ico_equipdust1_03_n = "ico_equipdust1_03_n";

	public const string ico_equipdust1_03_d = "ico_equipdust1_03_d";

	public const string ico_equipdust2_01 = "ico_equipdust2_01";

	public const string ico_equipdust2_02 = "ico_equipdust2_02";

	public const string ico_equipdust2_03 = "ico_equipdust2_03";

	public const string ico_evolve_n = "ico_evolve_n";

	public const string ico_evolve_d = "ico_evolve_d";

	public const string ico_transcend_n = "ico_transcend_n";

	public const string ico_transcend_d = "ico_transcend_d";

	public const string ico_partner_n = "ico_partner_n";

	public const string ico_partner_d = "ico_partner_d";

	public const string ico_look_02_n = "ico_look_02_n";

	public const string ico_look_02_d = "ico_look_02_d";

	public const string ico_gallery = "ico_gallery";

	public const string ico_list = "ico_list";

	public const string ico_quick_treasure = "ico_quick_treasure";

	public const string ico_quick_skill = "ico_quick_skill";

	/// <summary>
	/// Unlike most constants here, this value is not the member name: ico_quick_dungeon loads the
	/// sprite named ico_quick_vip. The next constant, ico_quick_pvp, likewise loads
	/// ico_quick_achieve.
	/// </summary>
	public const string ico_quick_dungeon = "ico_quick_vip";

	public const string ico_quick_pvp = "ico_quick_achieve";

	/// <summary>
	/// GetBuffTypeImageName returns the ico_autoticket pair for DailyDungeonAutoTicket. The reward
	/// getters use img_autoticket and img_autoticket_d instead.
	/// </summary>
	public const string ico_autoticket_n = "ico_autoticket_n";

	public const string ico_autoticket_d = "ico_autoticket_d";

	public const string img_autoticket = "img_autoticket";
	public const string img_autoticket_d = "img_autoticket_d";

	//유닛코인
	public const string ico_cash_unitcoin_n = "ico_cash_unitcoin_n";

	public const string ico_cash_unitcoin_d = "ico_cash_unitcoin_d";
	//장비코인
	public const string ico_cash_equipcoin_n = "ico_cash_equipcoin_n";

	public const string ico_cash_equipcoin_d = "ico_cash_equipcoin_d";


	public const string ico_auto_circle = "ico_auto_circle";

	public const string ico_refresh = "ico_refresh";

	public const string btn_circle_a = "btn_circle_a";

	public const string btn_circle_n = "btn_circle_n";

	//버프 type
	public const string ico_buff_speedx2 = "ico_buff_speedx2";

	/// <summary>
	/// The speed buff icons come in x2, x3 and x5 forms, each with a _d partner. No getter in this
	/// class selects among them.
	/// </summary>
	public const string ico_buff_speedx3 = "ico_buff_speedx3";

	public const string ico_buff_speedx5 = "ico_buff_speedx5";

	public const string ico_buff_speedx2_d = "ico_buff_speedx2_d";

	public const string ico_buff_speedx3_d = "ico_buff_speedx3_d";

	public const string ico_buff_speedx5_d = "ico_buff_speedx5_d";

	/// <summary>
	/// The shop tab icons come in _a and _n pairs. No getter in this class returns them.
	/// </summary>
	public const string ico_shop_buff_a = "ico_shop_buff_a";

	public const string ico_shop_buff_n = "ico_shop_buff_n";

	public const string ico_shop_cash_a = "ico_shop_cash_a";

	public const string ico_shop_cash_n = "ico_shop_cash_n";

	public const string ico_shop_equip_a = "ico_shop_equip_a";

	public const string ico_shop_equip_n = "ico_shop_equip_n";

	public const string ico_shop_event_a = "ico_shop_event_a";

	public const string ico_shop_event_n = "ico_shop_event_n";

	public const string ico_shop_goblin_a = "ico_shop_goblin_a";

	public const string ico_shop_goblin_n = "ico_shop_goblin_n";

	public const string ico_shop_honor_a = "ico_shop_honor_a";

	public const string ico_shop_honor_n = "ico_shop_honor_n";

	public const string ico_shop_mystery_a = "ico_shop_mystery_a";

	public const string ico_shop_mystery_n = "ico_shop_mystery_n";

	public const string ico_shop_package_a = "ico_shop_package_a";

	public const string ico_shop_package_n = "ico_shop_package_n";

	public const string ico_shop_unit_a = "ico_shop_unit_a";

	public const string ico_shop_unit_n = "ico_shop_unit_n";


	//옵션 아이콘
	public const string ico_option_attendance = "ico_option_attendance";

	/// <summary>
	/// No getter in this class returns any of the option-menu icon names.
	/// </summary>
	public const string ico_option_coupon = "ico_option_coupon";

	public const string ico_option_datasave = "ico_option_datasave";

	public const string ico_option_facebook = "ico_option_facebook";

	public const string ico_option_gamecenter = "ico_option_gamecenter";

	public const string ico_option_google = "ico_option_google";

	public const string ico_option_googleachievement = "ico_option_googleachievement";

	public const string ico_option_googleranking = "ico_option_googleranking";

	public const string ico_option_iosachievement = "ico_option_iosachievement";

	public const string ico_option_iosranking = "ico_option_iosranking";

	public const string ico_option_help = "ico_option_help";

	public const string ico_option_inquiry = "ico_option_inquiry";

	public const string ico_option_navercafe = "ico_option_navercafe";

	public const string ico_option_notice = "ico_option_notice";

	public const string ico_option_option = "ico_option_option";

	public const string ico_option_ranking = "ico_option_ranking";

	public const string ico_option_review = "ico_option_review";

	public const string ico_option_tweeter = "ico_option_tweeter";

	public const string ico_option_vip = "ico_option_vip";

	public const string ico_option_sound = "ico_option_sound";

	public const string ico_option_helpyoutube = "ico_option_helpyoutube";

	public const string ico_option_share = "ico_option_share";


	//언어 아이콘
	public const string ico_language_EN = "ico_language_EN";

	/// <summary>
	/// These language icons use ZH_CN and ZH_TW suffixes. The localized shop and gacha images
	/// further down use _TW and _JP, so the two families do not share one set of suffixes.
	/// </summary>
	public const string ico_language_KO = "ico_language_KO";

	public const string ico_language_JA = "ico_language_JA";

	public const string ico_language_FR = "ico_language_FR";

	public const string ico_language_IT = "ico_language_IT";

	public const string ico_language_PT = "ico_language_PT";

	public const string ico_language_ES = "ico_language_ES";

	public const string ico_language_ZH_CN = "ico_language_ZH_CN";

	public const string ico_language_ZH_TW = "ico_language_ZH_TW";

	public const string ico_dungeonstart_01_n = "ico_dungeonstart_01_n";

	public const string ico_dungeonstart_01_d = "ico_dungeonstart_01_d";

	/// <summary>
	/// GetMissionRewardTypeImageName returns ico_coin_dungeon_01 for BossToken, and
	/// GetRewardTypeImageName returns it for DungeonBossTicket.
	/// </summary>
	public const string ico_coin_dungeon_01_n = "ico_coin_dungeon_01_n";

	public const string ico_coin_dungeon_01_d = "ico_coin_dungeon_01_d";

	public const string ico_coin_dungeon_02_n = "ico_coin_dungeon_02_n";

	public const string ico_coin_dungeon_02_d = "ico_coin_dungeon_02_d";


	//유닛 클래스 프레임


	public const string img_frame_class_0 = "img_frame_class_0";

	/// <summary>
	/// This is a prefix, not a full name. GetEquipFrameClassMiniImageName appends the grade, so
	/// grade 3 gives "img_frame_class_mini_03", which is one of the names declared further down.
	/// Grade 0 is sent to img_frame_class_mini_blank instead.
	/// </summary>
	public const string img_frame_class_mini_0 = "img_frame_class_mini_0";

	public const string img_frame_class_mini_blank = "img_frame_class_mini_blank";

	public const string img_frame_class_blank = "img_frame_class_blank";

	public const string img_framedeck_mini_0 = "img_framedeck_mini_0";

	public const string img_framedeck_0 = "img_framedeck_0";

	public const string img_unit_medal_0 = "img_unit_medal_0";

	public const string img_unit_medal_mini_0 = "img_unit_medal_mini_0";

	/// <summary>
	/// GetEquipBgClassImageName and its two twins use this prefix. Grade 2 gives "img_bg_class_02";
	/// grade 0 is redirected to img_bg_class_blank before any formatting.
	/// </summary>
	public const string img_bg_class_0 = "img_bg_class_0";

	public const string img_slot_class_0 = "img_slot_class_0";

	public const string img_slot_class_blank = "img_slot_class_blank";

	/// <summary>
	/// GetCharIconImage uses this prefix. Grade 4 gives "img_pick_blank_unit_04".
	/// </summary>
	public const string img_pick_blank_unit_0 = "img_pick_blank_unit_0";


	//프레임 타입
	public const string img_frame_class_mini_01 = "img_frame_class_mini_01";

	/// <summary>
	/// These names are also returned directly by GetPowderFrameClassImageName: NormalPowder gives
	/// 01, SpecialPowder gives 02 and LegendPowder gives 06.
	/// </summary>
	public const string img_frame_class_mini_02 = "img_frame_class_mini_02";

	public const string img_frame_class_mini_03 = "img_frame_class_mini_03";

	public const string img_frame_class_mini_04 = "img_frame_class_mini_04";

	public const string img_frame_class_mini_05 = "img_frame_class_mini_05";

	public const string img_frame_class_mini_06 = "img_frame_class_mini_06";

	//피스 재료 타입
	public const string img_bg_class_blank = "img_bg_class_blank";

	/// <summary>
	/// GetPowderBgClassImageName returns 01, 02 and 06 for NormalPowder, SpecialPowder and
	/// LegendPowder. The prefix-based background getters produce the same names for grades 1 to 6.
	/// </summary>
	public const string img_bg_class_01 = "img_bg_class_01";

	public const string img_bg_class_02 = "img_bg_class_02";

	public const string img_bg_class_03 = "img_bg_class_03";

	public const string img_bg_class_04 = "img_bg_class_04";

	public const string img_bg_class_05 = "img_bg_class_05";

	public const string img_bg_class_06 = "img_bg_class_06";

	//프레임

	public const string img_frame_01 = "img_frame_01";

	public const string img_frame_02 = "img_frame_02";

	public const string img_frame_03 = "img_frame_03";

	public const string img_frame_04 = "img_frame_04";

	public const string img_frame_05 = "img_frame_05";

	public const string img_frame_06 = "img_frame_06";

	//랭크 상승 하락

	public const string ico_rank_up = "ico_rank_up";

	public const string ico_rank_stay = "ico_rank_stay";

	public const string ico_rank_down = "ico_rank_down";

	//원형

	public const string img_circle_bg_01 = "img_circle_bg_01";

	public const string img_circle_bg_02_n = "img_circle_bg_02_n";

	public const string img_circle_bg_02_d= "img_circle_bg_02_d";

	//던전 테마 이미지
	public const string img_dungeon_bg_home = "img_dungeon_bg_home";

	/// <summary>
	/// GetDungeonBgImageName maps zero-based dungeon index 0 to 5 onto _01 to _06.
	/// img_dungeon_bg_home is not part of that mapping.
	/// </summary>
	public const string img_dungeon_bg_01 = "img_dungeon_bg_01";

	public const string img_dungeon_bg_02 = "img_dungeon_bg_02";

	public const string img_dungeon_bg_03 = "img_dungeon_bg_03";

	public const string img_dungeon_bg_04 = "img_dungeon_bg_04";

	public const string img_dungeon_bg_05 = "img_dungeon_bg_05";

	public const string img_dungeon_bg_06 = "img_dungeon_bg_06";


	//업적 이미지
	public const string img_achievement_01 = "img_achievement_01";

	/// <summary>
	/// GetAchieveIconImageName maps iconId 1 to 18 one-to-one onto these eighteen achievement
	/// images and returns None for any other id.
	/// </summary>
	public const string img_achievement_02 = "img_achievement_02";

	public const string img_achievement_03 = "img_achievement_03";

	public const string img_achievement_04 = "img_achievement_04";

	public const string img_achievement_05 = "img_achievement_05";

	public const string img_achievement_06 = "img_achievement_06";

	public const string img_achievement_07 = "img_achievement_07";

	public const string img_achievement_08 = "img_achievement_08";

	public const string img_achievement_09 = "img_achievement_09";

	public const string img_achievement_10 = "img_achievement_10";

	public const string img_achievement_11 = "img_achievement_11";

	public const string img_achievement_12 = "img_achievement_12";

	public const string img_achievement_13 = "img_achievement_13";

	public const string img_achievement_14 = "img_achievement_14";

	public const string img_achievement_15 = "img_achievement_15";

	public const string img_achievement_16 = "img_achievement_16";

	public const string img_achievement_17 = "img_achievement_17";

	public const string img_achievement_18 = "img_achievement_18";


	//뒤에 깔리는 이미지
	public const string img_team_stage = "img_team_stage";

	public const string img_team_pvp = "img_team_pvp";

	public const string img_team_explore = "img_team_explore";

	//진행게이지바

	public const string img_progress_bar_01_normal = "img_progress_bar_01_normal";

	public const string img_progress_bar_01_auto = "img_progress_bar_01_auto";

	//일반 안내 이미지

	public const string img_message_bg = "img_message_bg";

	public const string img_message_bg_02 = "img_message_bg_02";

	public const string img_message_bg_03 = "img_message_bg_03";

	public const string img_message_bg_04_d = "img_message_bg_04_d";

	public const string img_message_bg_04 = "img_message_bg_04";


	//속도 퀵메뉴

	public const string img_quick_line = "img_quick_line";

	public const string img_quick_line_d = "img_quick_line_d";


	//캠프 스킬 일반
	public const string img_mastery_support_19_n = "img_mastery_support_19_n";

	public const string img_mastery_support_22_n = "img_mastery_support_22_n";

	//전설 피스 프레임
	public const string img_piece_grade_bg_07 = "img_piece_grade_bg_07";


	//프리미엄 상점

	public const string img_shop_SpeedUp2_n = "img_shop_SpeedUp2_n";

	/// <summary>
	/// These _n/_d pairs have the same img_shop_&lt;name&gt;_n/_d shape that GetPremiumShopBuffIcon
	/// builds from a PremiumShopItemId name.
	/// </summary>
	public const string img_shop_SpeedUp2_d = "img_shop_SpeedUp2_d";

	public const string img_shop_SpeedUp3_n = "img_shop_SpeedUp3_n";

	public const string img_shop_SpeedUp3_d = "img_shop_SpeedUp3_d";

	public const string img_event_01_d = "img_event_01_d";

	public const string img_event_01_n = "img_event_01_n";

	public const string img_shop_OfflineSpeedBuff_n = "img_shop_OfflineSpeedBuff_n";

	public const string img_shop_OfflineSpeedBuff_d = "img_shop_OfflineSpeedBuff_d";

	public const string img_shop_RebirthSoulBuff_n = "img_shop_RebirthSoulBuff_n";

	public const string img_shop_RebirthSoulBuff_d = "img_shop_RebirthSoulBuff_d";

	public const string img_shop_DungeonMaterialBuff_n = "img_shop_DungeonMaterialBuff_n";

	public const string img_shop_DungeonMaterialBuff_d = "img_shop_DungeonMaterialBuff_d";

	public const string img_shop_GameAuto_n = "img_shop_GameAuto_n";

	public const string img_shop_GameAuto_d = "img_shop_GameAuto_d";

	//이펙트 속성
	public const string ef_class_magic = "ef_class_magic";

	public const string ef_class_magic2 = "ef_class_magic2";

	public const string ef_class_magic3 = "ef_class_magic3";

	public const string ef_class_magic4 = "ef_class_magic4";

	public const string ef_class_light = "ef_class_light";

	public const string ef_class_light2 = "ef_class_light2";

	//기타 이미지

	public const string ef_glitter_01 = "ef_glitter_01";

	public const string img_exclamation_mark = "img_exclamation_mark";

	public const string img_facebook_medal_01 = "img_facebook_medal_01";

	public const string img_facebook_medal_02 = "img_facebook_medal_02";

	public const string img_facebook_medal_03 = "img_facebook_medal_03";

	public const string img_facebook_medal_04 = "img_facebook_medal_04";

	public const string img_unit_medal_01 = "img_unit_medal_01";

	public const string img_unit_medal_02 = "img_unit_medal_02";

	public const string img_unit_medal_03 = "img_unit_medal_03";

	public const string img_unit_medal_mini_01 = "img_unit_medal_mini_01";

	public const string img_unit_medal_mini_02 = "img_unit_medal_mini_02";

	public const string img_unit_medal_mini_03 = "img_unit_medal_mini_03";

	//피스

	public const string img_piece_atk = "img_piece_atk";

	/// <summary>
	/// GetPieceTypeImageName chooses among these 24 names, which are six stats times plain or _2
	/// times normal or _L. isLarge selects the _L names, a false isFull selects the _2 names, and
	/// magic_atk is reached only for PieceType.Atk with isMagAtk set.
	/// </summary>
	public const string img_piece_defense = "img_piece_defense";

	public const string img_piece_explore = "img_piece_explore";

	public const string img_piece_magic_atk = "img_piece_magic_atk";

	public const string img_piece_magic_defense = "img_piece_magic_defense";

	public const string img_piece_stamina = "img_piece_stamina";

	public const string img_piece_atk_2 = "img_piece_atk_2";

	public const string img_piece_defense_2 = "img_piece_defense_2";

	public const string img_piece_explore_2 = "img_piece_explore_2";

	public const string img_piece_magic_atk_2 = "img_piece_magic_atk_2";

	public const string img_piece_magic_defense_2 = "img_piece_magic_defense_2";

	public const string img_piece_stamina_2 = "img_piece_stamina_2";

	public const string img_piece_atk_L = "img_piece_atk_L";

	public const string img_piece_defense_L = "img_piece_defense_L";

	public const string img_piece_explore_L = "img_piece_explore_L";

	public const string img_piece_magic_atk_L = "img_piece_magic_atk_L";

	public const string img_piece_magic_defense_L = "img_piece_magic_defense_L";

	public const string img_piece_stamina_L = "img_piece_stamina_L";

	public const string img_piece_atk_L_2 = "img_piece_atk_L_2";

	public const string img_piece_defense_L_2 = "img_piece_defense_L_2";

	public const string img_piece_explore_L_2 = "img_piece_explore_L_2";

	public const string img_piece_magic_atk_L_2 = "img_piece_magic_atk_L_2";

	public const string img_piece_magic_defense_L_2 = "img_piece_magic_defense_L_2";

	public const string img_piece_stamina_L_2 = "img_piece_stamina_L_2";

	//PVP도전권
	public const string img_pvpbadge_01 = "img_pvpbadge_01";

	/// <summary>
	/// GetPvPGroupIcon maps Bronze through Legend onto badges 01 to 07 in order. Any other group
	/// also gets badge 01.
	/// </summary>
	public const string img_pvpbadge_02 = "img_pvpbadge_02";

	public const string img_pvpbadge_03 = "img_pvpbadge_03";

	public const string img_pvpbadge_04 = "img_pvpbadge_04";

	public const string img_pvpbadge_05 = "img_pvpbadge_05";

	public const string img_pvpbadge_06 = "img_pvpbadge_06";

	public const string img_pvpbadge_07 = "img_pvpbadge_07";

	//승패 이미지
	public const string img_victory_02 = "img_victory_02";

	public const string img_defeat_02 = "img_defeat_02";

	//pvp 시작 버튼

	public const string ico_pvpstart_n = "ico_pvpstart_n";

	public const string ico_pvpstart_d = "ico_pvpstart_d";

	public const string img_pvppoint = "img_pvppoint";

	public const string img_stone_none = "img_stone_none";

	/// <summary>
	/// GetRebirthStoneImageName maps RebirthStoneType.None and any unmatched value to
	/// img_stone_none. Bronze through EnhanceBronze map to 01 to 07 in the order they are tested.
	/// </summary>
	public const string img_stone_01 = "img_stone_01";

	public const string img_stone_02 = "img_stone_02";

	public const string img_stone_03 = "img_stone_03";

	public const string img_stone_04 = "img_stone_04";

	public const string img_stone_05 = "img_stone_05";

	public const string img_stone_06 = "img_stone_06";

	public const string img_stone_07 = "img_stone_07";

	public const string img_stone_08 = "img_stone_08";

	public const string img_stone_09 = "img_stone_09";

	public const string img_ability_stage = "img_ability_stage";

	public const string img_ability_expedition = "img_ability_expedition";

	public const string img_ability_battle = "img_ability_battle";


	/// <summary>
	/// GetEquipLinkImageName picks partner_miniequip 01 to 06 by grade and returns 01 for any other
	/// grade.
	/// </summary>
	public const string img_partner_miniequip_01 = "img_partner_miniequip_01";

	public const string img_partner_miniequip_02 = "img_partner_miniequip_02";

	public const string img_partner_miniequip_03 = "img_partner_miniequip_03";

	public const string img_partner_miniequip_04 = "img_partner_miniequip_04";

	public const string img_partner_miniequip_05 = "img_partner_miniequip_05";

	public const string img_partner_miniequip_06 = "img_partner_miniequip_06";

	public const string img_shop_box_table_blue = "img_shop_box_table_blue";

	public const string img_shop_box_table_green = "img_shop_box_table_green";

	public const string img_camp_01 = "img_camp_01";

	public const string img_camp_02 = "img_camp_02";

	public const string img_camp_03 = "img_camp_03";


	public const string ico_ranking_n = "ico_ranking_n";
	public const string ico_ranking_a = "ico_ranking_a";
	public const string ico_idlemode_n = "ico_idlemode_n";
	public const string ico_idlemode_a = "ico_idlemode_a";
	public const string ico_rotation_n = "ico_rotation_n";
	public const string ico_rotation_a = "ico_rotation_a";
	public const string ico_mailbox_n = "ico_mailbox_n";
	public const string ico_mailbox_a = "ico_mailbox_a";
	public const string ico_triangle_n = "ico_triangle_n";
	public const string ico_triangle_a = "ico_triangle_a";
	public const string ico_dictionary_n = "ico_dictionary_n";
	public const string ico_dictionary_a = "ico_dictionary_a";
	public const string ico_memory_n = "ico_memory_n";
	public const string ico_memory_a = "ico_memory_a";
	public const string ico_achievement_n = "ico_achievement_n";
	public const string ico_achievement_a = "ico_achievement_a";
	public const string btn_more_n = "btn_more_n";
	public const string btn_more_a = "btn_more_a";
	public const string img_box_table_25_n = "img_box_table_25_n";
	public const string img_box_table_25_a = "img_box_table_25_a";
	public const string btn_chatting_a = "btn_chatting_a";
	public const string btn_chatting_d = "btn_chatting_d";
	public const string ico_chatting_n = "ico_chatting_n";
	public const string ico_chatting_d = "ico_chatting_d";
	public const string ico_signal_on = "ico_signal_on";
	public const string ico_signal_off = "ico_signal_off";
	public const string btn_capsule_n = "btn_capsule_n";
	public const string btn_capsule_d = "btn_capsule_d";

	//퀘스트
	private const string img_quest_01_d = "img_quest_01_d";
	/// <summary>
	/// The quest images are private, so outside code reaches them only through
	/// GetQuestNormalImageName and GetQuestDisableImageName, which cover ids 1 to 26.
	/// </summary>
	private const string img_quest_02_d = "img_quest_02_d";
	private const string img_quest_03_d = "img_quest_03_d";
	private const string img_quest_04_d = "img_quest_04_d";
	private const string img_quest_05_d = "img_quest_05_d";
	private const string img_quest_06_d = "img_quest_06_d";
	private const string img_quest_07_d = "img_quest_07_d";
	private const string img_quest_08_d = "img_quest_08_d";
	private const string img_quest_09_d = "img_quest_09_d";
	private const string img_quest_10_d = "img_quest_10_d";
	private const string img_quest_11_d = "img_quest_11_d";
	private const string img_quest_12_d = "img_quest_12_d";
	private const string img_quest_13_d = "img_quest_13_d";
	private const string img_quest_14_d = "img_quest_14_d";
	private const string img_quest_15_d = "img_quest_15_d";
	private const string img_quest_16_d = "img_quest_16_d";
	private const string img_quest_17_d = "img_quest_17_d";
	private const string img_quest_18_d = "img_quest_18_d";
	private const string img_quest_19_d = "img_quest_19_d";
	private const string img_quest_20_d = "img_quest_20_d";
	private const string img_quest_21_d = "img_quest_21_d";
	private const string img_quest_22_d = "img_quest_22_d";
	private const string img_quest_23_d = "img_quest_23_d";
	private const string img_quest_24_d = "img_quest_24_d";
	private const string img_quest_25_d = "img_quest_25_d";
	private const string img_quest_26_d = "img_quest_26_d";

	/// <summary>
	/// These are the _n quest images returned by GetQuestNormalImageName. They are numbered to
	/// match the _d set above one for one.
	/// </summary>
	private const string img_quest_01_n = "img_quest_01_n";
	private const string img_quest_02_n = "img_quest_02_n";
	private const string img_quest_03_n = "img_quest_03_n";
	private const string img_quest_04_n = "img_quest_04_n";
	private const string img_quest_05_n = "img_quest_05_n";
	private const string img_quest_06_n = "img_quest_06_n";
	private const string img_quest_07_n = "img_quest_07_n";
	private const string img_quest_08_n = "img_quest_08_n";
	private const string img_quest_09_n = "img_quest_09_n";
	private const string img_quest_10_n = "img_quest_10_n";
	private const string img_quest_11_n = "img_quest_11_n";
	private const string img_quest_12_n = "img_quest_12_n";
	private const string img_quest_13_n = "img_quest_13_n";
	private const string img_quest_14_n = "img_quest_14_n";
	private const string img_quest_15_n = "img_quest_15_n";
	private const string img_quest_16_n = "img_quest_16_n";
	private const string img_quest_17_n = "img_quest_17_n";
	private const string img_quest_18_n = "img_quest_18_n";
	private const string img_quest_19_n = "img_quest_19_n";
	private const string img_quest_20_n = "img_quest_20_n";
	private const string img_quest_21_n = "img_quest_21_n";
	private const string img_quest_22_n = "img_quest_22_n";
	private const string img_quest_23_n = "img_quest_23_n";
	private const string img_quest_24_n = "img_quest_24_n";
	private const string img_quest_25_n = "img_quest_25_n";
	private const string img_quest_26_n = "img_quest_26_n";

	//유닛 클래스
	private const string img_class_atk_01 = "img_class_atk_01";
	/// <summary>
	/// The _01 class icons serve GetCharTypeMiniImageName and GetCharTypeBuffImageName, and the _02
	/// icons serve GetCharTypeFullImageName. They are private, so the getters are the only way to
	/// reach them.
	/// </summary>
	private const string img_class_defense_01 = "img_class_defense_01";
	private const string img_class_healing_01 = "img_class_healing_01";
	private const string img_class_magic_atk_01 = "img_class_magic_atk_01";
	private const string img_class_magic_defense_01 = "img_class_magic_defense_01";
	private const string img_class_support_01 = "img_class_support_01";

	private const string img_class_atk_02 = "img_class_atk_02";
	private const string img_class_defense_02 = "img_class_defense_02";
	private const string img_class_healing_02 = "img_class_healing_02";
	private const string img_class_magic_atk_02 = "img_class_magic_atk_02";
	private const string img_class_magic_defense_02 = "img_class_magic_defense_02";
	private const string img_class_support_02 = "img_class_support_02";

	private const string img_class_orange_01 = "img_class_orange_01";
	/// <summary>
	/// GetCharTypeBgMiniImageName and GetCharTypeBgFullImageName use these coloured class
	/// backgrounds: orange for Dealer, blue for Tanker, green for Healer and violet for Supporter.
	/// </summary>
	private const string img_class_blue_01 = "img_class_blue_01";
	private const string img_class_green_01 = "img_class_green_01";
	private const string img_class_violet_01 = "img_class_violet_01";

	private const string img_class_orange_02 = "img_class_orange_02";
	private const string img_class_blue_02 = "img_class_blue_02";
	private const string img_class_green_02 = "img_class_green_02";
	private const string img_class_violet_02 = "img_class_violet_02";

	//유닛 프레임
	public const string img_frame_blank_01 = "img_frame_blank_01";
	/// <summary>
	/// The tribe frame getters map Heaven to blue, Middle to green and Devil to red.
	/// img_frame_blank_01 is public while the coloured frames are private, so outside code can name
	/// the blank frame directly but reaches coloured frames only through the tribe getters.
	/// </summary>
	private const string img_frame_blue_01 = "img_frame_blue_01";
	private const string img_frame_green_01 = "img_frame_green_01";
	private const string img_frame_red_01 = "img_frame_red_01";

	public const string img_frame_blank_bg = "img_frame_blank_bg";
	private const string img_frame_blank_02 = "img_frame_blank_02";
	private const string img_frame_blue_02 = "img_frame_blue_02";
	private const string img_frame_green_02 = "img_frame_green_02";
	private const string img_frame_red_02 = "img_frame_red_02";

	/// <summary>
	/// GetCharFrameBgMiniImageName returns the _bg names by tribe. GetCharEquipBgImageName and
	/// GetCharEquipEmptyBgMiniImageName both return the _box names, using the same tribe mapping.
	/// </summary>
	private const string img_frame_blue_bg = "img_frame_blue_bg";
	private const string img_frame_green_bg = "img_frame_green_bg";
	private const string img_frame_red_bg = "img_frame_red_bg";

	private const string img_frame_blue_box = "img_frame_blue_box";
	private const string img_frame_green_box = "img_frame_green_box";
	private const string img_frame_red_box = "img_frame_red_box";

	/// <summary>
	/// GetCharEvolveFrameMiniImageName returns the framedeck _01 names by tribe, and
	/// GetCharEvolveFrameFullImageName returns the _02 names.
	/// </summary>
	private const string img_framedeck_blue_01 = "img_framedeck_blue_01";
	private const string img_framedeck_green_01 = "img_framedeck_green_01";
	private const string img_framedeck_red_01 = "img_framedeck_red_01";

	private const string img_framedeck_blue_02 = "img_framedeck_blue_02";
	private const string img_framedeck_green_02 = "img_framedeck_green_02";
	private const string img_framedeck_red_02 = "img_framedeck_red_02";

	/// <summary>
	/// GetCharSpecialSkillImageName returns this name for SpecialSkillType.None, so a unit without
	/// a special skill still gets a sprite name.
	/// </summary>
	private const string ico_blank = "ico_blank";

	//등급 폰트
	private const string img_font_N_01 = "img_font_N_01";
	/// <summary>
	/// Grades 1 to 6 map to N, Nplus, R, Rplus, SR and SRplus in that order. The _01 set is used
	/// for mini views and the _02 set for full views, and the character and equipment getters share
	/// both sets.
	/// </summary>
	private const string img_font_Nplus_01 = "img_font_Nplus_01";
	private const string img_font_R_01 = "img_font_R_01";
	private const string img_font_Rplus_01 = "img_font_Rplus_01";
	private const string img_font_SR_01 = "img_font_SR_01";
	private const string img_font_SRplus_01 = "img_font_SRplus_01";

	private const string img_font_N_02 = "img_font_N_02";
	private const string img_font_Nplus_02 = "img_font_Nplus_02";
	private const string img_font_R_02 = "img_font_R_02";
	private const string img_font_Rplus_02 = "img_font_Rplus_02";
	private const string img_font_SR_02 = "img_font_SR_02";
	private const string img_font_SRplus_02 = "img_font_SRplus_02";

	private const string img_equip_category_01 = "img_equip_category_01";
	private const string img_equip_category_02 = "img_equip_category_02";
	private const string img_equip_category_03 = "img_equip_category_03";
	private const string img_equip_category_04 = "img_equip_category_04";

	/// <summary>
	/// Grades 1 and 2 share copper, 3 and 4 share silver, and 5 and 6 share gold. The star getters
	/// and GetCharEquipBgMiniImageName apply this pairing.
	/// </summary>
	private const string img_star_copper = "img_star_copper";
	private const string img_star_silver = "img_star_silver";
	private const string img_star_gold = "img_star_gold";

	public const string img_slot_blank = "img_slot_blank";
	private const string img_slot_copper = "img_slot_copper";
	private const string img_slot_silver = "img_slot_silver";
	private const string img_slot_gold = "img_slot_gold";

	private const string img_frame_copper_01 = "img_frame_copper_01";
	private const string img_frame_silver_01 = "img_frame_silver_01";
	private const string img_frame_gold_01 = "img_frame_gold_01";

	private const string img_frame_copper_02 = "img_frame_copper_02";
	private const string img_frame_silver_02 = "img_frame_silver_02";
	private const string img_frame_gold_02 = "img_frame_gold_02";

	private const string img_frame_copper_bg = "img_frame_copper_bg";
	private const string img_frame_silver_bg = "img_frame_silver_bg";
	private const string img_frame_gold_bg = "img_frame_gold_bg";

	/// <summary>
	/// The medal getters map transcend 1 to copper, 2 to silver and 3 to gold. Any other transcend
	/// value, including 0, returns null.
	/// </summary>
	private const string img_medal_copper_01 = "img_medal_copper_01";
	private const string img_medal_silver_01 = "img_medal_silver_01";
	private const string img_medal_gold_01 = "img_medal_gold_01";

	private const string img_medal_copper_02 = "img_medal_copper_02";
	private const string img_medal_silver_02 = "img_medal_silver_02";
	private const string img_medal_gold_02 = "img_medal_gold_02";

	/// <summary>
	/// This is a prefix for GetStarSetImageName. Grade 4 gives "img_starset_04".
	/// </summary>
	public const string img_starset_0 = "img_starset_0";

	/// <summary>
	/// GetPieceMidBgImageName returns the _01 names by tribe. GetPieceLargeBgImageName and
	/// GetPieceBgFullImageName both return the _02 names.
	/// </summary>
	private const string img_piece_bg_blue_01 = "img_piece_bg_blue_01";
	private const string img_piece_bg_green_01 = "img_piece_bg_green_01";
	private const string img_piece_bg_red_01 = "img_piece_bg_red_01";

	private const string img_piece_bg_blue_02 = "img_piece_bg_blue_02";
	private const string img_piece_bg_green_02 = "img_piece_bg_green_02";
	private const string img_piece_bg_red_02 = "img_piece_bg_red_02";

	/// <summary>
	/// These are prefixes. Grade 5 gives "img_piece_grade_05" and "img_piece_grade_bg_05", and
	/// grade 7 produces "img_piece_grade_bg_07", the name of the constant declared earlier.
	/// </summary>
	public const string img_piece_grade_0 = "img_piece_grade_0";

	public const string img_piece_grade_bg_0 = "img_piece_grade_bg_0";

	/// <summary>
	/// This is the prefix for GetPremiumShopBuffIcon. An enum name and an _n or _d suffix are
	/// appended to it.
	/// </summary>
	public const string img_shop_ = "img_shop_";

	//대화 색상
	public const string talk_color_Normal = "70a4bcff";
	/// <summary>
	/// GetTalkColor parses these talk colours. talk_color_Normal holds "70a4bcff", the same value
	/// as color_70a4bcff_n, but the two are separate constants.
	/// </summary>
	public const string talk_color_Emphasis = "d96161ff";
	public const string talk_color_GameCode = "0fb8ffff";
	public const string talk_color_GameTip = "63d141ff";
	public const string talk_color_Meme = "dbb637ff";
	public const string talk_color_Special = "ffffffff";

	/// <summary>
	/// GetMasterySkillFrameImageName maps point values 1 to 5 onto these camp frames and returns
	/// string.Empty for any other value.
	/// </summary>
	public const string img_frame_camp_01 = "img_frame_camp_01";
	public const string img_frame_camp_02 = "img_frame_camp_02";
	public const string img_frame_camp_03 = "img_frame_camp_03";
	public const string img_frame_camp_04 = "img_frame_camp_04";
	public const string img_frame_camp_05 = "img_frame_camp_05";

	/// <summary>
	/// These two values include the text "color_". Passed straight to HexToColor, "co" would be
	/// read as the red byte and byte.Parse would throw a FormatException. GetCampMysteryBgBarColor
	/// strips the prefix first.
	/// </summary>
	public const string color_00f0ffff = "color_00f0ffff";
	public const string color_04090fff = "color_04090fff";

	/// <summary>
	/// GetCharImmunityImageName returns 01 for PhyShield and 02 for MagShield.
	/// </summary>
	public const string img_damage_immunity_01 = "img_damage_immunity_01";
	public const string img_damage_immunity_02 = "img_damage_immunity_02";

	/// <summary>
	/// The weekly gacha images exist in KO, EN, TW and JP versions, each with a base, a grade and a
	/// plusbonus form.
	/// </summary>
	public const string img_weekgacha_KO = "img_weekgacha_KO";
	public const string img_weekgacha_grade_KO = "img_weekgacha_grade_KO";
	public const string img_weekgacha_plusbonus_KO = "img_weekgacha_plusbonus_KO";
	public const string img_weekgacha_EN = "img_weekgacha_EN";
	public const string img_weekgacha_grade_EN = "img_weekgacha_grade_EN";
	public const string img_weekgacha_plusbonus_EN = "img_weekgacha_plusbonus_EN";
	public const string img_weekgacha_TW = "img_weekgacha_TW";
	public const string img_weekgacha_grade_TW = "img_weekgacha_grade_TW";
	public const string img_weekgacha_plusbonus_TW = "img_weekgacha_plusbonus_TW";
	public const string img_weekgacha_JP = "img_weekgacha_JP";
	public const string img_weekgacha_grade_JP = "img_weekgacha_grade_JP";
	public const string img_weekgacha_plusbonus_JP = "img_weekgacha_plusbonus_JP";

	/// <summary>
	/// The premium font images exist only in KO and EN versions.
	/// </summary>
	public const string img_Premium_Speed_Smallfont_KO = "img_Premium_Speed_Smallfont_KO";
	public const string img_Premium_Speed_Smallfont_EN = "img_Premium_Speed_Smallfont_EN";
	public const string img_Premium_Speed_Largefont_KO = "img_Premium_Speed_Largefont_KO";
	public const string img_Premium_Speed_Largefont_EN = "img_Premium_Speed_Largefont_EN";
	public const string img_Premium_Bonus_Smallfont_KO = "img_Premium_Bonus_Smallfont_KO";
	public const string img_Premium_Bonus_Smallfont_EN = "img_Premium_Bonus_Smallfont_EN";
	public const string img_Premium_Bonus_Largefont_KO = "img_Premium_Bonus_Largefont_KO";
	public const string img_Premium_Bonus_Largefont_EN = "img_Premium_Bonus_Largefont_EN";

	public const string img_shop_StarterPackage_Lv_Title_KO = "img_shop_StarterPackage_Lv_Title_KO";
	public const string img_shop_StarterPackage_Lv_Title_EN = "img_shop_StarterPackage_Lv_Title_EN";
	public const string img_shop_StarterPackage_Lv_Title_TW = "img_shop_StarterPackage_Lv_Title_TW";
	public const string img_shop_StarterPackage_Lv_Title_JP = "img_shop_StarterPackage_Lv_Title_JP";
	public const string img_shop_StarterPackage_Day20_EN = "img_shop_StarterPackage_Day20_EN";
	public const string img_shop_StarterPackage_Day20_KO = "img_shop_StarterPackage_Day20_KO";
	public const string img_shop_StarterPackage_Day_Title_EN = "img_shop_StarterPackage_Day_Title_EN";
	public const string img_shop_StarterPackage_Day_Title_JP = "img_shop_StarterPackage_Day_Title_JP";
	public const string img_shop_StarterPackage_Day_Title_KO = "img_shop_StarterPackage_Day_Title_KO";
	public const string img_shop_StarterPackage_Day_Title_TW = "img_shop_StarterPackage_Day_Title_TW";
	public const string img_shop_StarterPackage_Special_Title_KO = "img_shop_StarterPackage_Special_Title_KO";
	public const string img_shop_StarterPackage_Special_Title_JP = "img_shop_StarterPackage_Special_Title_JP";
	public const string img_shop_StarterPackage_Special_Title_EN = "img_shop_StarterPackage_Special_Title_EN";
	public const string img_shop_StarterPackage_Special_KO = "img_shop_StarterPackage_Special_KO";
	public const string img_shop_StarterPackage_Special_EN = "img_shop_StarterPackage_Special_EN";
	public const string img_shop_StarterPackage_Special_JP = "img_shop_StarterPackage_Special_JP";
	public const string img_shop_StarterPackage_Lv15_KO = "img_shop_StarterPackage_Lv15_KO";
	public const string img_shop_StarterPackage_Lv15_EN = "img_shop_StarterPackage_Lv15_EN";
	public const string img_shop_StarterPackage_Lv15_JP = "img_shop_StarterPackage_Lv15_JP";
	public const string img_shop_StarterPackage_Lv15_TW = "img_shop_StarterPackage_Lv15_TW";
	public const string img_shop_StarterPackage_Lv30_EN = "img_shop_StarterPackage_Lv30_EN";
	public const string img_shop_StarterPackage_Lv30_JP = "img_shop_StarterPackage_Lv30_JP";
	public const string img_shop_StarterPackage_Lv30_KO = "img_shop_StarterPackage_Lv30_KO";
	public const string img_shop_StarterPackage_Lv30_TW = "img_shop_StarterPackage_Lv30_TW";
	public const string img_shop_StarterPackage_Lv50_EN = "img_shop_StarterPackage_Lv50_EN";
	public const string img_shop_StarterPackage_Lv50_JP = "img_shop_StarterPackage_Lv50_JP";
	public const string img_shop_StarterPackage_Lv50_KO = "img_shop_StarterPackage_Lv50_KO";
	public const string img_shop_StarterPackage_Lv50_TW = "img_shop_StarterPackage_Lv50_TW";

	public const string img_treasure_minibox_01 = "img_treasure_minibox_01";
	public const string img_treasure_minibox_02 = "img_treasure_minibox_02";
	public const string img_treasure_minibox_03 = "img_treasure_minibox_03";
	public const string img_treasure_minibox_04 = "img_treasure_minibox_04";

	/// <summary>
	/// GetCapsuleImageName builds names from img_dimension_capsule_ rather than returning these
	/// img_capsule_ constants.
	/// </summary>
	public const string img_capsule_01_n = "img_capsule_01_n";
	public const string img_capsule_02_n = "img_capsule_02_n";
	public const string img_capsule_03_n = "img_capsule_03_n";
	public const string img_capsule_04_n = "img_capsule_04_n";

	/// <summary>
	/// From here on the fields are static strings, not consts. They are read at run time, and
	/// reassigning one changes the output of every getter that formats with it. This prefix feeds
	/// GetCharLvSkillImageName and, through it, GetPieceBuffImageName.
	/// </summary>
	public static string img_lvskill_ = "img_lvskill_";

	/// <summary>
	/// This is the prefix for GetDungeonImageName. Dungeon index 0 becomes "img_dungeon_01_a" when
	/// enabled.
	/// </summary>
	public static string img_dungeon_0 = "img_dungeon_0";

	//퀘스트, 던전, 탐색 획득 아이템 매칭 이미지
	public static string ico_treasure_ = "ico_";

	/// <summary>
	/// ico_treasure_ holds only "ico_", so GetTreasureIconImageName(12, true) gives "ico_12_n".
	/// GetTreasureTypeImageName returns the treasure category icons declared here.
	/// </summary>
	public static string ico_treasure_growth = "ico_treasure_growth";

	public static string ico_treasure_warp = "ico_treasure_warp";

	public static string ico_treasure_pvp = "ico_treasure_pvp";

	public static string ico_treasure_explore = "ico_treasure_explore";

	public static string ico_treasure_todaymission = "ico_treasure_todaymission";

	public static string ico_treasure_shop = "ico_treasure_shop";

//이미지 아틀라스, sprite 네임.

	public static string img_userskill_blank = "img_userskill_blank";

	/// <summary>
	/// GetUserSkillImageName uses this prefix. img_userskill_blank just above is a fixed name that
	/// no getter in this class returns.
	/// </summary>
	public static string img_userskill_ = "img_userskill_";

	/// <summary>
	/// GetEquipIdInAtlas subtracts this offset, so equipId 10023 becomes atlas index 23. The field
	/// is public, static and writable, so assigning it shifts every later result.
	/// </summary>
	public static int _equipIdIndex = 10000;


	/// <summary>
	/// Uses a switch to map quest ids 1 to 26 onto the private _n names. For example, questId 7
	/// gives "img_quest_07_n". Any other id, including 0, negatives and 27 and above, returns null,
	/// which a caller has to handle before using the result as a sprite name.
	/// </summary>
	public static string GetQuestNormalImageName (int questId)
	{
		switch (questId) {
		case 1:
			return img_quest_01_n;
		case 2:
			return img_quest_02_n;
		case 3:
			return img_quest_03_n;
		case 4:
			return img_quest_04_n;
		case 5:
			return img_quest_05_n;
		case 6:
			return img_quest_06_n;
		case 7:
			return img_quest_07_n;
		case 8:
			return img_quest_08_n;
		case 9:
			return img_quest_09_n;
		case 10:
			return img_quest_10_n;
		case 11:
			return img_quest_11_n;
		case 12:
			return img_quest_12_n;
		case 13:
			return img_quest_13_n;
		case 14:
			return img_quest_14_n;
		case 15:
			return img_quest_15_n;
		case 16:
			return img_quest_16_n;
		case 17:
			return img_quest_17_n;
		case 18:
			return img_quest_18_n;
		case 19:
			return img_quest_19_n;
		case 20:
			return img_quest_20_n;
		case 21:
			return img_quest_21_n;
		case 22:
			return img_quest_22_n;
		case 23:
			return img_quest_23_n;
		case 24:
			return img_quest_24_n;
		case 25:
			return img_quest_25_n;
		case 26:
			return img_quest_26_n;
		// Out-of-range ids end here with null, not with None as some other getters return.
		default:
			return null;
		}
	}

	/// <summary>
	/// Mirrors GetQuestNormalImageName case for case but returns the _d names, so questId 7 gives
	/// "img_quest_07_d" and unknown ids again give null.
	/// </summary>
	public static string GetQuestDisableImageName (int questId)
	{
		switch (questId) {
		case 1:
			return img_quest_01_d;
		case 2:
			return img_quest_02_d;
		case 3:
			return img_quest_03_d;
		case 4:
			return img_quest_04_d;
		case 5:
			return img_quest_05_d;
		case 6:
			return img_quest_06_d;
		case 7:
			return img_quest_07_d;
		case 8:
			return img_quest_08_d;
		case 9:
			return img_quest_09_d;
		case 10:
			return img_quest_10_d;
		case 11:
			return img_quest_11_d;
		case 12:
			return img_quest_12_d;
		case 13:
			return img_quest_13_d;
		case 14:
			return img_quest_14_d;
		case 15:
			return img_quest_15_d;
		case 16:
			return img_quest_16_d;
		case 17:
			return img_quest_17_d;
		case 18:
			return img_quest_18_d;
		case 19:
			return img_quest_19_d;
		case 20:
			return img_quest_20_d;
		case 21:
			return img_quest_21_d;
		case 22:
			return img_quest_22_d;
		case 23:
			return img_quest_23_d;
		case 24:
			return img_quest_24_d;
		case 25:
			return img_quest_25_d;
		case 26:
			return img_quest_26_d;
		default:
			return null;
		}
	} //분석해서. 유닛 타입별 아틀라스 이미지명 리턴.

	/// <summary>
	/// Only AtkType.Physical gets ico_stat_atk. Every other AtkType value gets ico_stat_magic_atk,
	/// so this method never returns null.
	/// </summary>
	public static string GetCharAtkTypeImageName (AtkType atkType)
	{
		return atkType == AtkType.Physical ? MySprites.ico_stat_atk : MySprites.ico_stat_magic_atk;
	}

	/// <summary>
	/// A Dealer is split on AtkType: Physical gets img_class_atk_01 and anything else gets
	/// img_class_magic_atk_01. Tanker, Healer and Supporter ignore AtkType. Any other CharType
	/// returns null.
	/// </summary>
	public static string GetCharTypeMiniImageName (AtkType atkType, CharType charType)
	{
		if (charType == CharType.Dealer) {
			if (atkType == AtkType.Physical)
				return img_class_atk_01;
			else
				return img_class_magic_atk_01;
		} else if (charType == CharType.Tanker) {
			return img_class_defense_01;
		} else if (charType == CharType.Healer) {
			return img_class_healing_01;
		} else if (charType == CharType.Supporter) {
			return img_class_support_01;
		}
		return null;
	}

	/// <summary>
	/// Uses the same branching as GetCharTypeMiniImageName but returns the _02 names. A magical
	/// Dealer, for example, gets img_class_magic_atk_02.
	/// </summary>
	public static string GetCharTypeFullImageName (AtkType atkType, CharType charType)
	{
		if (charType == CharType.Dealer) {
			if (atkType == AtkType.Physical)
				return img_class_atk_02;
			else
				return img_class_magic_atk_02;
		} else if (charType == CharType.Tanker) {
			return img_class_defense_02;
		} else if (charType == CharType.Healer) {
			return img_class_healing_02;
		} else if (charType == CharType.Supporter) {
			return img_class_support_02;
		}
		return null;
	}

	/// <summary>
	/// Maps Dealer to orange, Tanker to blue, Healer to green and Supporter to violet, all _01. Any
	/// other CharType returns null.
	/// </summary>
	public static string GetCharTypeBgMiniImageName (CharType charType)
	{
		if (charType == CharType.Dealer)
			return img_class_orange_01;
		else if (charType == CharType.Tanker)
			return img_class_blue_01;
		else if (charType == CharType.Healer)
			return img_class_green_01;
		else if (charType == CharType.Supporter)
			return img_class_violet_01;
		return null;
	}

	/// <summary>
	/// Uses the same colour mapping as the mini version with the _02 names, and returns null for
	/// any other CharType.
	/// </summary>
	public static string GetCharTypeBgFullImageName (CharType charType)
	{
		if (charType == CharType.Dealer)
			return img_class_orange_02;
		else if (charType == CharType.Tanker)
			return img_class_blue_02;
		else if (charType == CharType.Healer)
			return img_class_green_02;
		else if (charType == CharType.Supporter)
			return img_class_violet_02;
		return null;
	}

	/// <summary>
	/// Maps Heaven to blue, Middle to green and Devil to red with the _01 frames. Any other Tribe
	/// returns null.
	/// </summary>
	public static string GetCharFrameMiniImageName (Tribe tribe)
	{
		if (tribe == Tribe.Heaven) {
			return img_frame_blue_01;
		} else if (tribe == Tribe.Middle) {
			return img_frame_green_01;
		} else if (tribe == Tribe.Devil) {
			return img_frame_red_01;
		}
		return null;
	}

	/// <summary>
	/// Uses the same tribe mapping with the _02 frames, and returns null for any other Tribe.
	/// </summary>
	public static string GetCharFrameFullImageName (Tribe tribe)
	{
		if (tribe == Tribe.Heaven) {
			return img_frame_blue_02;
		} else if (tribe == Tribe.Middle) {
			return img_frame_green_02;
		} else if (tribe == Tribe.Devil) {
			return img_frame_red_02;
		}
		return null;
	}

	#region PIECE

	/// <summary>
	/// Grades 1 to 5 are tested explicitly and the else branch catches everything else. Grade 6, 0,
	/// -1 and 99 all give ico_piece06_1, so this method never returns null.
	/// </summary>
	public static string GetPieceIconImage (int grade)
	{
		if (grade == 1) {
			return MySprites.ico_piece01_1;
		} else if (grade == 2) {
			return MySprites.ico_piece02_1;
		} else if (grade == 3) {
			return MySprites.ico_piece03_1;
		} else if (grade == 4) {
			return MySprites.ico_piece04_1;
		} else if (grade == 5) {
			return MySprites.ico_piece05_1;
		} else {
			return MySprites.ico_piece06_1;
		}
	}

	/// <summary>
	/// Uses the same grade ladder as GetPieceIconImage with the _2 names. Any grade outside 1 to 5
	/// gives ico_piece06_2.
	/// </summary>
	public static string GetPieceIconLargeImage (int grade)
	{
		if (grade == 1) {
			return MySprites.ico_piece01_2;
		} else if (grade == 2) {
			return MySprites.ico_piece02_2;
		} else if (grade == 3) {
			return MySprites.ico_piece03_2;
		} else if (grade == 4) {
			return MySprites.ico_piece04_2;
		} else if (grade == 5) {
			return MySprites.ico_piece05_2;
		} else {
			return MySprites.ico_piece06_2;
		}
	}

	/// <summary>
	/// Maps each tribe to its _bg frame and returns null for any other Tribe.
	/// </summary>
	public static string GetCharFrameBgMiniImageName (Tribe tribe)
	{
		if (tribe == Tribe.Heaven) {
			return img_frame_blue_bg;
		} else if (tribe == Tribe.Middle) {
			return img_frame_green_bg;
		} else if (tribe == Tribe.Devil) {
			return img_frame_red_bg;
		}
		return null;
	}

	/// <summary>
	/// Returns the same box names as GetCharEquipEmptyBgMiniImageName for every tribe, so the two
	/// stay identical only if they are edited together.
	/// </summary>
	public static string GetCharEquipBgImageName (Tribe tribe)
	{
		if (tribe == Tribe.Heaven) {
			return img_frame_blue_box;
		} else if (tribe == Tribe.Middle) {
			return img_frame_green_box;
		} else if (tribe == Tribe.Devil) {
			return img_frame_red_box;
		}
		return null;
	}

	/// <summary>
	/// Maps each tribe to its framedeck _01 name and returns null for any other Tribe.
	/// </summary>
	public static string GetCharEvolveFrameMiniImageName (Tribe tribe)
	{
		if (tribe == Tribe.Heaven) {
			return img_framedeck_blue_01;
		} else if (tribe == Tribe.Middle) {
			return img_framedeck_green_01;
		} else if (tribe == Tribe.Devil) {
			return img_framedeck_red_01;
		}
		return null;
	}

	/// <summary>
	/// Uses the framedeck _02 names with the same tribe mapping, and returns null for any other
	/// Tribe.
	/// </summary>
	public static string GetCharEvolveFrameFullImageName (Tribe tribe)
	{
		if (tribe == Tribe.Heaven) {
			return img_framedeck_blue_02;
		} else if (tribe == Tribe.Middle) {
			return img_framedeck_green_02;
		} else if (tribe == Tribe.Devil) {
			return img_framedeck_red_02;
		}
		return null;
	}

	/// <summary>
	/// None gets ico_blank. Any other value becomes "ico_" followed by its enum ToString, which is
	/// the member name, or the number for a value with no named member (a value 42 would give
	/// "ico_42"). The member name must match an atlas sprite exactly, including letter case.
	/// </summary>
	public static string GetCharSpecialSkillImageName (SpecialSkillType specialSkillType)
	{
		if (specialSkillType == SpecialSkillType.None) {
			return ico_blank;
		} else {
			return String.Format("ico_{0}", specialSkillType.ToString());
		}
	}

	/// <summary>
	/// Grades 1 to 6 map to N, Nplus, R, Rplus, SR and SRplus with the _01 fonts. Grade 0 or 7
	/// returns null.
	/// </summary>
	public static string GetCharGradeFontMiniImageName (int grade)
	{
		if (grade == 1) {
			return img_font_N_01;
		} else if (grade == 2) {
			return img_font_Nplus_01;
		} else if (grade == 3) {
			return img_font_R_01;
		} else if (grade == 4) {
			return img_font_Rplus_01;
		} else if (grade == 5) {
			return img_font_SR_01;
		} else if (grade == 6) {
			return img_font_SRplus_01;
		}
		return null;
	}

	/// <summary>
	/// Uses the same ladder as the mini version with the _02 fonts, and returns null outside 1 to
	/// 6.
	/// </summary>
	public static string GetCharGradeFontFullImageName (int grade)
	{
		if (grade == 1) {
			return img_font_N_02;
		} else if (grade == 2) {
			return img_font_Nplus_02;
		} else if (grade == 3) {
			return img_font_R_02;
		} else if (grade == 4) {
			return img_font_Rplus_02;
		} else if (grade == 5) {
			return img_font_SR_02;
		} else if (grade == 6) {
			return img_font_SRplus_02;
		}
		return null;
	}

	/// <summary>
	/// Produces the same output as GetCharGradeFontMiniImageName for every grade, because both read
	/// the same private font names.
	/// </summary>
	public static string GetEquipGradeFontMiniImageName (int grade)
	{
		if (grade == 1) {
			return img_font_N_01;
		} else if (grade == 2) {
			return img_font_Nplus_01;
		} else if (grade == 3) {
			return img_font_R_01;
		} else if (grade == 4) {
			return img_font_Rplus_01;
		} else if (grade == 5) {
			return img_font_SR_01;
		} else if (grade == 6) {
			return img_font_SRplus_01;
		}
		return null;
	}

	/// <summary>
	/// Produces the same output as GetCharGradeFontFullImageName for every grade.
	/// </summary>
	public static string GetEquipGradeFontFullImageName (int grade)
	{
		if (grade == 1) {
			return img_font_N_02;
		} else if (grade == 2) {
			return img_font_Nplus_02;
		} else if (grade == 3) {
			return img_font_R_02;
		} else if (grade == 4) {
			return img_font_Rplus_02;
		} else if (grade == 5) {
			return img_font_SR_02;
		} else if (grade == 6) {
			return img_font_SRplus_02;
		}
		return null;
	}

	/// <summary>
	/// Grades pair into tiers: 1 and 2 give copper, 3 and 4 give silver, 5 and 6 give gold. For
	/// example, grade 4 gives img_star_silver, while 0 or 7 gives null.
	/// </summary>
	public static string GetCharFullViewStarImageName (int grade)
	{
		if (grade == 1 || grade == 2) {
			return img_star_copper;
		} else if (grade == 3 || grade == 4) {
			return img_star_silver;
		} else if (grade == 5 || grade == 6) {
			return img_star_gold;
		}
		return null;
	}

	/// <summary>
	/// Produces the same result as GetCharFullViewStarImageName for every grade.
	/// </summary>
	public static string GetEquipFullViewStarImageName (int grade)
	{
		if (grade == 1 || grade == 2) {
			return img_star_copper;
		} else if (grade == 3 || grade == 4) {
			return img_star_silver;
		} else if (grade == 5 || grade == 6) {
			return img_star_gold;
		}
		return null;
	}

	/// <summary>
	/// Uses the same copper, silver and gold pairing applied to the slot images. A grade outside 1
	/// to 6 returns null rather than img_slot_blank.
	/// </summary>
	public static string GetCharEquipBgMiniImageName (int grade)
	{
		if (grade == 1 || grade == 2) {
			return img_slot_copper;
		} else if (grade == 3 || grade == 4) {
			return img_slot_silver;
		} else if (grade == 5 || grade == 6) {
			return img_slot_gold;
		}
		return null;
	}

	/// <summary>
	/// Matches GetCharEquipBgImageName exactly: each tribe gets its _box image and an unknown tribe
	/// gets null.
	/// </summary>
	public static string GetCharEquipEmptyBgMiniImageName (Tribe tribe)
	{
		if (tribe == Tribe.Heaven) {
			return img_frame_blue_box;
		} else if (tribe == Tribe.Middle) {
			return img_frame_green_box;
		} else if (tribe == Tribe.Devil) {
			return img_frame_red_box;
		}
		return null;
	}

	#endregion

//장비
	#region EQUIP

	public static string GetEquipFrameClassMiniImageName (int grade)
	{
		// Grade 0 gets the blank mini frame. Any other grade is appended to the prefix, so grade 3
		// gives "img_frame_class_mini_03", grade 10 gives "img_frame_class_mini_010" and grade -1
		// gives "img_frame_class_mini_0-1". This method never returns null.
		if (grade == 0)
			return img_frame_class_mini_blank;
		return String.Format("{0}{1}", img_frame_class_mini_0, grade);
	}


	/// <summary>
	/// There is no special case for grade 0, which gives "img_pick_blank_unit_00".
	/// </summary>
	public static string GetCharIconImage (int grade)
	{
		return String.Format("{0}{1}", img_pick_blank_unit_0, grade);
	}

	/// <summary>
	/// Grade 0 is not special-cased here, so it yields "img_frame_class_00", whereas the mini
	/// version switches to a blank sprite. This produces the same result as
	/// GetEquipFrameClassFullImageName.
	/// </summary>
	public static string GetEquipFrameClassImageName (int grade)
	{
		return String.Format("{0}{1}", img_frame_class_0, grade);
	}

	/// <summary>
	/// Grade 0 gets img_bg_class_blank. Grade 6 gives "img_bg_class_06", the same name
	/// GetPowderBgClassImageName returns for LegendPowder.
	/// </summary>
	public static string GetEquipBgClassImageName (int grade)
	{
		if (grade == 0) {
			return img_bg_class_blank;
		}
		return String.Format("{0}{1}", img_bg_class_0, grade);
	}

	/// <summary>
	/// Produces the same result as GetEquipFrameClassImageName, including "img_frame_class_00" for
	/// grade 0.
	/// </summary>
	public static string GetEquipFrameClassFullImageName (int grade)
	{
		return String.Format("{0}{1}", img_frame_class_0, grade);
	}

	/// <summary>
	/// Uses the same logic and gives the same output as GetEquipBgClassImageName and
	/// GetEquipFrameClassBgFullImageName. All three read img_bg_class_0, so changing that prefix
	/// changes all three.
	/// </summary>
	public static string GetEquipBgClassMiniImageName (int grade)
	{
		if (grade == 0) {
			return img_bg_class_blank;
		}
		return String.Format("{0}{1}", img_bg_class_0, grade);
	}

	/// <summary>
	/// Grade 0 returns the blank background. Every other grade, including negatives, is appended to
	/// the img_bg_class_0 prefix.
	/// </summary>
	public static string GetEquipFrameClassBgFullImageName (int grade)
	{
		if (grade == 0) {
			return img_bg_class_blank;
		}
		return String.Format("{0}{1}", img_bg_class_0, grade);
	}

	/// <summary>
	/// Transcend 1 to 3 map to the copper, silver and gold _01 medals. Transcend 0, which the other
	/// cases do not cover, returns null.
	/// </summary>
	public static string GetCharMiniMedalImageName (int transcend)
	{
		if (transcend == 1) {
			return img_medal_copper_01;
		} else if (transcend == 2) {
			return img_medal_silver_01;
		} else if (transcend == 3) {
			return img_medal_gold_01;
		}
		return null;
	}

	/// <summary>
	/// Uses the same transcend mapping with the _02 medals, and returns null outside 1 to 3.
	/// </summary>
	public static string GetCharMedalFullImageName (int transcend)
	{
		if (transcend == 1) {
			return img_medal_copper_02;
		} else if (transcend == 2) {
			return img_medal_silver_02;
		} else if (transcend == 3) {
			return img_medal_gold_02;
		}
		return null;
	}

	/// <summary>
	/// Grades 1 to 6 select the frame colour of the same number, and any other grade reuses
	/// frame_1. The hex string is parsed again on every call. For example, grade 4's "007fd0ff"
	/// becomes bytes 0,127,208,255.
	/// </summary>
	public static Color GetEquipCharFrameColor (int grade)
	{
        if (grade == 1)
        {
            return HexToColor(MySprites.color_equip_char_frame_1);
        }
        else if (grade == 2)
        {
            return HexToColor(MySprites.color_equip_char_frame_2);
        }
        else if (grade == 3)
        {
            return HexToColor(MySprites.color_equip_char_frame_3);
        }
        else if (grade == 4)
        {
            return HexToColor(MySprites.color_equip_char_frame_4);
        }
        else if (grade == 5)
        {
            return HexToColor(MySprites.color_equip_char_frame_5);
        }
        else if (grade == 6)
        {
            return HexToColor(MySprites.color_equip_char_frame_6);
        }
        return HexToColor(MySprites.color_equip_char_frame_1);
	}

	/// <summary>
	/// Grades 1 to 6 select their background colour and any other grade falls back to bg_1. For
	/// example, grade 2's "283139ff" becomes bytes 40,49,57,255.
	/// </summary>
	public static Color GetEquipCharBgColor (int grade)
	{
        if (grade == 1)
        {
            return HexToColor(MySprites.color_equip_char_bg_1);
        }
        else if (grade == 2)
        {
            return HexToColor(MySprites.color_equip_char_bg_2);
        }
        else if (grade == 3)
        {
            return HexToColor(MySprites.color_equip_char_bg_3);
        }
        else if (grade == 4)
        {
            return HexToColor(MySprites.color_equip_char_bg_4);
        }
        else if (grade == 5)
        {
            return HexToColor(MySprites.color_equip_char_bg_5);
        }
        else if (grade == 6)
        {
            return HexToColor(MySprites.color_equip_char_bg_6);
        }
        return HexToColor(MySprites.color_equip_char_bg_1);
	}

	/// <summary>
	/// The thresholds are checked from the top down. Grade 5 and above gives 03, grade 3 or 4 gives
	/// 02, and anything lower, including 0 and negatives, gives 01. A grade of 6 therefore stops at
	/// the first test.
	/// </summary>
	public static string GetEquipSellGetPowderImageName (int equipGrade)
	{
		if (equipGrade >= 5)
			return MySprites.ico_equipdust1_03_n;
		else if (equipGrade >= 3)
			return MySprites.ico_equipdust1_02_n;
		return MySprites.ico_equipdust1_01_n;
	}
	#endregion

	#region PowderType
	// Mini : 타일크기. FulL : FullViewUI 크기.
	public static string GetPowderFrameClassImageName (RewardType type)
	{
		// NormalPowder gives mini frame 01, SpecialPowder gives 02 and LegendPowder gives 06. Any
		// other RewardType returns null.
		if (type == RewardType.NormalPowder) {
			return img_frame_class_mini_01;
		} else if (type == RewardType.SpecialPowder) {
			return img_frame_class_mini_02;
		} else if (type == RewardType.LegendPowder) {
			return img_frame_class_mini_06;
		}
		return null;
	}

	public static string GetPowderBgClassImageName (RewardType type)
	{
		// Uses the same powder mapping for the backgrounds (01, 02, 06) and returns null for any
		// other RewardType.
		if (type == RewardType.NormalPowder) {
			return img_bg_class_01;
		} else if (type == RewardType.SpecialPowder) {
			return img_bg_class_02;
		}
		else if(type == RewardType.LegendPowder) {
			return img_bg_class_06;
		}
		return null;
	}
		
	#endregion

	#region MaterialType

	/// <summary>
	/// Material1 to Material6 map to the _n icons 01 to 06. Any other MaterialType returns the
	/// "None" string, not null.
	/// </summary>
	public static string GetMaterialTypeImageName (MaterialType type)
	{
		if (type == MaterialType.Material1) {
			return ico_material_01_n;
		} else if (type == MaterialType.Material2) {
			return ico_material_02_n;
		} else if (type == MaterialType.Material3) {
			return ico_material_03_n;
		} else if (type == MaterialType.Material4) {
			return ico_material_04_n;
		} else if (type == MaterialType.Material5) {
			return ico_material_05_n;
		} else if (type == MaterialType.Material6) {
			return ico_material_06_n;
		}
		return None;
	}

	/// <summary>
	/// Mirrors GetMaterialTypeImageName with the _d icons, and also returns "None" for unmatched
	/// types.
	/// </summary>
	public static string GetMaterialTypeDiableImageName (MaterialType type)
	{
		if (type == MaterialType.Material1) {
			return ico_material_01_d;
		} else if (type == MaterialType.Material2) {
			return ico_material_02_d;
		} else if (type == MaterialType.Material3) {
			return ico_material_03_d;
		} else if (type == MaterialType.Material4) {
			return ico_material_04_d;
		} else if (type == MaterialType.Material5) {
			return ico_material_05_d;
		} else if (type == MaterialType.Material6) {
			return ico_material_06_d;
		}
		return None;
	}

	#endregion

	#region GRADE & SEAL

	/// <summary>
	/// Appends the grade to the img_starset_0 prefix without a range check, so grade 4 gives
	/// "img_starset_04" and grade 12 gives "img_starset_012".
	/// </summary>
	public static string GetStarSetImageName (int grade)
	{
		return String.Format("{0}{1}", img_starset_0, grade);
	}

	/// <summary>
	/// Maps each tribe to its piece background _01 image and returns null for any other Tribe.
	/// </summary>
	public static string GetPieceMidBgImageName (Tribe tribe)
	{
		if (tribe == Tribe.Heaven) {
			return img_piece_bg_blue_01;
		} else if (tribe == Tribe.Middle) {
			return img_piece_bg_green_01;
		} else if (tribe == Tribe.Devil) {
			return img_piece_bg_red_01;
		}
		return null;
	}

	/// <summary>
	/// Returns the _02 piece backgrounds by tribe, the same result as GetPieceBgFullImageName.
	/// </summary>
	public static string GetPieceLargeBgImageName (Tribe tribe)
	{
		if (tribe == Tribe.Heaven) {
			return img_piece_bg_blue_02;
		} else if (tribe == Tribe.Middle) {
			return img_piece_bg_green_02;
		} else if (tribe == Tribe.Devil) {
			return img_piece_bg_red_02;
		}
		return null;
	}

	/// <summary>
	/// Produces the same output as GetPieceLargeBgImageName for every tribe.
	/// </summary>
	public static string GetPieceBgFullImageName (Tribe tribe)
	{
		if (tribe == Tribe.Heaven) {
			return img_piece_bg_blue_02;
		} else if (tribe == Tribe.Middle) {
			return img_piece_bg_green_02;
		} else if (tribe == Tribe.Devil) {
			return img_piece_bg_red_02;
		}
		return null;
	}

	/// <summary>
	/// Appends the grade to the img_piece_grade_0 prefix. Grade 5 gives "img_piece_grade_05".
	/// </summary>
	public static string GetPieceGradeImageName (int grade)
	{
		return String.Format("{0}{1}", img_piece_grade_0, grade);
	}

	/// <summary>
	/// Appends the grade to the img_piece_grade_bg_0 prefix. Grade 7 gives "img_piece_grade_bg_07",
	/// which matches the constant declared in the legend piece frame group.
	/// </summary>
	public static string GetPieceFrameBgImageName (int grade)
	{
		return String.Format("{0}{1}", img_piece_grade_bg_0, grade);
	}

	#endregion

	#region TYPE & Attribute

	/// <summary>
	/// Maps Heaven, Middle and Devil to their tribe icons and returns "None" for any other Tribe.
	/// The frame getters return null in the same situation.
	/// </summary>
	public static string GetCharTribeImageName (Tribe tribe)
	{
		if (tribe == Tribe.Heaven) {
			return ico_heaven;
		} else if (tribe == Tribe.Middle) {
			return ico_middle;
		} else if (tribe == Tribe.Devil) {
			return ico_devil;
		}
		return None;
	}

	/// <summary>
	/// Dealer always gets img_class_atk_01 here, with no AtkType split, so a magical Dealer still
	/// gets the physical icon. Unmatched types return "None", whereas GetCharTypeMiniImageName
	/// returns null.
	/// </summary>
	public static string GetCharTypeBuffImageName (CharType charType)
	{
		if (charType == CharType.Dealer) {
			return img_class_atk_01;
		} else if (charType == CharType.Tanker) {
			return img_class_defense_01;
		} else if (charType == CharType.Healer) {
			return img_class_healing_01;
		} else if (charType == CharType.Supporter) {
			return img_class_support_01;
		}
		return None;
	}

	/// <summary>
	/// Only CharAttribute.Light and CharAttribute.Dark have icons. Every other attribute returns
	/// "None".
	/// </summary>
	public static string GetAttributeImageName (CharAttribute attribute)
	{
		if (attribute == CharAttribute.Light) {
			return ico_light;
		} else if (attribute == CharAttribute.Dark) {
			return ico_dark;
		}
		return None;
	}

	/// <summary>
	/// Builds prefix + BuffType member name + suffix.
	/// GetCharLvSkillImageName(BuffType.RebirthSoulPlus, false) gives
	/// "img_lvskill_RebirthSoulPlus_d", so the atlas must hold a sprite with exactly that name.
	/// </summary>
	public static string GetCharLvSkillImageName(BuffType buffType, bool isEnable)
	{
		string iconStr;
		if (isEnable) {
			iconStr = string.Format ("{0}{1}_n", img_lvskill_, buffType.ToString ());
		} else {
			iconStr = string.Format ("{0}{1}_d", img_lvskill_, buffType.ToString ());
		}
		
		return iconStr;
	}

	/// <summary>
	/// Tests isLarge first, then the piece type, then isFull. isMagAtk matters only for
	/// PieceType.Atk. For example, (Atk, true, false, true) gives img_piece_magic_atk_L_2.
	/// </summary>
	public static string GetPieceTypeImageName (PieceType type, bool isMagAtk, bool isFull, bool isLarge)
	{
		if (isLarge) {
			if (type == PieceType.Atk) {
				if (isMagAtk)
					return isFull ? MySprites.img_piece_magic_atk_L : MySprites.img_piece_magic_atk_L_2;
				else
					return isFull ? MySprites.img_piece_atk_L : MySprites.img_piece_atk_L_2;
			} else if (type == PieceType.Hp) {
				return isFull ? MySprites.img_piece_stamina_L : MySprites.img_piece_stamina_L_2;
			} else if (type == PieceType.PhyDef) {
				return isFull ? MySprites.img_piece_defense_L : MySprites.img_piece_defense_L_2;
			} else if (type == PieceType.MagDef) {
				return isFull ? MySprites.img_piece_magic_defense_L : MySprites.img_piece_magic_defense_L_2;
			} else if (type == PieceType.Explore) {
				return isFull ? MySprites.img_piece_explore_L : MySprites.img_piece_explore_L_2;
			}else{
				// Piece types other than Atk, Hp, PhyDef, MagDef and Explore get string.Empty, not
				// null or "None". The small-size branch below does the same.
				return string.Empty;
			}
		} else {
			if (type == PieceType.Atk) {
				if (isMagAtk)
					return isFull ? MySprites.img_piece_magic_atk : MySprites.img_piece_magic_atk_2;
				else
					return isFull ? MySprites.img_piece_atk : MySprites.img_piece_atk_2;
			} else if (type == PieceType.Hp) {
				return isFull ? MySprites.img_piece_stamina : MySprites.img_piece_stamina_2;
			} else if (type == PieceType.PhyDef) {
				return isFull ? MySprites.img_piece_defense : MySprites.img_piece_defense_2;
			} else if (type == PieceType.MagDef) {
				return isFull ? MySprites.img_piece_magic_defense : MySprites.img_piece_magic_defense_2;
			} else if (type == PieceType.Explore) {
				return isFull ? MySprites.img_piece_explore : MySprites.img_piece_explore_2;
			}else{
				return string.Empty;
			}
	}
}

	#endregion

	#region STAT Icon

	/// <summary>
	/// Maps each listed CharStatType to one icon, with isMagAtk consulted only for Atk. Any
	/// unlisted stat returns string.Empty.
	/// </summary>
	public static string GetStatIconImageName (CharStatType type, bool isMagAtk)
	{
		if (type == CharStatType.Atk) {
			return isMagAtk ? ico_stat_magic_atk : ico_stat_atk;
		} else if (type == CharStatType.Hp) {
			return ico_stat_stamina;
		} else if (type == CharStatType.PhyDef) {
			return ico_stat_defense;
		} else if (type == CharStatType.MagDef) {
			return ico_stat_magic_defense;
		} else if (type == CharStatType.Explore) {
			return ico_stat_explore_01;
		} else if (type == CharStatType.MoveSpeed) {
			return ico_stat_speed;
		} else if (type == CharStatType.AtkRange) {
			return ico_stat_atk_space;
		} else if (type == CharStatType.AtkSpeed) {
			return ico_stat_atk_speed;
		} else if (type == CharStatType.CriPercent) {
			return ico_stat_critical_chance;
		} else if (type == CharStatType.CriDamage) {
			return ico_stat_critical_damage;
		} else if (type == CharStatType.Evade) {
			return ico_stat_dodge;
		} else if (type == CharStatType.CharInterval) {
			return ico_stat_regentime;
		} else if (type == CharStatType.RegenTime) {
			return ico_stat_revival_time;
		} else {
			return string.Empty;
		}
	}

	/// <summary>
	/// This overload covers the five piece stats with the same icons the CharStatType overload uses
	/// for them, and returns string.Empty for anything else.
	/// </summary>
	public static string GetStatIconImageName (PieceType type, bool isMagAtk)
	{
		if (type == PieceType.Atk) {
			return isMagAtk ? ico_stat_magic_atk : ico_stat_atk;
		} else if (type == PieceType.Hp) {
			return ico_stat_stamina;
		} else if (type == PieceType.PhyDef) {
			return ico_stat_defense;
		} else if (type == PieceType.MagDef) {
			return ico_stat_magic_defense;
		} else if (type == PieceType.Explore) {
			return ico_stat_explore_01;
		}else {
			return string.Empty;
		}
	}

	#endregion

	/// <summary>
	/// The index is zero-based: 0 gives CashPrice1_n and 5 gives CashPrice6_n. Any other index
	/// returns null.
	/// </summary>
	public static string GetShopItemCashTypeImage (int index)
	{
		if (index == 0)
			return img_shop_CashPrice1_n;
		else if (index == 1)
			return img_shop_CashPrice2_n;
		else if (index == 2)
			return img_shop_CashPrice3_n;
		else if (index == 3)
			return img_shop_CashPrice4_n;
		else if (index == 4)
			return img_shop_CashPrice5_n;
		else if (index == 5)
			return img_shop_CashPrice6_n;
		return null;
	}

	/// <summary>
	/// Builds "img_shop_" + the PremiumShopItemId name + "_n" or "_d". The result names an existing
	/// sprite only when the member name equals the middle part of one of the img_shop_*_n/_d
	/// constants, such as GameAuto in img_shop_GameAuto_n.
	/// </summary>
	public static string GetPremiumShopBuffIcon (PremiumShopItemId type, bool isEnable)
	{
		if (isEnable) {
			return string.Format ("{0}{1}_n", img_shop_, type.ToString ());
		} else {
			return string.Format ("{0}{1}_d", img_shop_, type.ToString ());
		}
	}

	/// <summary>
	/// Delegates to GetCharLvSkillImageName, so piece buffs and level skills share the img_lvskill_
	/// sprite family.
	/// </summary>
	public static string GetPieceBuffImageName (BuffType buffType, bool isEnable)
	{
		return GetCharLvSkillImageName (buffType, isEnable);
	}

	/// <summary>
	/// The increment changes only the local copy and turns the zero-based index into a one-based
	/// number. Index 2 becomes 3 and gives img_dungeon_bg_03, while index 6 or -1 gives "None".
	/// </summary>
	public static string GetDungeonBgImageName (int dungeonIndex)
	{
		dungeonIndex++;
		if (dungeonIndex == 1) {
			return img_dungeon_bg_01;
		} else if (dungeonIndex == 2) {
			return img_dungeon_bg_02;
		} else if (dungeonIndex == 3) {
			return img_dungeon_bg_03;
		} else if (dungeonIndex == 4) {
			return img_dungeon_bg_04;
		} else if (dungeonIndex == 5) {
			return img_dungeon_bg_05;
		} else if (dungeonIndex == 6) {
			return img_dungeon_bg_06;
		}

		return None;
	}

	/// <summary>
	/// The same increment applies here, but the number is formatted without a range check and
	/// without padding. Index 0 gives "img_dungeon_01_a", index 9 gives "img_dungeon_010_a", and
	/// disabled uses _d.
	/// </summary>
	public static string GetDungeonImageName (int dungeonIndex, bool isEnable)
	{
		dungeonIndex++;
		string iconStr;
		if (isEnable) {
			iconStr = string.Format ("{0}{1}_a", img_dungeon_0, dungeonIndex);
		} else {
			iconStr = string.Format ("{0}{1}_d", img_dungeon_0, dungeonIndex);
		}

		return iconStr;
	}
		
	/// <summary>
	/// The id is appended to "ico_" unpadded. For example, (12, false) gives "ico_12_d".
	/// </summary>
	public static string GetTreasureIconImageName (int treasureId, bool isEnable)
	{
		string iconStr;
		if (isEnable) {
			iconStr = string.Format ("{0}{1}_n", ico_treasure_, treasureId);
		} else {
			iconStr = string.Format ("{0}{1}_d", ico_treasure_, treasureId);
		}

		return iconStr;
	}

	/// <summary>
	/// Groups OpenType values into six category icons and returns "None" for anything not listed.
	/// The groups do not overlap, so reordering the branches would not change any result.
	/// </summary>
	public static string GetTreasureTypeImageName(OpenType type)
	{
		if (type == OpenType.CharEvolve || type == OpenType.CharTranscend || type == OpenType.VIP)
			return ico_treasure_growth;
		else if (type == OpenType.Stage || type == OpenType.Soul || type == OpenType.Rebirth)
			return ico_treasure_warp;
		else if (type == OpenType.PvPWin || type == OpenType.PvPGroup)
			return ico_treasure_pvp;
		else if (type == OpenType.DungeonExplore)
			return ico_treasure_explore;
		else if (type == OpenType.Ad || type == OpenType.DailyMission || type == OpenType.Honor || type == OpenType.VIPPoint)
			return ico_treasure_todaymission;		
		else if (type == OpenType.TimeShop || type == OpenType.MysteryShop || type == OpenType.PremiumShop || type == OpenType.CharGacha || type == OpenType.EquipGacha)
			return ico_treasure_shop;

		return None;
	}

	/// <summary>
	/// string.Format turns the enum into its member name. A skill member named X becomes
	/// "img_userskill_X_n" when enabled.
	/// </summary>
	public static string GetUserSkillImageName (UserSkillType skillType, bool isEnable)
	{
		string iconStr;
		if (isEnable) {
			iconStr = string.Format ("{0}{1}_n", img_userskill_, skillType);
		} else {
			iconStr = string.Format ("{0}{1}_d", img_userskill_, skillType);
		}

		return iconStr;
	}

	/// <summary>
	/// Subtracts _equipIdIndex with no range check, so an equipId below 10000 yields a negative
	/// index.
	/// </summary>
	public static int GetEquipIdInAtlas(int equipId)
	{
		return equipId - MySprites._equipIdIndex;
	}

	/// <summary>
	/// Copies the region of the atlas texture that the sprite covers into a new Texture2D of the
	/// same size, pixel by pixel. The atlas texture has to be readable, because Unity's GetPixel
	/// throws on textures that are not.
	/// </summary>
	public static Texture2D GetTexture2DFromUISprite(UISprite uiSprite){
		// Each GetAtlasSprite call fetches the same sprite record. Its width, height, x and y are
		// read once into locals before the loops start.
		int spriteWidth = uiSprite.GetAtlasSprite().width;
		int spriteHeight = uiSprite.GetAtlasSprite().height;
		int spriteX = uiSprite.GetAtlasSprite().x;
		int spriteY = uiSprite.GetAtlasSprite().y;
		// ARGB32 with the mip-chain flag set to false creates a single-level texture exactly the
		// sprite's size, so only the sprite's own rectangle ends up in the result.
		Texture2D targetTexture = new Texture2D (spriteWidth, spriteHeight, TextureFormat.ARGB32, false);
		// The cast assumes the atlas texture is a Texture2D. Any other Texture type makes the cast
		// throw InvalidCastException.
		Texture2D originalSpirte2d = (Texture2D)uiSprite.atlas.texture;
		for (int i = 0; i < spriteHeight; i ++)
		{
			for (int j = 0; j < spriteWidth; j ++){
				// The source row adds an offset of height minus (spriteHeight + spriteY), which
				// turns the sprite's top-down y into Unity's bottom-up texture rows. For example,
				// with a 1024-high texture, y = 100 and height = 50, target rows 0 to 49 read
				// source rows 874 to 923.
				Color pixelColor = originalSpirte2d.GetPixel (j + spriteX, i + (uiSprite.mainTexture.height - (spriteHeight + spriteY)));
				targetTexture.SetPixel (j, i, pixelColor);
			}
		}
		// SetPixel only changes the CPU-side copy. Apply uploads the pixels, and without it the
		// returned texture would not show the copied sprite.
		targetTexture.Apply ();
		return targetTexture;
	}

	/// <summary>
	/// Returns the smaller _01 icon set, choosing _n or _d by isEnable for each reward type. Any
	/// unlisted RewardType returns "None".
	/// </summary>
	public static string GetMissionRewardTypeImageName (RewardType type, bool isEnable)
	{
		if (type == RewardType.Soul) {
			return isEnable ? ico_soul_01_n : ico_soul_01_d;
		} else if (type == RewardType.Orb) {
			return isEnable ? ico_orb_01_n : ico_orb_01_d;
		} else if (type == RewardType.BossToken) {
			return isEnable ?  ico_coin_dungeon_01_n : ico_coin_dungeon_01_d;
		}else if (type == RewardType.Cash) {
			return isEnable ? ico_cash_01_n : ico_cash_01_d;
		} else if (type == RewardType.Gold) {
			return isEnable ? ico_gold_01_n : ico_gold_01_d;
		} else if (type == RewardType.Honor) {
			return isEnable ? ico_honor_01_n : ico_honor_01_d;
		} else if (type == RewardType.VIPPoint) {
			return isEnable ? ico_abilitypoint_01_n : ico_abilitypoint_01_d;
		} else if (type == RewardType.Material1) {
			return isEnable ? ico_material_01_n : ico_material_01_d;
		} else if (type == RewardType.Material2) {
			return isEnable ? ico_material_02_n : ico_material_02_d;
		} else if (type == RewardType.Material3) {
			return isEnable ? ico_material_03_n : ico_material_03_d;
		} else if (type == RewardType.Material4) {
			return isEnable ? ico_material_04_n : ico_material_04_d;
		} else if (type == RewardType.Material5) {
			return isEnable ? ico_material_05_n : ico_material_05_d;
		} else if (type == RewardType.Material6) {
			return isEnable ? ico_material_06_n : ico_material_06_d;
		} else if (type == RewardType.EquipGachaTicket) {
			return isEnable ? ico_coin_equip_01_n : ico_coin_equip_01_d;
		} else if (type == RewardType.CharGachaTicket) {
			return isEnable ? ico_coin_unit_01_n : ico_coin_unit_01_d;
		} else if (type == RewardType.DungeonAutoTicket) {
			return isEnable ? img_autoticket : img_autoticket;
		} else if (type == RewardType.CharGradeFixTicket5) {
			return isEnable ? ico_coin_unit5_01_n : ico_coin_unit5_01_d;
		} else if (type == RewardType.CharGradeFixTicket6) {
			return isEnable ? ico_coin_unit6_01_n : ico_coin_unit6_01_d;
		} else if (type == RewardType.EquipGradeFixTicket5) {
			return isEnable ? ico_coin_equip5_01_n : ico_coin_equip5_01_d;
		} else if (type == RewardType.EquipGradeFixTicket6) {
			return isEnable ? ico_coin_equip6_01_n : ico_coin_equip6_01_d;
		} else if (type == RewardType.Buff) {
			return isEnable ? ico_coin_equip6_01_n : ico_coin_equip6_01_d;
		} else if (type == RewardType.NormalPowder) {
			return isEnable ? ico_equipdust1_01_n : ico_equipdust1_01_d;
		} else if (type == RewardType.SpecialPowder) {
			return isEnable ? ico_equipdust1_02_n : ico_equipdust1_02_d;
		} else if (type == RewardType.LegendPowder) {
			return isEnable ? ico_equipdust1_03_n : ico_equipdust1_03_d;
		} else if (type == RewardType.CharTranscendStone) {
			return isEnable ? ico_coin_transcend_01_n : ico_coin_transcend_01_d;
		} else if (type == RewardType.ArcheologyExp) {
			return isEnable ? ico_ArcheologyExp_01_n : ico_ArcheologyExp_01_d;
		}
		
		return None;
	}

	/// <summary>
	/// Parses the talk colour for each listed TalkColorType on every call. Any other type gets
	/// Color.white directly, with no parsing.
	/// </summary>
	public static UnityEngine.Color GetTalkColor(TalkColorType type)
	{
		if (type == TalkColorType.Normal) {
			return HexToColor (MySprites.talk_color_Normal);
		} else if (type == TalkColorType.Emphasis) {
			return HexToColor (MySprites.talk_color_Emphasis);
		} else if (type == TalkColorType.GameCode) {
			return HexToColor (MySprites.talk_color_GameCode);
		} else if (type == TalkColorType.GameTip) {
			return HexToColor (MySprites.talk_color_GameTip);
		} else if (type == TalkColorType.Meme) {
			return HexToColor (MySprites.talk_color_Meme);
		} else if (type == TalkColorType.Special) {
			return HexToColor (MySprites.talk_color_Special);
		} else {
			return UnityEngine.Color.white;
		}
	}

	/// <summary>
	/// Returns the _02 icon set for reward types. For example, Gold enabled gives ico_gold_02_n,
	/// and any unlisted type returns "None".
	/// </summary>
	public static string GetRewardTypeImageName (RewardType type, bool isEnable)
	{
		if (type == RewardType.Soul) {
			return isEnable ? ico_soul_02_n : ico_soul_02_d;
		} else if (type == RewardType.Orb) {
			return isEnable ? ico_orb_02_n : ico_orb_02_d;
		} else if (type == RewardType.BossToken) {
			return isEnable ? ico_elite_01_n : ico_elite_01_d;
		} else if (type == RewardType.Cash) {
			return isEnable ? ico_cash_02_n : ico_cash_02_d;
		} else if (type == RewardType.Gold) {
			return isEnable ? ico_gold_02_n : ico_gold_02_d;
		} else if (type == RewardType.Honor) {
			return isEnable ? ico_honor_02_n : ico_honor_02_d;
		} else if (type == RewardType.VIPPoint) {
			return isEnable ? ico_abilitypoint_02_n : ico_abilitypoint_01_d;
		} else if (type == RewardType.Material1) {
			return isEnable ? ico_material2_01_n : ico_material2_01_d;
		} else if (type == RewardType.Material2) {
			return isEnable ? ico_material2_02_n : ico_material2_02_d;
		} else if (type == RewardType.Material3) {
			return isEnable ? ico_material2_03_n : ico_material2_03_d;
		} else if (type == RewardType.Material4) {
			return isEnable ? ico_material2_04_n : ico_material2_04_d;
		} else if (type == RewardType.Material5) {
			return isEnable ? ico_material2_05_n : ico_material2_05_d;
		} else if (type == RewardType.Material6) {
			return isEnable ? ico_material2_06_n : ico_material2_06_d;
		} else if (type == RewardType.EquipGachaTicket) {
			return isEnable ? ico_coin_equip_02_n : ico_coin_equip_02_d;
		} else if (type == RewardType.CharGachaTicket) {
			return isEnable ? ico_coin_unit_02_n : ico_coin_unit_02_d;
		} else if (type == RewardType.DungeonAutoTicket) {
			return isEnable ? img_autoticket : img_autoticket_d;
		} else if (type == RewardType.CharGradeFixTicket5) {
			return isEnable ? ico_coin_unit5_02_n : ico_coin_unit5_02_d;
		} else if (type == RewardType.CharGradeFixTicket6) {
			return isEnable ? ico_coin_unit6_02_n : ico_coin_unit6_02_d;
		} else if (type == RewardType.EquipGradeFixTicket5) {
			return isEnable ? ico_coin_equip5_02_n : ico_coin_equip5_02_d;
		} else if (type == RewardType.EquipGradeFixTicket6) {
			return isEnable ? ico_coin_equip6_02_n : ico_coin_equip6_02_d;
		} else if (type == RewardType.NormalPowder) {
			// The three powder types, and CharTranscendStone below, return a single name whatever
			// isEnable is, because no _d form of these icons is declared.
			return ico_equipdust2_01;
		} else if (type == RewardType.SpecialPowder) {
			return ico_equipdust2_02;
		} else if (type == RewardType.LegendPowder) {
			return ico_equipdust2_03;
		} else if (type == RewardType.CharTranscendStone) {
			return ico_coin_transcend_02_n;
		} else if (type == RewardType.PvPTicket) {
			// This icon has no _d constant, so the disabled PvPTicket case returns the _a form.
			return isEnable ? ico_coin_pvp_n : ico_coin_pvp_a;
		} else if (type == RewardType.DungeonBossTicket) {
			return isEnable ? ico_coin_dungeon_01_n : ico_coin_dungeon_01_d;
		} else if (type == RewardType.ArcheologyExp) {
			return isEnable ? ico_ArcheologyExp_02_n : ico_ArcheologyExp_02_d;
		}
		
		return None;
	}

	/// <summary>
	/// Takes an ItemType rather than a RewardType and covers only the three powders and BossToken.
	/// Any other ItemType returns "None".
	/// </summary>
	public static string GetEquipMakeIconImageName (ItemType type, bool isEnable)
	{
		if (type == ItemType.NormalPowder) {
			return isEnable ? ico_equipdust1_01_n : ico_equipdust1_01_d;
		} else if (type == ItemType.SpecialPowder) {
			return isEnable ? ico_equipdust1_02_n : ico_equipdust1_02_d;
		} else if (type == ItemType.LegendPowder) {
			return isEnable ? ico_equipdust1_03_n : ico_equipdust1_03_d;
		} else if (type == ItemType.BossToken) {
			return isEnable ? ico_elite_01_n : ico_elite_01_d;
		}
		return None;
	}


	/// <summary>
	/// Daily buffs reuse the _02 reward icons, and DailyDungeonAutoTicket uses the ico_autoticket
	/// pair. Unlisted buffs return "None".
	/// </summary>
	public static string GetBuffTypeImageName (BuffType type, bool isEnable)
	{
		if (type == BuffType.RebirthSoulPlus) {
			return isEnable ? ico_soul_02_n : ico_soul_02_d;
		} else if (type == BuffType.DailyCash) {
			return isEnable ? ico_cash_02_n : ico_cash_02_d;
		} else if (type == BuffType.DailyHonor) {
			return isEnable ? ico_honor_02_n : ico_honor_02_d;
		} else if (type == BuffType.DailyEquipGachaTicket) {
			return isEnable ? ico_coin_equip_02_n : ico_coin_equip_02_d;
		} else if (type == BuffType.DailyCharGachaTicket) {
			return isEnable ? ico_coin_unit_02_n : ico_coin_unit_02_d;
		} else if (type == BuffType.DailyDungeonAutoTicket) {
			return isEnable ? ico_autoticket_n : ico_autoticket_d;
		} else if (type == BuffType.DailyCharGradeFixTicket6) {
			return isEnable ? ico_coin_unit6_02_n : ico_coin_unit6_02_d;
		} else if (type == BuffType.DailyEquipGradeFixTicket6) {
			return isEnable ? ico_coin_equip6_02_n : ico_coin_equip6_02_d;
		}else if (type == BuffType.DailyToken) {
			return isEnable ? ico_elite_02_n : ico_elite_02_d;
		}
		return None;
	}

	#region 컬러

    /// <summary>
    /// Disabled rewards of every listed type share color_444548ff_d. Enabled rewards get a colour
    /// per type, with the materials and tickets sharing color_70a4bcff_n. For example, enabled Gold
    /// parses "ffca3bff" into 255,202,59,255.
    /// </summary>
    public static Color GetRewardValueColor(RewardType type, bool isEnable)
    {
        //타입에 맞는 보상 수량의 색상 리턴
        if (type == RewardType.Soul)
        {
            return isEnable ? MySprites.HexToColor(MySprites.color_soul_value_label) : MySprites.HexToColor(MySprites.color_444548ff_d);
        }
        else if (type == RewardType.Cash)
        {
            return isEnable ? MySprites.HexToColor(MySprites.color_00baffff_n) : MySprites.HexToColor(MySprites.color_444548ff_d);
        }
        else if (type == RewardType.Gold)
        {
            return isEnable ? MySprites.HexToColor(MySprites.color_ffca3bff_n) : MySprites.HexToColor(MySprites.color_444548ff_d);
        }
        else if (type == RewardType.Honor)
        {
            return isEnable ? MySprites.HexToColor(MySprites.color_honor_value_label) : MySprites.HexToColor(MySprites.color_444548ff_d);
        }
        else if (type == RewardType.VIPPoint)
        {
            return isEnable ? MySprites.HexToColor(MySprites.color_00baffff_n) : MySprites.HexToColor(MySprites.color_444548ff_d);
        }
        else if (type == RewardType.Material1)
        {
            return isEnable ? MySprites.HexToColor(MySprites.color_70a4bcff_n) : MySprites.HexToColor(MySprites.color_444548ff_d);
        }
        else if (type == RewardType.Material2)
        {
            return isEnable ? MySprites.HexToColor(MySprites.color_70a4bcff_n) : MySprites.HexToColor(MySprites.color_444548ff_d);
        }
        else if (type == RewardType.Material3)
        {
            return isEnable ? MySprites.HexToColor(MySprites.color_70a4bcff_n) : MySprites.HexToColor(MySprites.color_444548ff_d);
        }
        else if (type == RewardType.Material4)
        {
            return isEnable ? MySprites.HexToColor(MySprites.color_70a4bcff_n) : MySprites.HexToColor(MySprites.color_444548ff_d);
        }
        else if (type == RewardType.Material5)
        {
            return isEnable ? MySprites.HexToColor(MySprites.color_70a4bcff_n) : MySprites.HexToColor(MySprites.color_444548ff_d);
        }
        else if (type == RewardType.Material6)
        {
            return isEnable ? MySprites.HexToColor(MySprites.color_70a4bcff_n) : MySprites.HexToColor(MySprites.color_444548ff_d);
        }
        else if (type == RewardType.EquipGachaTicket)
        {
            return isEnable ? MySprites.HexToColor(MySprites.color_70a4bcff_n) : MySprites.HexToColor(MySprites.color_444548ff_d);
        }
        else if (type == RewardType.CharGachaTicket)
        {
            return isEnable ? MySprites.HexToColor(MySprites.color_70a4bcff_n) : MySprites.HexToColor(MySprites.color_444548ff_d);
        }
        else if (type == RewardType.DungeonAutoTicket)
        {
            return isEnable ? MySprites.HexToColor(MySprites.color_70a4bcff_n) : MySprites.HexToColor(MySprites.color_444548ff_d);
        }

        // An unlisted reward type gets white in both states. Orb, for example, is white whether
        // isEnable is true or false.
        return UnityEngine.Color.white;
    }

    /// <summary>
    /// Maps iconId 1 to 18 onto the achievement images in order. Any other id returns "None".
    /// </summary>
    public static string GetAchieveIconImageName(int iconId)
    {
        if (iconId == 1)
        {
            return MySprites.img_achievement_01;
        }
        else if (iconId == 2)
        {
            return MySprites.img_achievement_02;
        }
        else if (iconId == 3)
        {
            return MySprites.img_achievement_03;
        }
        else if (iconId == 4)
        {
            return MySprites.img_achievement_04;
        }
        else if (iconId == 5)
        {
            return MySprites.img_achievement_05;
        }
        else if (iconId == 6)
        {
            return MySprites.img_achievement_06;
        }
        else if (iconId == 7)
        {
            return MySprites.img_achievement_07;
        }
        else if (iconId == 8)
        {
            return MySprites.img_achievement_08;
        }
        else if (iconId == 9)
        {
            return MySprites.img_achievement_09;
        }
        else if (iconId == 10)
        {
            return MySprites.img_achievement_10;
        }
        else if (iconId == 11)
        {
            return MySprites.img_achievement_11;
        }
        else if (iconId == 12)
        {
            return MySprites.img_achievement_12;
        }
        else if (iconId == 13)
        {
            return MySprites.img_achievement_13;
        }
        else if (iconId == 14)
        {
            return MySprites.img_achievement_14;
        }
        else if (iconId == 15)
        {
            return MySprites.img_achievement_15;
        }
        else if (iconId == 16)
        {
            return MySprites.img_achievement_16;
        }
        else if (iconId == 17)
        {
            return MySprites.img_achievement_17;
        }
        else if (iconId == 18)
        {
            return MySprites.img_achievement_18;
        }

        return MySprites.None;
    }

    /// <summary>
    /// Maps each listed PvPGroup onto badges 01 to 07. Any other value also falls back to badge 01.
    /// </summary>
    public static string GetPvPGroupIcon(PvPGroup pvpGroup)
    {
        if (pvpGroup == PvPGroup.Bronze)
        {
            return MySprites.img_pvpbadge_01;
        }
        else if (pvpGroup == PvPGroup.Silver)
        {
            return MySprites.img_pvpbadge_02;
        }
        else if (pvpGroup == PvPGroup.Gold)
        {
            return MySprites.img_pvpbadge_03;
        }
        else if (pvpGroup == PvPGroup.Platinum)
        {
            return MySprites.img_pvpbadge_04;
        }
        else if (pvpGroup == PvPGroup.Challenger)
        {
            return MySprites.img_pvpbadge_05;
        }
        else if (pvpGroup == PvPGroup.Master)
        {
            return MySprites.img_pvpbadge_06;
        }
        else if (pvpGroup == PvPGroup.Legend)
        {
            return MySprites.img_pvpbadge_07;
        }

        return MySprites.img_pvpbadge_01; //예외
    }

    /// <summary>
    /// Returns a hex string, not a Color, which the caller passes to HexToColor. For example, grade
    /// 3 with isStart true gives "0EE133FF", which parses to 14,225,51,255.
    /// </summary>
    public static string GetImgBoxGlowColor(int grade, bool isStart)
    {
        if (grade == 1)
        {
            return isStart ? MySprites.color_box_glow_start1 : MySprites.color_box_glow_end1;
        }
        else if (grade == 2)
        {
            return isStart ? MySprites.color_box_glow_start2 : MySprites.color_box_glow_end2;
        }
        else if (grade == 3)
        {
			return isStart ? MySprites.color_box_glow_start3: MySprites.color_box_glow_end3;
        }
        else if (grade == 4)
        {
			return isStart ? MySprites.color_box_glow_start4: MySprites.color_box_glow_end4;
        }
        else if (grade == 5)
        {
			return isStart ? MySprites.color_box_glow_start5: MySprites.color_box_glow_end5;
        }
        else if (grade == 6)
        {
			return isStart ? MySprites.color_box_glow_start6: MySprites.color_box_glow_end6;
        }

        return color_box_glow_start1; //예외
    }

    /// <summary>
    /// Returns a hex string chosen by grade 1 to 6. Any other grade gets color_ef_result_1.
    /// </summary>
    public static string GetEfResultImageColor(int grade)
    {
        if (grade == 1)
        {
            return color_ef_result_1;
        }
        else if (grade == 2)
        {
            return color_ef_result_2;
        }
        else if (grade == 3)
        {
            return color_ef_result_3;
        }
        else if (grade == 4)
        {
            return color_ef_result_4;
        }
        else if (grade == 5)
        {
            return color_ef_result_5;
        }
        else if (grade == 6)
        {
            return color_ef_result_6;
        }

        return color_ef_result_1; //예외
    }

    /// <summary>
    /// Maps grade 1 to 6 onto partner mini-equip images 01 to 06. Any other grade also gets 01.
    /// </summary>
    public static string GetEquipLinkImageName(int grade)
    {
        if (grade == 1)
        {
            return img_partner_miniequip_01;
        }
        else if (grade == 2)
        {
            return img_partner_miniequip_02;
        }
        else if (grade == 3)
        {
            return img_partner_miniequip_03;
        }
        else if (grade == 4)
        {
            return img_partner_miniequip_04;
        }
        else if (grade == 5)
        {
            return img_partner_miniequip_05;
        }else if (grade == 6)
        {
            return img_partner_miniequip_06;
        }

        return img_partner_miniequip_01;
    }


    #endregion

    /// <summary>
    /// Subtracts 100 from the story id and fills the two-slot template img_cutset{0}_{1}. The story
    /// number is unpadded and the index is padded to at least two digits. For example, storyId 103
    /// with index 7 gives "img_cutset3_07", and index 123 stays "123".
    /// </summary>
    public static string GetCuttoonImageName(int storyId, int index)
    {
        int storyIndex = storyId - 100;

        return string.Format(MySprites.img_cutset1_, storyIndex.ToString(), index.ToString("D2"));
    }

    /// <summary>
    /// The offset here is 200, padded to two digits: storyId 205 gives "img_illustrator_05". Ids
    /// below 200 go negative, so 195 gives "img_illustrator_-05".
    /// </summary>
    public static string GetIllustImageName(int storyId)
    {
        int storyIndex = storyId - 200;

        return string.Format(MySprites.img_illustrator_, storyIndex.ToString("D2"));
    }

    /// <summary>
    /// The offset here is 300: storyId 312 gives "ico_scenario_developer_12".
    /// </summary>
    public static string GetScenarioDeveloperImageName(int storyId)
    {
        int storyIndex = storyId - 300;

        return string.Format(MySprites.ico_scenario_developer_, storyIndex.ToString("D2"));
    }

    /// <summary>
    /// The offset here is 10000: storyId 10012 gives "img_scenario_12", while 10123 gives
    /// "img_scenario_123" because D2 only sets a minimum width.
    /// </summary>
    public static string GetScenarioImageName(int storyId)
    {
        int storyIndex = storyId - 10000;

        return string.Format(MySprites.img_scenario_, storyIndex.ToString("D2"));
    }

    /// <summary>
    /// The {1:D2} format pads the group number. For example, group 3 enabled gives
    /// "img_campskill_03_n" and group 3 disabled gives "img_campskill_03_d".
    /// </summary>
    public static string GetMasterySkillIconImageName(int group, bool isEnable)
    {
        string icoStr;
        if (isEnable)
        {
            icoStr = string.Format("{0}{1:D2}_n", img_campskill_, group);
        }
        else
        {
            icoStr = string.Format("{0}{1:D2}_d", img_campskill_, group);
        }

        return icoStr;
    }

    /// <summary>
    /// Maps point values 1 to 5 onto the camp frames. Anything else, including 0, returns
    /// string.Empty.
    /// </summary>
    public static string GetMasterySkillFrameImageName(int point)
    {
        if (point == 1)
        {
            return img_frame_camp_01;
        }
        else if (point == 2)
        {
            return img_frame_camp_02;
        }
        else if (point == 3)
        {
            return img_frame_camp_03;
        }
        else if (point == 4)
        {
            return img_frame_camp_04;
        }
        else if (point == 5)
        {
            return img_frame_camp_05;
        } 

        return string.Empty;
    }

    /// <summary>
    /// Replace removes the "color_" text so the remaining eight digits parse. Enabled gives
    /// "00f0ffff", that is 0,240,255,255. Disabled gives "04090fff", the same value stored in
    /// color_04090fff_n.
    /// </summary>
    public static Color GetCampMysteryBgBarColor(bool isEnable)
    {
        if (isEnable)
        {
            return HexToColor(color_00f0ffff.Replace("color_", ""));
        }else
        {
            return HexToColor(color_04090fff.Replace("color_", ""));
        }
    }

    /// <summary>
    /// Uses the enum's underlying number rather than its name, padded to two digits. A capsule type
    /// with value 3 gives "img_dimension_capsule_03".
    /// </summary>
    public static string GetCapsuleImageName(CapsuleType capsuleType)
    {
        return string.Format(MySprites.img_dimension_capsule_, ((int)capsuleType).ToString("D2"));
    }

    /// <summary>
    /// None and any unlisted value both give img_stone_none. The seven named stones map in order to
    /// 01 through 07.
    /// </summary>
    public static string GetRebirthStoneImageName(RebirthStoneType type)
    {
        if (type == RebirthStoneType.None)
        {
            return img_stone_none;
        }
        else if (type == RebirthStoneType.Bronze)
        {
            return img_stone_01;
        }
        else if (type == RebirthStoneType.Silver)
        {
            return img_stone_02;
        }
        else if (type == RebirthStoneType.Emerald)
        {
            return img_stone_03;
        }
        else if (type == RebirthStoneType.Sapphire)
        {
            return img_stone_04;
        }
        else if (type == RebirthStoneType.Amethyst)
        {
            return img_stone_05;
        }
        else if (type == RebirthStoneType.Golddiamond)
        {
            return img_stone_06;
        }
        else if (type == RebirthStoneType.EnhanceBronze)
        {
            return img_stone_07;
        }

        return img_stone_none;
    }

    /// <summary>
    /// Only the two shield types have immunity images. Any other CharShieldType returns null.
    /// </summary>
    public static string GetCharImmunityImageName(CharShieldType type)
    {
        if (type == CharShieldType.PhyShield)
        {
            return img_damage_immunity_01;
        }
        else if (type == CharShieldType.MagShield)
        {
            return img_damage_immunity_02;
        }

        return null;
    }

    /// <summary>
    /// Holds seven entries ordered Sunday first, the same order as the numeric values of
    /// System.DayOfWeek, where Sunday is 0. A cast DayOfWeek indexes the array directly, and any
    /// index outside 0 to 6 throws IndexOutOfRangeException.
    /// </summary>
    public static string[] dailyGachaUnitImg = { "img_sungacha_unit", "img_mongacha_unit", "img_tuegacha_unit", "img_wedgacha_unit", "img_thugacha_unit", "img_frigacha_unit", "img_satgacha_unit" };

    /// <summary>
    /// The localized gacha kind arrays keep the same Sunday-first order, so one day index selects
    /// matching entries across the unit, kind and day-name arrays.
    /// </summary>
    public static string[] dailyGachaUnitKind_KO = { "img_sungacha_KO", "img_mongacha_KO", "img_tuegacha_KO", "img_wedgacha_KO", "img_thugacha_KO", "img_frigacha_KO", "img_satgacha_KO" };

    public static string[] dailyGachaUnitKind_EN = { "img_sungacha_EN", "img_mongacha_EN", "img_tuegacha_EN", "img_wedgacha_EN", "img_thugacha_EN", "img_frigacha_EN", "img_satgacha_EN" };

    public static string[] dailyGachaUnitKind_TW = { "img_sungacha_TW", "img_mongacha_TW", "img_tuegacha_TW", "img_wedgacha_TW", "img_thugacha_TW", "img_frigacha_TW", "img_satgacha_TW" };

    public static string[] dailyGachaUnitKind_JP = { "img_sungacha_JP", "img_mongacha_JP", "img_tuegacha_JP", "img_wedgacha_JP", "img_thugacha_JP", "img_frigacha_JP", "img_satgacha_JP" };

    /// <summary>
    /// The day-name arrays follow the same seven-slot, Sunday-first order in KO, EN, JP and TW.
    /// </summary>
    public static string[] dayNameImg_KO = { "img_sunday_KO", "img_monday_KO", "img_tuesday_KO", "img_wednesday_KO", "img_thursday_KO", "img_friday_KO", "img_saturday_KO" };

    public static string[] dayNameImg_EN = { "img_sunday_EN", "img_monday_EN", "img_tuesday_EN", "img_wednesday_EN", "img_thursday_EN", "img_friday_EN", "img_saturday_EN" };

    public static string[] dayNameImg_JP = { "img_sunday_JP", "img_monday_JP", "img_tuesday_JP", "img_wednesday_JP", "img_thursday_JP", "img_friday_JP", "img_saturday_JP" };

    public static string[] dayNameImg_TW = { "img_sunday_TW", "img_monday_TW", "img_tuesday_TW", "img_wednesday_TW", "img_thursday_TW", "img_friday_TW", "img_saturday_TW" };

    /// <summary>
    /// This template has two placeholders, which GetCuttoonImageName fills. The other templates
    /// here have one placeholder each. Because these are static fields, their values are set when
    /// the class is initialized, before any getter above can read them.
    /// </summary>
    public static string img_cutset1_ = "img_cutset{0}_{1}";
    public static string img_illustrator_ = "img_illustrator_{0}";
    public static string ico_scenario_developer_ = "ico_scenario_developer_{0}";
    public static string img_scenario_ = "img_scenario_{0}";
    /// <summary>
    /// This field has no placeholder. GetMasterySkillIconImageName supplies its own format string
    /// and uses this field only as the leading text.
    /// </summary>
    public static string img_campskill_ = "img_campskill_";
    public static string img_dimension_capsule_ = "img_dimension_capsule_{0}";
}
