using System.Globalization;

/// <summary>
/// Writes a whole number with a dot between groups of three digits, e.g. 100000 as "100.000".
/// </summary>
public class DotString
{
    public static string Convert(int value)
    {
        return value.ToString("#,0", new NumberFormatInfo { NumberGroupSeparator = "." });
    }
}
