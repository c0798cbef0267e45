using System.Collections.Generic;

/// <summary>
/// Number and list formatting.
/// </summary>
public static class ConversionUtility
{
    public static string getNormalizedNumber(long number, int a = 2, int b = 4, bool c = false)
    {
        return string.Empty;
    }

    public static string getLocalizedNumber(long number, bool b = false)
    {
        return string.Empty;
    }

    public static string stringListToString(List<string> list)
    {
        return string.Empty;
    }
}
