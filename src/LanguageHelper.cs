/*
 * Maps Unity's reported system language to short uppercase codes through two separate tables: one
 * method returns a language code that defaults to "EN", the other a country-style code that
 * defaults to "US". Both read Application.systemLanguage on each call and keep no state. The same
 * setting can therefore give different strings, such as Korean giving "KO" from the first method
 * and "KR" from the second.
 */
using UnityEngine;

public class LanguageHelper
{
    /// <summary>
    /// Returns a language code. Any language without a case keeps the "EN" default; all three
    /// Chinese variants give "ZH".
    /// </summary>
    public static string Get2LetterISOCodeFromSystemLanguage()
    {
        SystemLanguage systemLanguage = Application.systemLanguage;
        // This is the result for any enum value that has no case below; the English and Unknown
        // cases return the same string explicitly.
        string langString = "EN";

        // Each case only assigns and breaks, so the order of cases has no effect on the result.
        switch (systemLanguage)
        {

            case SystemLanguage.Afrikaans: langString = "AF"; break;
            case SystemLanguage.Arabic: langString = "AR"; break;
            case SystemLanguage.Basque: langString = "EU"; break;
            case SystemLanguage.Belarusian: langString = "BY"; break;
            case SystemLanguage.Bulgarian: langString = "BG"; break;
            case SystemLanguage.Catalan: langString = "CA"; break;
            // Because the variants share one code, a caller that must tell simplified from
            // traditional has to read Application.systemLanguage itself.
            case SystemLanguage.Chinese: langString = "ZH"; break;
            case SystemLanguage.ChineseSimplified: langString = "ZH"; break;
            case SystemLanguage.ChineseTraditional: langString = "ZH"; break;
            case SystemLanguage.Czech: langString = "CS"; break;
            case SystemLanguage.Danish: langString = "DA"; break;
            case SystemLanguage.Dutch: langString = "NL"; break;
            case SystemLanguage.English: langString = "EN"; break;
            case SystemLanguage.Estonian: langString = "ET"; break;
            case SystemLanguage.Faroese: langString = "FO"; break;
            case SystemLanguage.Finnish: langString = "FI"; break;
            case SystemLanguage.French: langString = "FR"; break;
            case SystemLanguage.German: langString = "DE"; break;
            case SystemLanguage.Greek: langString = "EL"; break;
            // Hebrew and Indonesian give "IW" and "IN" here but "IL" and "ID" from the second
            // method, so results of the two methods must not be compared as if they were
            // interchangeable.
            case SystemLanguage.Hebrew: langString = "IW"; break;
            case SystemLanguage.Hungarian: langString = "HU"; break;
            case SystemLanguage.Icelandic: langString = "IS"; break;
            case SystemLanguage.Indonesian: langString = "IN"; break;
            case SystemLanguage.Italian: langString = "IT"; break;
            case SystemLanguage.Japanese: langString = "JA"; break;
            case SystemLanguage.Korean: langString = "KO"; break;
            case SystemLanguage.Latvian: langString = "LV"; break;
            case SystemLanguage.Lithuanian: langString = "LT"; break;
            case SystemLanguage.Norwegian: langString = "NO"; break;
            case SystemLanguage.Polish: langString = "PL"; break;
            case SystemLanguage.Portuguese: langString = "PT"; break;
            case SystemLanguage.Romanian: langString = "RO"; break;
            case SystemLanguage.Russian: langString = "RU"; break;
            case SystemLanguage.SerboCroatian: langString = "SH"; break;
            case SystemLanguage.Slovak: langString = "SK"; break;
            case SystemLanguage.Slovenian: langString = "SL"; break;
            case SystemLanguage.Spanish: langString = "ES"; break;
            case SystemLanguage.Swedish: langString = "SV"; break;
            case SystemLanguage.Thai: langString = "TH"; break;
            case SystemLanguage.Turkish: langString = "TR"; break;
            case SystemLanguage.Ukrainian: langString = "UK"; break;
            case SystemLanguage.Unknown: langString = "EN"; break;
            case SystemLanguage.Vietnamese: langString = "VI"; break;
         }



        // The result is always a two-letter uppercase literal, because every case and the default
        // assign one.
        return langString;
    }


    /// <summary>
    /// Returns a two-letter code from a second, country-style table that defaults to "US". Some
    /// languages borrow another code: Basque falls back to "US" and Catalan to "ES", and Dutch
    /// gives "BE" where the first method gives "NL".
    /// </summary>
    public static string Get2LetterFromSystemLanguage()
    {
        SystemLanguage systemLanguage = Application.systemLanguage;
        // Unmatched enum values keep this default, which English and Unknown also return, so a
        // "US" result does not by itself mean the language is English.
        string langString = "US";

        switch (systemLanguage)
        {

            case SystemLanguage.Afrikaans: langString = "ZA"; break;
            case SystemLanguage.Arabic: langString = "SA"; break;
            case SystemLanguage.Basque: langString = "US"; break;//국가 코드 없음.
            case SystemLanguage.Belarusian: langString = "BY"; break;
            case SystemLanguage.Bulgarian: langString = "BG"; break;
            case SystemLanguage.Catalan: langString = "ES"; break;//국가 코드 없음.
            // Chinese and its two variants, listed at the end of the switch, all give "CN".
            case SystemLanguage.Chinese: langString = "CN"; break;
            case SystemLanguage.Czech: langString = "CZ"; break;
            case SystemLanguage.Danish: langString = "DK"; break;
            case SystemLanguage.Dutch: langString = "BE"; break;
            case SystemLanguage.English: langString = "US"; break;
            case SystemLanguage.Estonian: langString = "EE"; break;
            case SystemLanguage.Faroese: langString = "FU"; break;
            case SystemLanguage.Finnish: langString = "FI"; break;
            case SystemLanguage.French: langString = "FR"; break;
            case SystemLanguage.German: langString = "DE"; break;
            case SystemLanguage.Greek: langString = "GR"; break;
            case SystemLanguage.Hebrew: langString = "IL"; break;
            case SystemLanguage.Hungarian: langString = "HU"; break;
            case SystemLanguage.Icelandic: langString = "IS"; break;
            case SystemLanguage.Indonesian: langString = "ID"; break;
            case SystemLanguage.Italian: langString = "IT"; break;
            case SystemLanguage.Japanese: langString = "JP"; break;
            case SystemLanguage.Korean: langString = "KR"; break;
            case SystemLanguage.Latvian: langString = "LV"; break;
            case SystemLanguage.Lithuanian: langString = "LT"; break;
            case SystemLanguage.Norwegian: langString = "NO"; break;
            case SystemLanguage.Polish: langString = "PL"; break;
            case SystemLanguage.Portuguese: langString = "PT"; break;
            case SystemLanguage.Romanian: langString = "RO"; break;
            case SystemLanguage.Russian: langString = "RU"; break;
            case SystemLanguage.SerboCroatian: langString = "SP"; break;
            case SystemLanguage.Slovak: langString = "SK"; break;
            case SystemLanguage.Slovenian: langString = "SI"; break;
            // Spanish and Catalan both give "ES", so this result cannot be mapped back to a single
            // language.
            case SystemLanguage.Spanish: langString = "ES"; break;
            case SystemLanguage.Swedish: langString = "SE"; break;
            case SystemLanguage.Thai: langString = "TH"; break;
            case SystemLanguage.Turkish: langString = "TR"; break;
            case SystemLanguage.Ukrainian: langString = "UA"; break;
            case SystemLanguage.Vietnamese: langString = "VN"; break;
            case SystemLanguage.ChineseSimplified: langString = "CN"; break;
            case SystemLanguage.ChineseTraditional: langString = "CN"; break;
            case SystemLanguage.Unknown: langString = "US"; break;
        }



        // For example, a device set to Greek returns "GR" here and "EL" from the first method.
        return langString;
    }

}
