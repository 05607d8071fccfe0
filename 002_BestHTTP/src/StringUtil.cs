using System;

public static class StringUtil
{
    /// <summary>
    /// The enum member named by value, or defaultValue when the text names none.
    /// </summary>
    public static T GetEnumFromString<T>(string value, T defaultValue) where T : struct
    {
        if (!string.IsNullOrEmpty(value) && Enum.IsDefined(typeof(T), value))
        {
            return (T)Enum.Parse(typeof(T), value);
        }
        return defaultValue;
    }

    /// <summary>
    /// Spaces become U+00A0 so Text does not wrap lines at them.
    /// </summary>
    public static string ReplaceSpace(string value)
    {
        return value.Replace(" ", NonBreakingSpaceTextComponent.no_breaking_space);
    }
}
