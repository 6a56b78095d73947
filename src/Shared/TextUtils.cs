/*
 * Small text helpers: numbers as signed hexadecimal text, random name prefixes and slices of a
 * string between two indexes.
 */
using System;
using System.Globalization;

public static class TextUtils
{
    /// <summary>The value as hexadecimal text; when signed, a negative value gives "-" and its magnitude.</summary>
    public static string ToSignedText(int value, bool signed)
    {
        return ToSignedText(signed ? value : (long)(uint)value, "X", signed);
    }

    /// <summary>The value in the given format; when signed, a negative value gives "-" and its magnitude.</summary>
    public static string ToSignedText(long value, string format, bool signed)
    {
        if (signed && value < 0)
            return "-" + ((ulong)-value).ToString(format, CultureInfo.InvariantCulture);
        return value.ToString(format, CultureInfo.InvariantCulture);
    }

    /// <summary>length random lowercase letters, usable at the start of a name.</summary>
    public static string RandomPrefix(int length)
    {
        var letters = new char[length];
        for (int i = 0; i < length; i++)
            letters[i] = (char)('a' + Random.Shared.Next(26));
        return new string(letters);
    }

    /// <summary>The text from start up to, not including, end.</summary>
    public static string SliceText(string text, int start, int end)
    {
        return text.Substring(start, end - start);
    }
}
