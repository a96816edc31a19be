using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The game's PlayerPrefs keys and their types, in one place. Set* only changes the prefs in
/// memory; Flush writes them out.
/// </summary>
public static class PPManager
{
    // keys
    private const string CHAR_LV_ARRAY = "CHAR_LV_ARRAY";
    private const string ELAPSED_REALTIME = "ELAPSED_REALTIME";
    private const string DATETIME_AT_ELAPSED_REALTIME = "DATETIME_AT_ELAPSED_REALTIME";
    private const string OPTION_BGM_VOLUMN = "OPTION_BGM_VOLUMN";
    private const string OPTION_UI_SFX_VOLUMN = "OPTION_UI_SFX_VOLUMN";
    private const string OPTION_BATTLE_SFX_VOLUMN = "OPTION_BATTLE_SFX_VOLUMN";
    private const string OPTION_LANGUAGE = "OPTION_LANGUAGE";
    private const string USER_DAYTIME_BY_MISSION = "USER_DAYTIME_BY_MISSION";
    private const string USER_DAYTIME_BY_SHOP = "USER_DAYTIME_BY_SHOP";
    private const string USER_DAYTIME_BY_DAILY_REWARD = "USER_DAYTIME_BY_DAILY_REWARD";
    private const string USER_ADD_CASH_TIME = "USER_ADD_CASH_TIME";
    private const string USER_SKILL_TIME = "USER_SKILL_TIME_";

    /// <summary>
    /// What a date getter returns when nothing is saved: a day long past, so the first daily
    /// reset, ad or cool-down check passes. Written as DateTime.ToString() writes the saved ones.
    /// </summary>
    private static string LongAgo()
    {
        return new DateTime(2000, 1, 1).ToString();
    }

    public static void Flush()
    {
        PlayerPrefs.Save();
    }

    //-- hero levels (a LitJson array of CharLvInfo)

    /// <summary>
    /// Null when no levels were ever saved.
    /// </summary>
    public static string GetCharLvArray()
    {
        if (PlayerPrefs.HasKey(CHAR_LV_ARRAY) == false)
        {
            return null;
        }
        return PlayerPrefs.GetString(CHAR_LV_ARRAY);
    }

    public static void SetCharLvArray(string json)
    {
        PlayerPrefs.SetString(CHAR_LV_ARRAY, json);
    }

    //-- device clock (MyDeviceTime): the wall time saved together with elapsedRealtime at that moment

    /// <summary>
    /// When the pair is absent, now and the current elapsedRealtime are saved as the pair first.
    /// </summary>
    public static DateTime GetDateTimeAtElaspedRealTime()
    {
        SaveElapsedRealtimeAndDateTimeIfAbsent();
        string text = PlayerPrefs.GetString(DATETIME_AT_ELAPSED_REALTIME);
        return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
    }

    /// <summary>
    /// Milliseconds, the elapsedRealtime saved with GetDateTimeAtElaspedRealTime's date.
    /// </summary>
    public static long GetElapsedRealtime()
    {
        SaveElapsedRealtimeAndDateTimeIfAbsent();
        return long.Parse(PlayerPrefs.GetString(ELAPSED_REALTIME), CultureInfo.InvariantCulture);
    }

    public static void DeleteElapsedRealtimeAndDateTime()
    {
        PlayerPrefs.DeleteKey(ELAPSED_REALTIME);
        PlayerPrefs.DeleteKey(DATETIME_AT_ELAPSED_REALTIME);
    }

    private static void SaveElapsedRealtimeAndDateTimeIfAbsent()
    {
        if (PlayerPrefs.HasKey(ELAPSED_REALTIME) && PlayerPrefs.HasKey(DATETIME_AT_ELAPSED_REALTIME))
        {
            return;
        }
        long elapsed = MyDeviceTime.GetElapsedTime();
        PlayerPrefs.SetString(DATETIME_AT_ELAPSED_REALTIME, DateTime.Now.ToString("o", CultureInfo.InvariantCulture));
        PlayerPrefs.SetString(ELAPSED_REALTIME, elapsed.ToString(CultureInfo.InvariantCulture));
    }

    //-- options

    public static SoundVolumn GetOptionBgmVolumn()
    {
        return (SoundVolumn)PlayerPrefs.GetInt(OPTION_BGM_VOLUMN, (int)SoundVolumn.High);
    }

    public static void SetOptionBgmVolumn(SoundVolumn volumn)
    {
        PlayerPrefs.SetInt(OPTION_BGM_VOLUMN, (int)volumn);
    }

    public static SoundVolumn GetOptionUISfxVolumn()
    {
        return (SoundVolumn)PlayerPrefs.GetInt(OPTION_UI_SFX_VOLUMN, (int)SoundVolumn.High);
    }

    public static void SetOptionUISfxVolumn(SoundVolumn volumn)
    {
        PlayerPrefs.SetInt(OPTION_UI_SFX_VOLUMN, (int)volumn);
    }

    public static SoundVolumn GetOptionBattleSfxVolumn()
    {
        return (SoundVolumn)PlayerPrefs.GetInt(OPTION_BATTLE_SFX_VOLUMN, (int)SoundVolumn.High);
    }

    public static void SetOptionBattleSfxVolumn(SoundVolumn volumn)
    {
        PlayerPrefs.SetInt(OPTION_BATTLE_SFX_VOLUMN, (int)volumn);
    }

    /// <summary>
    /// A two-letter code as LanguageCode names them ("KO", "EN", ...); until one is chosen, the
    /// device language's code (LanguageHelper), which is "EN" for a language it doesn't list.
    /// </summary>
    public static string GetOptionLanguage()
    {
        return PlayerPrefs.GetString(OPTION_LANGUAGE, LanguageHelper.Get2LetterISOCodeFromSystemLanguage());
    }

    public static void SetOptionLanguage(string langCode)
    {
        PlayerPrefs.SetString(OPTION_LANGUAGE, langCode);
    }

    //-- day and cool-down times, as DateTime.ToString() text

    /// <summary>
    /// The day the daily missions were last reset.
    /// </summary>
    public static string GetUserDayTimeByMission()
    {
        return PlayerPrefs.GetString(USER_DAYTIME_BY_MISSION, LongAgo());
    }

    public static void SetUserDayTimeByMission(string dateTime)
    {
        PlayerPrefs.SetString(USER_DAYTIME_BY_MISSION, dateTime);
    }

    /// <summary>
    /// The day the daily shop last moved on to a new day.
    /// </summary>
    public static string GetUserDayTimeByShop()
    {
        return PlayerPrefs.GetString(USER_DAYTIME_BY_SHOP, LongAgo());
    }

    public static void SetUserDayTimeByShop(string dateTime)
    {
        PlayerPrefs.SetString(USER_DAYTIME_BY_SHOP, dateTime);
    }

    /// <summary>
    /// The day a day of attendance was last opened.
    /// </summary>
    public static string GetUserDayTimeByDailyReward()
    {
        return PlayerPrefs.GetString(USER_DAYTIME_BY_DAILY_REWARD, LongAgo());
    }

    public static void SetUserDayTimeByDailyReward(string dateTime)
    {
        PlayerPrefs.SetString(USER_DAYTIME_BY_DAILY_REWARD, dateTime);
    }

    /// <summary>
    /// When free cash was last given for watching an ad.
    /// </summary>
    public static string GetUserAddCashTime()
    {
        return PlayerPrefs.GetString(USER_ADD_CASH_TIME, LongAgo());
    }

    public static void SetUserAddCashTime(string dateTime)
    {
        PlayerPrefs.SetString(USER_ADD_CASH_TIME, dateTime);
    }

    /// <summary>
    /// When the spell's cool-down ends.
    /// </summary>
    public static string GetUserSkillTime(UserSkillType type)
    {
        return PlayerPrefs.GetString(USER_SKILL_TIME + type.ToString(), LongAgo());
    }

    public static void SetUserSkillTime(UserSkillType type, string dateTime)
    {
        PlayerPrefs.SetString(USER_SKILL_TIME + type.ToString(), dateTime);
    }
}
