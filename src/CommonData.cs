/*
 * Static game helpers that read and change the shared GameData.instance state: they grant
 * characters into the player's roster, roll weighted grades, advance daily-mission and achievement
 * counters, style UI labels, switch menu notification tickers and save progress. Character grants
 * build a GD_Char through CharSettingManager. They then either merge its count into an owned
 * record or append it to GameData.instance.charList. Daily missions clear themselves when the
 * device date differs from the stored mission day, and this happens before any counter moves.
 * AutoSave uploads the user info and roster as JSON and, on success, writes the same data locally
 * through SaveUserInfoInLocal on the main thread.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using SockLib;
using LitJson;

/// <summary>
/// Every member is static, so callers use the type directly and no attached component instance is
/// needed.
/// </summary>
public class CommonData: MonoBehaviour
{
    public const int DAILY_REWARD_REMAIN_NUM = 10000;
    /// <summary>
    /// One builder shared by every caller; whoever appends to it must reset Length afterwards, or
    /// the next user gets leftover text.
    /// </summary>
    public static StringBuilder _sb = new StringBuilder();
    public static bool IsUpdateAchievement = false;
    public const int AllUserCharCount = 46;

    ////////// 
    // Create char
    /////////
    public static GD_Char CreateCharByGrade_Capsule(int grade, int cnt)
    {
        // Draws a random character of the requested grade from the pool returned for the player's
        // best chapter. If that pool holds no character of the grade, any member of the pool is
        // drawn instead. The pool must not be empty, since indexing an empty list throws.
        int iBestChapter = GetBestChapter();

        CharInfo charInfo = new CharInfo();
        List<CharInfo> charList = CharTable.instance.GetCharListFromBelowChapter(iBestChapter);
        List<CharInfo> gradeCharList = new List<CharInfo>();
        for (int i = 0; i < charList.Count; i++)
        {
            if(charList[i].Grade == grade)
            {
                gradeCharList.Add(charList[i]);
            }
        }

        if(gradeCharList.Count > 0)
        {
            int randomIndex = Random.Range(0, gradeCharList.Count);
            charInfo = gradeCharList[randomIndex];
        }
        else
        {
            int randomIndex = Random.Range(0, charList.Count);
            charInfo = charList[randomIndex];
        }        

        GD_Char gd_Char = new GD_Char();
        // The instance made on the previous line is replaced by this call's result, and the
        // result's Count is what the branches below merge or store.
        gd_Char = CharSettingManager.instance.DefaultSetGDChar(charInfo, cnt, false);

        // An owned character absorbs the new copies into its existing record, so the roster keeps
        // one entry per CharId; the merged record is handed to SetGDChar.
        if (GameData.instance.IsExistGDCharFromCharId(gd_Char.CharId))
        {
            GD_Char temp = GameData.instance.GetGDCharFromObjectId(gd_Char.objectId);
            temp.Count += gd_Char.Count;
            GameData.instance.SetGDChar(temp);
        }
        else
        {
            // A first copy becomes the owned record itself, so one is taken off Count before
            // storing; for example, a record that came back with Count 3 is stored with 2, while
            // the merge path would add all 3.
            gd_Char.Count--;
            GameData.instance.charList.Add(gd_Char);
            // The character is also recorded in StageClearInfo's list of newly obtained
            // characters, which the chest and admin variants do not do.
            StageClearInfo.instance.NewGetCharList.Add(gd_Char);
        }

        return gd_Char;
    }


    public static GD_Char CreateCharByGrade_ChestBox(int grade, int cnt)
    {
        // Same grant flow as the capsule variant, but it draws from every character of exactly
        // this grade, with no chapter limit and no fallback, so the grade must have at least one
        // character.
        CharInfo charInfo = new CharInfo();
        List<CharInfo> charList = CharTable.instance.GetCharListFromGrade(grade);
        int randomIndex = Random.Range(0, charList.Count);
        charInfo = charList[randomIndex];

        GD_Char gd_Char= new GD_Char();
        gd_Char = CharSettingManager.instance.DefaultSetGDChar(charInfo, cnt, false);

        if (GameData.instance.IsExistGDCharFromCharId(gd_Char.CharId))
        {
            GD_Char temp = GameData.instance.GetGDCharFromObjectId(gd_Char.objectId);
            temp.Count += gd_Char.Count;
            GameData.instance.SetGDChar(temp);
        }
        else
        {
            gd_Char.Count--;
            GameData.instance.charList.Add(gd_Char);
            // First-time characters are also noted by objectId on the chest result object, so a
            // GetChestChars component must be on ChestShopManager's getChestCharsObj when this
            // runs.
            ChestShopManager.instance.getChestCharsObj.GetComponent<GetChestChars>().FirstGetCharObjectIdList.Add(gd_Char.objectId);
        }
        return gd_Char;
    }

    public static GD_Char CreateCharByGrade_Admin(int grade, int cnt)
    {
        // Grant flow identical to the chest variant, except that first-time characters are not
        // recorded anywhere for display.
        CharInfo charInfo = new CharInfo();
        List<CharInfo> charList = CharTable.instance.GetCharListFromGrade(grade);
        int randomIndex = Random.Range(0, charList.Count);
        charInfo = charList[randomIndex];

        GD_Char gd_Char = new GD_Char();
        gd_Char = CharSettingManager.instance.DefaultSetGDChar(charInfo, cnt, false);

        if (GameData.instance.IsExistGDCharFromCharId(gd_Char.CharId))
        {
            GD_Char temp = GameData.instance.GetGDCharFromObjectId(gd_Char.objectId);
            temp.Count += gd_Char.Count;
            GameData.instance.SetGDChar(temp);
        }
        else
        {
            gd_Char.Count--;
            GameData.instance.charList.Add(gd_Char);
        }
        return gd_Char;
    }

    ///////////
    // Get Legend Char List
    ///////////
    public static List<string> GetableLegendCharList()
    {
        // Collects the LegendCharId of each legend lab buff whose every required character id in
        // LegendGetList is already owned. For example, a buff needing three ids is included when
        // all three are owned, but not when only two are. A buff with an empty LegendGetList
        // counts 0 of 0 and is always included.
        List<string> resultList = new List<string>();

        List<LabBuffInfo> legendList = new List<LabBuffInfo>();
        legendList = LabBuffTable.instance.GetLegendLabBuffInfoList();

        for (int i = 0; i < legendList.Count; i++)
        {
            int legendCharCnt = legendList[i].LegendGetList.Count;
            int haveLegendCharCnt = 0;
            for (int j = 0; j < legendList[i].LegendGetList.Count; j++)
            {
                if (GameData.instance.IsExistGDCharFromCharId(legendList[i].LegendGetList[j]))
                {
                    haveLegendCharCnt++;
                }
            }

            if(legendCharCnt == haveLegendCharCnt)
            {
                resultList.Add(legendList[i].LegendCharId);
            }
        }
        return resultList;
    }
    /////////////
    // Get Random Value (Grade, Box Rank, Value...) 
    /////////////
    public static int GetRandomGrade(int[] pArray, int plusNum = 0)
    {
        // Treats the entries as consecutive percentage buckets and returns the index of the bucket
        // the roll lands in, plus plusNum. For pArray {50, 30, 20} and a roll of 65, the first
        // bucket covers 0 to 49 and the second covers 50 to 79, so the result is 1 + plusNum. If
        // the entries sum to less than 100 and the roll lands past them, no bucket matches and 0
        // is returned, without plusNum.
        int boxRank = 0;

        // The int overload of Random.Range excludes its upper bound, so rolls run from 0 to 99.
        int randPer = Random.Range(0, 100);
        int per_cnt = 0;
        for (int i = 0; i < pArray.Length; i++)
        {
            if (randPer >= per_cnt && randPer < (per_cnt + pArray[i]))
            {
                boxRank = i + plusNum;
                break;
            }
            per_cnt += pArray[i];
        }
        return boxRank;
    }

    ///////////
    // Check Mission
    ///////////
    public static void CheckClearDailyMission(MissionType type)
    {
        // On a new calendar day every counter is cleared and the stored mission day is restamped
        // before this event is counted.
        if(CheckMissionDay())
        {
            AllDailyMissionReset();
            PPManager.SetUserDayTimeByMission(Singleton<MyDeviceTime>.Instance.DateTimeNow().ToString());
        }

        int clearValue = 0;
        DailyMissionInfo_P missionInfo;
        switch (type)
        {
            case MissionType.AllClear:
                // AllClear gets only an early-return check here; its counter is advanced by the
                // other cases, each time one of them reaches its target.
                if (GameData.instance.userInfo.CurrentDailyMissionValue.AllClear >= (int)DailyMissionTable_P.instance.deilyMissionList.Find(x => x.MissionType == MissionType.AllClear).MissionClearValue
                    || GameData.instance.userInfo.CurrentDailyMissionValue.AllClear == -1)
                {
                    //Already Clear
                    return;
                }
                break;
            case MissionType.StageClear:
                // The table row for this type must exist, since its clear value is read without a
                // null check.
                missionInfo = DailyMissionTable_P.instance.deilyMissionList.Find(x => x.MissionType == MissionType.StageClear);
                clearValue = (int)missionInfo.MissionClearValue;
                // A value of -1, or a value already at the target, marks the mission as done, so
                // further events are ignored. Otherwise the counter steps by one. For a target of
                // 3, the third event moves it from 2 to 3 and adds one to AllClear, and later
                // events stop at this check. The cases below follow the same pattern for their own
                // counters.
                if (GameData.instance.userInfo.CurrentDailyMissionValue.StageClear >= clearValue || GameData.instance.userInfo.CurrentDailyMissionValue.StageClear == -1)
                {
                    //Already Clear
                    return;
                }
                else
                {
                    GameData.instance.userInfo.CurrentDailyMissionValue.StageClear += 1;
                    if (GameData.instance.userInfo.CurrentDailyMissionValue.StageClear >= clearValue)
                    {
                        GameData.instance.userInfo.CurrentDailyMissionValue.AllClear += 1;
                    }
                }
                break;
            case MissionType.CharLvUp:
                missionInfo = DailyMissionTable_P.instance.deilyMissionList.Find(x => x.MissionType == MissionType.CharLvUp);
                clearValue = (int)missionInfo.MissionClearValue;
                if (GameData.instance.userInfo.CurrentDailyMissionValue.CharLvUp >= clearValue || GameData.instance.userInfo.CurrentDailyMissionValue.CharLvUp == -1)
                {
                    //Already Clear
                    return;
                }
                else
                {
                    GameData.instance.userInfo.CurrentDailyMissionValue.CharLvUp += 1;
                    if (GameData.instance.userInfo.CurrentDailyMissionValue.CharLvUp >= clearValue)
                    {
                        GameData.instance.userInfo.CurrentDailyMissionValue.AllClear += 1;
                    }
                }
                break;
            case MissionType.CharEnhance:
                missionInfo = DailyMissionTable_P.instance.deilyMissionList.Find(x => x.MissionType == MissionType.CharEnhance);
                clearValue = (int)missionInfo.MissionClearValue;
                if (GameData.instance.userInfo.CurrentDailyMissionValue.CharEnhance >= clearValue || GameData.instance.userInfo.CurrentDailyMissionValue.CharEnhance == -1)
                {
                    //Already Clear
                    return;
                }
                else
                {
                    GameData.instance.userInfo.CurrentDailyMissionValue.CharEnhance += 1;
                    if (GameData.instance.userInfo.CurrentDailyMissionValue.CharEnhance >= clearValue)
                    {
                        GameData.instance.userInfo.CurrentDailyMissionValue.AllClear += 1;
                    }
                }
                break;
            case MissionType.ChestOpen:
                missionInfo = DailyMissionTable_P.instance.deilyMissionList.Find(x => x.MissionType == MissionType.ChestOpen);
                clearValue = (int)missionInfo.MissionClearValue;
                if (GameData.instance.userInfo.CurrentDailyMissionValue.ChestOpen >= clearValue || GameData.instance.userInfo.CurrentDailyMissionValue.ChestOpen == -1)
                {
                    //Already Clear
                    return;
                }
                else
                {
                    GameData.instance.userInfo.CurrentDailyMissionValue.ChestOpen += 1;
                    if (GameData.instance.userInfo.CurrentDailyMissionValue.ChestOpen >= clearValue)
                    {
                        GameData.instance.userInfo.CurrentDailyMissionValue.AllClear += 1;
                    }
                }
                break;
            case MissionType.MasteryLvUp:
                missionInfo = DailyMissionTable_P.instance.deilyMissionList.Find(x => x.MissionType == MissionType.MasteryLvUp);
                clearValue = (int)missionInfo.MissionClearValue;
                if (GameData.instance.userInfo.CurrentDailyMissionValue.MasteryLvUp >= clearValue || GameData.instance.userInfo.CurrentDailyMissionValue.MasteryLvUp == -1)
                {
                    //Already Clear
                    return;
                }
                else
                {
                    GameData.instance.userInfo.CurrentDailyMissionValue.MasteryLvUp += 1;
                    if (GameData.instance.userInfo.CurrentDailyMissionValue.MasteryLvUp >= clearValue)
                    {
                        GameData.instance.userInfo.CurrentDailyMissionValue.AllClear += 1;
                    }
                }
                break;
            case MissionType.CampUpgrade:
                missionInfo = DailyMissionTable_P.instance.deilyMissionList.Find(x => x.MissionType == MissionType.CampUpgrade);
                clearValue = (int)missionInfo.MissionClearValue;
                if (GameData.instance.userInfo.CurrentDailyMissionValue.CampUpgrade >= clearValue || GameData.instance.userInfo.CurrentDailyMissionValue.CampUpgrade == -1)
                {
                    //Already Clear
                    return;
                }
                else
                {
                    GameData.instance.userInfo.CurrentDailyMissionValue.CampUpgrade += 1;
                    if (GameData.instance.userInfo.CurrentDailyMissionValue.CampUpgrade >= clearValue)
                    {
                        GameData.instance.userInfo.CurrentDailyMissionValue.AllClear += 1;
                    }
                }
                break;
            case MissionType.LabBuffUpgrade:
                missionInfo = DailyMissionTable_P.instance.deilyMissionList.Find(x => x.MissionType == MissionType.LabBuffUpgrade);
                clearValue = (int)missionInfo.MissionClearValue;
                if (GameData.instance.userInfo.CurrentDailyMissionValue.LabBuffUpgrade >= clearValue || GameData.instance.userInfo.CurrentDailyMissionValue.LabBuffUpgrade == -1)
                {
                    //Already Clear
                    return;
                }
                else
                {
                    GameData.instance.userInfo.CurrentDailyMissionValue.LabBuffUpgrade += 1;
                    if (GameData.instance.userInfo.CurrentDailyMissionValue.LabBuffUpgrade >= clearValue)
                    {
                        GameData.instance.userInfo.CurrentDailyMissionValue.AllClear += 1;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Returns true when the device's current date differs in day, month or year from the stored
    /// mission day. Time of day is ignored, so 23:59 and 00:01 on the next day count as different
    /// days. The stored string is read with DateTime.Parse, so it must be in a form the current
    /// culture parses, as is the DateTime.ToString text written in CheckClearDailyMission.
    /// </summary>
    public static bool CheckMissionDay()
    {
        bool isDayPassed = false;

        System.DateTime currentTime = Singleton<MyDeviceTime>.Instance.DateTimeNow();

        System.DateTime taskInitTime = System.DateTime.Parse(PPManager.GetUserDayTimeByMission());

        if (currentTime.Day == taskInitTime.Day && currentTime.Month == taskInitTime.Month && currentTime.Year == taskInitTime.Year)
        {
            isDayPassed = false;
        }
        else
        {
            isDayPassed = true;
        }
        return isDayPassed;
    }

    /// <summary>
    /// Zeroes every daily counter, including any at -1, so every mission becomes countable again.
    /// </summary>
    public static void AllDailyMissionReset()
    {
        GameData.instance.userInfo.CurrentDailyMissionValue.AllClear = 0;
        GameData.instance.userInfo.CurrentDailyMissionValue.StageClear = 0;
        GameData.instance.userInfo.CurrentDailyMissionValue.CharLvUp = 0;
        GameData.instance.userInfo.CurrentDailyMissionValue.CharEnhance = 0;
        GameData.instance.userInfo.CurrentDailyMissionValue.ChestOpen = 0;
        GameData.instance.userInfo.CurrentDailyMissionValue.MasteryLvUp = 0;
        GameData.instance.userInfo.CurrentDailyMissionValue.CampUpgrade = 0;
        GameData.instance.userInfo.CurrentDailyMissionValue.LabBuffUpgrade = 0;
    }

    ///////////
    // Check Achieve
    ///////////
    public static void CheckClearAchieve(AchieveType type, int cnt = 1)
    {
        // Advances the cumulative counter for the type by cnt, then reports each achievement in
        // that type's table group whose clear value is now reached. StageClearAccu is the
        // exception: it reads the number of cleared-stage entries instead of using cnt. Reported
        // ids are stored as strings in GetPlatformAchieveList, so each achievement is sent at most
        // once. For example, with a counter of 12 and thresholds of 10 and 50, only the first is
        // reported.
        List<AchieveInfo> achieveList = new List<AchieveInfo>();
        switch (type)
        {
            case AchieveType.StageClearAccu:
                achieveList = AchieveTable.instance.GetGroup(10000);
                for (int i = 0; i < achieveList.Count; i++)
                {
                    if (GameData.instance.userInfo.GetPlatformAchieveList.Exists(x => x == achieveList[i].AchieveId.ToString()) == true)
                    {
                        continue;
                    }
                    else
                    {
                        // Progress for this type is the size of ClearStageInfoList, so cnt plays
                        // no part here.
                        if (GameData.instance.userInfo.ClearStageInfoList.Count >= achieveList[i].AchieveClearValue)
                        {
                            string gpsAchieveKey = string.Empty;
                            gpsAchieveKey = achieveList[i].GooglePlayAchieveId;
                            // The literal None marks an achievement with no platform id; it is not
                            // sent to MyAuthManager but is still recorded below, so it is not
                            // checked again.
                            if (gpsAchieveKey != "None")
                            {
                                Singleton<MyAuthManager>.Instance.UpdateAchievement(gpsAchieveKey);
                            }
                            GameData.instance.userInfo.GetPlatformAchieveList.Add(achieveList[i].AchieveId.ToString());
                        }
                    }
                }
                break;
            case AchieveType.CharAccu:
                // The counter grows before thresholds are compared, so one call with a large cnt
                // can pass several thresholds and report each of them.
                GameData.instance.userInfo.CurrentAchieveValue.CharAccu += cnt;
                achieveList = AchieveTable.instance.GetGroup(20000);
                for (int i = 0; i < achieveList.Count; i++)
                {
                    if (GameData.instance.userInfo.GetPlatformAchieveList.Exists(x => x == achieveList[i].AchieveId.ToString()) == true)
                    {
                        continue;
                    }
                    else
                    {
                        if (GameData.instance.userInfo.CurrentAchieveValue.CharAccu >= achieveList[i].AchieveClearValue)
                        {
                            string gpsAchieveKey = string.Empty;
                            gpsAchieveKey = achieveList[i].GooglePlayAchieveId;
                            if (gpsAchieveKey != "None")
                            {
                                Singleton<MyAuthManager>.Instance.UpdateAchievement(gpsAchieveKey);
                            }
                            GameData.instance.userInfo.GetPlatformAchieveList.Add(achieveList[i].AchieveId.ToString());
                        }
                    }
                }
                break;
            case AchieveType.CharLvUpAccu:
                GameData.instance.userInfo.CurrentAchieveValue.CharLvUpAccu += cnt;
                achieveList = AchieveTable.instance.GetGroup(30000);
                for (int i = 0; i < achieveList.Count; i++)
                {
                    if (GameData.instance.userInfo.GetPlatformAchieveList.Exists(x => x == achieveList[i].AchieveId.ToString()) == true)
                    {
                        continue;
                    }
                    else
                    {
                        if (GameData.instance.userInfo.CurrentAchieveValue.CharLvUpAccu >= achieveList[i].AchieveClearValue)
                        {
                            string gpsAchieveKey = string.Empty;
                            gpsAchieveKey = achieveList[i].GooglePlayAchieveId;
                            if (gpsAchieveKey != "None")
                            {
                                Singleton<MyAuthManager>.Instance.UpdateAchievement(gpsAchieveKey);
                            }
                            GameData.instance.userInfo.GetPlatformAchieveList.Add(achieveList[i].AchieveId.ToString());
                        }
                    }
                }
                break;
            case AchieveType.CharEnhanceAccu:
                GameData.instance.userInfo.CurrentAchieveValue.CharEnhanceAccu += cnt;
                achieveList = AchieveTable.instance.GetGroup(40000);
                for (int i = 0; i < achieveList.Count; i++)
                {
                    if (GameData.instance.userInfo.GetPlatformAchieveList.Exists(x => x == achieveList[i].AchieveId.ToString()) == true)
                    {
                        continue;
                    }
                    else
                    {
                        if (GameData.instance.userInfo.CurrentAchieveValue.CharEnhanceAccu >= achieveList[i].AchieveClearValue)
                        {
                            string gpsAchieveKey = string.Empty;
                            gpsAchieveKey = achieveList[i].GooglePlayAchieveId;
                            if (gpsAchieveKey != "None")
                            {
                                Singleton<MyAuthManager>.Instance.UpdateAchievement(gpsAchieveKey);
                            }
                            GameData.instance.userInfo.GetPlatformAchieveList.Add(achieveList[i].AchieveId.ToString());
                        }
                    }
                }
                break;
            case AchieveType.CapsuleAccu:
                GameData.instance.userInfo.CurrentAchieveValue.CapsuleAccu += cnt;
                achieveList = AchieveTable.instance.GetGroup(50000);
                for (int i = 0; i < achieveList.Count; i++)
                {
                    if (GameData.instance.userInfo.GetPlatformAchieveList.Exists(x => x == achieveList[i].AchieveId.ToString()) == true)
                    {
                        continue;
                    }
                    else
                    {
                        if (GameData.instance.userInfo.CurrentAchieveValue.CapsuleAccu >= achieveList[i].AchieveClearValue)
                        {
                            string gpsAchieveKey = string.Empty;
                            gpsAchieveKey = achieveList[i].GooglePlayAchieveId;
                            if (gpsAchieveKey != "None")
                            {
                                Singleton<MyAuthManager>.Instance.UpdateAchievement(gpsAchieveKey);
                            }
                            GameData.instance.userInfo.GetPlatformAchieveList.Add(achieveList[i].AchieveId.ToString());
                        }
                    }
                }
                break;
        }
    }

    ////////////
    // Change Label Color
    ////////////
    public static void ChangeLabel(UILabel label, LabelSize size, LabelType type, bool isStroke = false)
    {
        // Sets a font size from size, then a text colour from MySprites' hex strings. Most types
        // also get an eight-direction outline with a matching outline colour.
        switch (size)
        {
            case LabelSize.Small:
                label.fontSize = 36;
                break;
            case LabelSize.Normal:
                label.fontSize = 42;
                break;
            case LabelSize.Large:
                label.fontSize = 54;
                break;
            case LabelSize.XLarge:
                label.fontSize = 64;
                break;
        }

        switch(type)
        {
            case LabelType.Normal:
                label.color = MySprites.HexToColor(MySprites.color_label_nomal);
                label.effectStyle = UILabel.Effect.Outline8;
                label.effectColor = MySprites.HexToColor(MySprites.color_label_nomal_s);
                break;
            case LabelType.Point:
                label.color = MySprites.HexToColor(MySprites.color_label_point);
                label.effectStyle = UILabel.Effect.Outline8;
                label.effectColor = MySprites.HexToColor(MySprites.color_label_point_s);
                break;
            // Point2 is styled exactly like Point.
            case LabelType.Point2:
                label.color = MySprites.HexToColor(MySprites.color_label_point);
                label.effectStyle = UILabel.Effect.Outline8;
                label.effectColor = MySprites.HexToColor(MySprites.color_label_point_s);
                break;
            case LabelType.Disable:
                label.color = MySprites.HexToColor(MySprites.color_label_disable);
                label.effectStyle = UILabel.Effect.Outline8;
                label.effectColor = MySprites.HexToColor(MySprites.color_label_disable_s);
                break;
            case LabelType.TabNormal:
                label.color = MySprites.HexToColor(MySprites.color_label_tabnormal);
                label.effectStyle = UILabel.Effect.Outline8;
                label.effectColor = MySprites.HexToColor(MySprites.color_label_tabnormal_s);
                break;
            case LabelType.TabPoint:
                label.color = MySprites.HexToColor(MySprites.color_label_tabpoint);
                label.effectStyle = UILabel.Effect.Outline8;
                label.effectColor = MySprites.HexToColor(MySprites.color_label_tabpoint_s);
                break;
            // Info and Title set only the text colour, so when isStroke is true they keep whatever
            // effect style and effect colour the label already had.
            case LabelType.Info:
                label.color = MySprites.HexToColor(MySprites.color_label_info);
                break;
            case LabelType.Title:
                label.color = MySprites.HexToColor(MySprites.color_label_title);
                break;
            case LabelType.Mana:
                label.color = MySprites.HexToColor(MySprites.color_label_mana);
                label.effectStyle = UILabel.Effect.Outline8;
                label.effectColor = MySprites.HexToColor(MySprites.color_label_mana_s);
                break;
            case LabelType.Cost:
                label.color = MySprites.HexToColor(MySprites.color_label_cost);
                label.effectStyle = UILabel.Effect.Outline8;
                label.effectColor = MySprites.HexToColor(MySprites.color_label_cost_s);
                break;
        }

        // The outline offset is set on every label, even one that ends up with no effect.
        label.effectDistance = new Vector2(4, 4);

        // Without isStroke, the effect is switched off after the type was applied, so the outline
        // colour set above stays on the label but is not drawn.
        if (isStroke == false)
            label.effectStyle = UILabel.Effect.None;
    }

    ////////////
    // Copy GD_Char
    ////////////
    public static GD_Char CopyGDChar(GD_Char gd_char)
    {
        // Builds a new GD_Char from the eight listed fields; any field not named here keeps its
        // default in the copy, and later assignments to the copy's fields leave the original's
        // fields unchanged.
        return new GD_Char { objectId = gd_char.objectId, CharId = gd_char.CharId, Level = gd_char.Level, Count = gd_char.Count, IsEvolve = gd_char.IsEvolve, Enhance = gd_char.Enhance, Transcend = gd_char.Transcend, IsNew = gd_char.IsNew};
    }

    ////////////
    // auto save
    ////////////
    public static void AutoSave()
    {
        // Only a signed-in player is backed up; otherwise nothing is saved, not even locally.
        if (!Singleton<MyAuthManager>.Instance.IsAuthenticated())
        {
            return;
        }
        // The backup time is stamped on the live user info before serialization, so it becomes
        // part of the uploaded JSON.
        GameData.instance.userInfo.lastBackupDate = SockLib.Singleton<MyDeviceTime>.Instance.DateTimeNow().ToString();
        UserGameData userGameData = new UserGameData();
        // UserGameData is given references to the live user info and roster, so the JSON captures
        // their state at this moment.
        userGameData.userInfo = GameData.instance.userInfo;
        userGameData.gd_CharInfoList.charList = GameData.instance.charList;
        
        // Unity's JsonUtility writes serializable fields only, so data kept solely in properties
        // does not reach the backup.
        var jsonString = JsonUtility.ToJson(userGameData);
        
        MyCloudSaveManager.instance.SaveToCloud(jsonString, success =>
        {
            // The local save is dispatched to the main thread and runs only after a successful
            // upload; a failed upload leaves the local copy as it was.
            SockLib.U3D.Threading.Dispatcher.instance.ToMainThread(() =>
            {
                if (success)
                {
                    SaveUserInfoInLocal();
                }
            });
        });
    }

    ///////////
    // Check Char Upgradeable
    ///////////
    public static void CheckCharUpgradeable()
    {
        // Both upgrade tickers start hidden. They are shown once any owned character has at least
        // as many copies as its next enhance needs and is still below its grade's enhance cap. The
        // scan stops at the first such character. For example, Count 5 against a cost of 4 at
        // Enhance 2 of a cap of 5 shows them.
        MenuManager.instance.charUpgradeableTickerObj.SetActive(false);
        MenuManager.instance.charUpgradeableTicker2Obj.SetActive(false);

        for (int i = 0; i < GameData.instance.charList.Count; i++)
        {
            GD_Char gd_Char = GameData.instance.charList[i];
            // Every owned CharId must have a CharTable entry, since its Grade is read without a
            // null check.
            CharInfo charInfo = CharTable.instance.GetCharInfo(gd_Char.CharId);

            int enhanceCount = CharSettingManager.instance.EnhanceCountByGrade(gd_Char.Enhance, charInfo.Grade);

            if (gd_Char.Count >= enhanceCount && gd_Char.Enhance < CharSettingManager.instance.MaxEnhanceByGrade(charInfo.Grade))
            {
                MenuManager.instance.charUpgradeableTickerObj.SetActive(true);
                MenuManager.instance.charUpgradeableTicker2Obj.SetActive(true);
                break;
            }
        }
    }

    ///////////
    // Check Daily Reward
    ///////////
    public static void CheckDailyReward()
    {
        // The ticker turns on when any reward in the current set is in the available list but not
        // yet in the received list. The loop does not stop early, which changes nothing, because
        // it only ever switches the ticker on.
        MenuManager.instance.dailyRewardTickerObj.SetActive(false);
        List<DailyRewardInfo> rewardList = new List<DailyRewardInfo>();
        rewardList = DailyRewardTable.instance.GetDailyRewardListFromRewardSet(GameData.instance.userInfo.CurrentDailyRewardSet);
        for (int i = 0; i < rewardList.Count; i++)
        {
            DailyRewardInfo info = rewardList[i];
            if (!GameData.instance.userInfo.GetDailyRewardItemList.Exists(x => x == info.DailyRewardId) && GameData.instance.userInfo.AvailableDailyRewardItemList.Exists(x => x == info.DailyRewardId))
            {
                MenuManager.instance.dailyRewardTickerObj.SetActive(true);
            }
        }
    }

    public static void CheckFreeProducts()
    {
        // Both shop tickers start hidden. The chest ticker shows when the four chest counts sum to
        // more than zero. The package ticker shows when today's list has a free item bought fewer
        // times than its limit.
        MenuManager.instance.packageShopFreeTickerObj.SetActive(false);
        MenuManager.instance.chestShopFreeTickerObj.SetActive(false);

        int chestCnt = GameData.instance.userInfo.HaveChestCnt.NormalCharChestCnt + GameData.instance.userInfo.HaveChestCnt.RareCharChestCnt + GameData.instance.userInfo.HaveChestCnt.EpicCharChestCnt + GameData.instance.userInfo.HaveChestCnt.LegendCharChestCnt;

        if(chestCnt > 0)
        {
            MenuManager.instance.chestShopFreeTickerObj.SetActive(true);
        }

        List<DailyShopInfo> dailyList = DailyShopTable.instance.GetDailyShopInfoByDay(GameData.instance.userInfo.CurrentDay);
        for(int i = 0; i < dailyList.Count; i++)
        {
            // Only items with PurchaseType.None count as free. For LimitedCount 2 and one matching
            // id in BuyDailyShopItemList, buyCnt is 1, so the ticker shows and the scan ends.
            if(dailyList[i].PurchaseType == PurchaseType.None)
            {
                int buyCnt = 0;
                for(int j = 0; j < GameData.instance.userInfo.BuyDailyShopItemList.Count; j++)
                {
                    // Each purchase is kept as a repeated DailyShopId, so counting the matches
                    // gives how many times the item was bought.
                    if(GameData.instance.userInfo.BuyDailyShopItemList[j] == dailyList[i].DailyShopId)
                    {
                        buyCnt++;
                    }
                }

                if(buyCnt < dailyList[i].LimitedCount)
                {
                    MenuManager.instance.packageShopFreeTickerObj.SetActive(true);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Routes to the gold or gem store prompt; any other PurchaseType shows nothing.
    /// </summary>
    public static void ShowPopupNotEnoughMoney(PurchaseType type)
    {
        if(type == PurchaseType.Gold)
        {
            ShowPopupNotEnoughMoneyByGold();
        }
        else if(type == PurchaseType.Cash)
        {
            ShowPopupNotEnoughMoneyByCash();
        }
    }

    /// <summary>
    /// Asks with a two-button notice whether to go to the store. Only confirming opens the gold
    /// purchase flow through MoneyManager, and declining just closes the box.
    /// </summary>
    public static void ShowPopupNotEnoughMoneyByGold()
    {
        string msgCont = Language.Get("MS_GOTOSTORE_GOLD", "UICommon");
        PopupManager.ShowPopupMsgBox(MsgBoxTitleType.Notice, msgCont, null, true, PopupMsgBoxType.twoButton, false, bOk =>
        {
            if (bOk)
            {
                MoneyManager.instance.OnGoldPlusButtonClick();
            }
        });
    }

    /// <summary>
    /// Gem counterpart of the gold prompt, with its own text key and the cash purchase flow.
    /// </summary>
    public static void ShowPopupNotEnoughMoneyByCash()
    {
        string msgCont = Language.Get("MS_GOTOSTORE_GEM", "UICommon");
        PopupManager.ShowPopupMsgBox(MsgBoxTitleType.Notice, msgCont, null, true, PopupMsgBoxType.twoButton, false, bOk =>
        {
            if (bOk)
            {
                MoneyManager.instance.OnCashPlusButtonClick();
            }
        });
    }

    /// <summary>
    /// Writes the user info and the roster through MyLocalDataManager, then flushes PPManager;
    /// AutoSave calls this only after a successful cloud upload.
    /// </summary>
    public static void SaveUserInfoInLocal()
    {
        Singleton<MyLocalDataManager>.Instance.SaveUserInfoToLocalDB();
        Singleton<MyLocalDataManager>.Instance.SaveCharListToLocalDB();
        PPManager.Flush();
    }

    /// <summary>
    /// Starts from the table's base cap and, for each mode, adds a per-stage bonus for every best
    /// stage beyond that mode's offset. For example, a base of 10, BestStage_Easy 5 and
    /// StageClearMaxLvUp[0] of 2 give 10 + (5 - 1) * 2 = 18. A BestStage_Hard of 205 with
    /// StageClearMaxLvUp[1] of 3 adds (205 - 201) * 3 = 12 more.
    /// </summary>
    public static int GetMaxLevelByStage()
    {
        int maxLvUp = CommonTable.instance.InitMaxLvUp;
        
        if(GameData.instance.userInfo.BestStage_Easy > 1)
        {
            maxLvUp += (GameData.instance.userInfo.BestStage_Easy - 1) * CommonTable.instance.StageClearMaxLvUp[0];
        }
        if (GameData.instance.userInfo.BestStage_Hard > 201)
        {
            maxLvUp += (GameData.instance.userInfo.BestStage_Hard - 201) * CommonTable.instance.StageClearMaxLvUp[1];
        }
        if (GameData.instance.userInfo.BestStage_Hell > 401)
        {
            maxLvUp += (GameData.instance.userInfo.BestStage_Hell - 401) * CommonTable.instance.StageClearMaxLvUp[2];
        }
        return maxLvUp;
    }

    /// <summary>
    /// Returns the highest chapter among the best Easy, Hard and Hell stages. The running maximum
    /// starts at 0, so the result is never below 0. Each best stage must resolve to a StageInfo,
    /// since its Chapter is read without a null check.
    /// </summary>
    public static int GetBestChapter()
    {
        int chapter = 0;
        StageInfo best1 = StageTable.instance.GetStageInfoSimple(GameData.instance.userInfo.BestStage_Easy);
        StageInfo best2 = StageTable.instance.GetStageInfoSimple(GameData.instance.userInfo.BestStage_Hard);
        StageInfo best3 = StageTable.instance.GetStageInfoSimple(GameData.instance.userInfo.BestStage_Hell);

        List<int> list = new List<int>();
        list.Add(best1.Chapter);
        list.Add(best2.Chapter);
        list.Add(best3.Chapter);

        for(int i = 0; i < list.Count; i++)
        {
            if(list[i] > chapter)
            {
                chapter = list[i];
            }
        }

        return chapter;
    }
}
