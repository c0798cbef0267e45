using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Number and list formatting.
/// </summary>
public static class ConversionUtility
{
    private static readonly string[] SUFFIXES = { "", "K", "M", "B", "T" };

    /// <summary>
    /// The short form of a number: 12,345,678 becomes "12.35M" with at most maxDecimals digits after
    /// the point and maxDigits digits in all, trailing zeros dropped; lowerCase gives "12.35m".
    /// </summary>
    public static string getNormalizedNumber(long number, int maxDecimals = 2, int maxDigits = 4, bool lowerCase = false)
    {
        double value = Math.Abs((double)number);
        int unit = 0;
        while (value >= 1000 && unit < SUFFIXES.Length - 1)
        {
            value /= 1000;
            unit++;
        }
        int integerDigits = value < 1 ? 1 : (int)Math.Floor(Math.Log10(value)) + 1;
        int decimals = Math.Max(0, Math.Min(maxDecimals, maxDigits - integerDigits));
        double factor = Math.Pow(10, decimals);
        string text = (Math.Floor(value * factor) / factor).ToString("0." + new string('#', decimals), CultureInfo.InvariantCulture);
        string suffix = lowerCase ? SUFFIXES[unit].ToLowerInvariant() : SUFFIXES[unit];
        return (number < 0 ? "-" : string.Empty) + text + suffix;
    }

    /// <summary>
    /// The number with its digits grouped: 12,345,678, or in lakhs and crores (1,23,45,678) with
    /// indianGrouping.
    /// </summary>
    public static string getLocalizedNumber(long number, bool indianGrouping = false)
    {
        if (!indianGrouping)
        {
            return number.ToString("#,0", CultureInfo.InvariantCulture);
        }
        NumberFormatInfo format = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
        format.NumberGroupSizes = new int[] { 3, 2 };
        return number.ToString("#,0", format);
    }

    public static string stringListToString(List<string> list)
    {
        return list == null ? "null" : "[" + string.Join(", ", list) + "]";
    }
}
