// Stand-in for the localisation package's Language class and LanguageCode enum (global namespace).
// Sheets ship plain: <streamingAssetsPath>/Localization/<Sheet>.txt, '|'-separated rows, the
// header row first ("Key|EN|KO|..."), one column per language code; "\n" in a cell is a line
// break. Get gives the current language's text, else English, else the key itself. The current
// language starts as English. Sheets are read once and kept until EngineLoop.Reset.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public enum LanguageCode
{
    AF, AR, BG, BY, CA, CS, DA, DE, EL, EN, ES, ET, EU, FI, FO, FR, HU, IN, IS, IT, IW, JA, KO,
    LT, LV, NL, NO, PL, PT, RO, RU, SH, SK, SL, SV, TH, TR, UK, VI, ZH
}

public static class Language
{
    sealed class Sheet { public Dictionary<string, int> columns = new Dictionary<string, int>(); public Dictionary<string, string[]> rows = new Dictionary<string, string[]>(); }

    static readonly Dictionary<string, Sheet> sheets = new Dictionary<string, Sheet>();
    static LanguageCode current = LanguageCode.EN;

    static Language()
    {
        EngineLoop.ResetHooks += () => { lock (sheets) { sheets.Clear(); current = LanguageCode.EN; } };
    }

    public static LanguageCode CurrentLanguage() => current;

    public static void SwitchLanguage(LanguageCode code) => current = code;
    public static void SwitchLanguage(string langCode)
    {
        if (Enum.TryParse(langCode, true, out LanguageCode code)) SwitchLanguage(code);
    }

    public static string Get(string key, string sheetTitle)
    {
        if (key == null) return "";
        var sheet = Load(sheetTitle);
        if (sheet == null || !sheet.rows.TryGetValue(key, out var row)) return key;
        var text = Cell(sheet, row, current.ToString());
        if (string.IsNullOrEmpty(text)) text = Cell(sheet, row, "EN");
        return string.IsNullOrEmpty(text) ? key : text;
    }

    static string Cell(Sheet sheet, string[] row, string code) =>
        sheet.columns.TryGetValue(code, out var i) && i < row.Length ? row[i] : null;

    static Sheet Load(string title)
    {
        lock (sheets)
        {
            if (title == null) return null;
            if (sheets.TryGetValue(title, out var sheet)) return sheet;
            var path = Path.Combine(Application.streamingAssetsPath, "Localization", title + ".txt");
            if (!File.Exists(path))
            {
                Debug.LogWarning("Language: no sheet " + title + " (" + path + ")");
                return sheets[title] = null;
            }
            sheet = new Sheet();
            bool header = true;
            foreach (var raw in File.ReadAllLines(path))
            {
                var line = raw.TrimEnd('\r');
                if (line.Trim().Length == 0) continue;
                var cells = line.Split('|');
                if (header)
                {
                    for (int i = 1; i < cells.Length; i++) sheet.columns[cells[i].Trim().ToUpperInvariant()] = i;
                    header = false;
                    continue;
                }
                for (int i = 0; i < cells.Length; i++) cells[i] = cells[i].Replace("\\n", "\n");
                sheet.rows[cells[0].Trim()] = cells;
            }
            return sheets[title] = sheet;
        }
    }
}
