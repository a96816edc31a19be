using System.Globalization;

/// <summary>
/// Number text for labels: whole numbers with thousands separators, percents with one decimal.
/// </summary>
public static class NumUtils
{
    /// <summary>
    /// The whole part, e.g. 1234567.8 gives "1,234,567".
    /// </summary>
    public static string NumToString(double value)
    {
        return System.Math.Truncate(value).ToString("#,0", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A percent number without the sign, e.g. 12.5 gives "12.5" and 10 gives "10".
    /// </summary>
    public static string NumToPercentString(double value)
    {
        return value.ToString("0.#", CultureInfo.InvariantCulture);
    }
}
