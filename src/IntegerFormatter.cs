/*
 * Formats integers of 8 to 64 bits as text in one of four bases chosen by the header's kind, with
 * a sign, prefix, suffix, digit groups and optional leading zeros. The public overloads split a
 * signed value into a minus flag plus its magnitude, pick options from the header, and pass a
 * ulong and its bit width to Format. Format writes the sign and prefix into one shared
 * StringBuilder, hands the digits to the helper for that base, then appends the suffix. Every copy
 * of the struct shares that builder and Format clears it first, so calls must not overlap, and a
 * default instance has no builder and cannot format.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

internal readonly struct IntegerFormatter
{
    /// <summary>
    /// Reused by every call: cleared at the start of each Format, with the result taken out through
    /// ToString as a new string.
    /// </summary>
    private readonly StringBuilder _builder;

    /// <summary>
    /// Indexed by digit position; FormatDecimal takes value / divisors[position] % 10 as that digit
    /// and prints '0' for any position past the end of the array.
    /// </summary>
    private static readonly ulong[] DecimalDivisors = new ulong[]
    {
        1UL, 10UL, 100UL, 1000UL, 10000UL, 100000UL, 1000000UL, 10000000UL, 100000000UL, 1000000000UL,
        10000000000UL, 100000000000UL, 1000000000000UL, 10000000000000UL, 100000000000000UL,
        1000000000000000UL, 10000000000000000UL, 100000000000000000UL, 1000000000000000000UL,
        10000000000000000000UL,
    };

    /// <summary>
    /// Indexed by a value from 0 to 9 in the compact hexadecimal path of Format, which can return
    /// an entry directly.
    /// </summary>
    private static readonly string[] SmallValues = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };

    /// <summary>
    /// Starts the shared builder with a capacity of 81 chars.
    /// </summary>
    public IntegerFormatter(bool unused)
    {
        _builder = new StringBuilder(81);
    }

    /// <summary>
    /// Appends the hex digits of value to builder, highest first. A digitCount of 0 means just
    /// enough digits for value, with at least one so that zero prints as "0". A larger count pads
    /// with zeros, because positions 16 and above always yield 0. A separator follows each digit
    /// whose position is a nonzero multiple of groupSize, so 0x12345 with groupSize 4 and "_" gives
    /// "1_2345".
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void FormatHexadecimal(StringBuilder builder, ulong value, int groupSize, string separator, int digitCount, bool upperCase, bool leadingZeroForLetter)
    {
        if (digitCount == 0)
        {
            digitCount = 1;
            var rest = value;
            while (true)
            {
                rest >>= 4;
                if (rest == 0)
                {
                    break;
                }
                digitCount++;
            }
        }
        // Hex digits 10 to 15 are printed as letters in the requested case.
        var letterOffset = upperCase ? 'A' - 10 : 'a' - 10;
        // A leading zero is added when the first digit would be a letter.
        if (leadingZeroForLetter && digitCount < 17 && (int)((value >> ((digitCount - 1) << 2)) & 0xF) > 9)
        {
            // The count guard keeps the shift within 64 bits, and the added digit sits above
            // value's top digit, so it prints as 0. Example: 0xAB needs 2 digits, its top digit A
            // is above 9, so 3 digits give "0AB".
            digitCount++;
        }
        // Grouping is off when groupSize is 0 or negative or when the separator is null or empty.
        var useSeparator = groupSize > 0 && !string.IsNullOrEmpty(separator);
        for (var i = 0; i < digitCount; i++)
        {
            var position = digitCount - i - 1;
            var digit = position >= 16 ? 0 : (int)((value >> (position << 2)) & 0xF);
            if (digit > 9)
            {
                builder.Append((char)(digit + letterOffset));
            }
            else
            {
                builder.Append((char)(digit + '0'));
            }
            if (useSeparator && position > 0 && position % groupSize == 0)
            {
                builder.Append(separator);
            }
        }
    }

    /// <summary>
    /// Appends base-10 digits under the same counting, padding and grouping rules as
    /// FormatHexadecimal, counting here by repeated division by 10. Example: 1234567 with groupSize
    /// 3 and "," counts 7 digits and writes a separator after positions 6 and 3, giving
    /// "1,234,567".
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void FormatDecimal(StringBuilder builder, ulong value, int groupSize, string separator, int digitCount)
    {
        if (digitCount == 0)
        {
            digitCount = 1;
            var rest = value;
            while (true)
            {
                rest /= 10;
                if (rest == 0)
                {
                    break;
                }
                digitCount++;
            }
        }
        var useSeparator = groupSize > 0 && !string.IsNullOrEmpty(separator);
        var divisors = DecimalDivisors;
        for (var i = 0; i < digitCount; i++)
        {
            var position = digitCount - i - 1;
            if (position < divisors.Length)
            {
                var digit = (int)(value / divisors[position] % 10);
                builder.Append((char)(digit + '0'));
            }
            else
            {
                builder.Append('0');
            }
            if (useSeparator && position > 0 && position % groupSize == 0)
            {
                builder.Append(separator);
            }
        }
    }

    /// <summary>
    /// Appends octal digits under the shared counting and grouping rules and also handles the
    /// prefix itself; positions 22 and above always print 0.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void FormatOctal(StringBuilder builder, ulong value, int groupSize, string separator, int digitCount, string prefix)
    {
        if (digitCount == 0)
        {
            digitCount = 1;
            var rest = value;
            while (true)
            {
                rest >>= 3;
                if (rest == 0)
                {
                    break;
                }
                digitCount++;
            }
        }
        if (!string.IsNullOrEmpty(prefix))
        {
            // For this one resource-defined prefix the text is not appended. Instead, a zero digit
            // is put in front unless the top digit is already 0, which can happen when
            // leading-zero padding set digitCount. The count guard keeps the shift within 64 bits.
            if (prefix == ResourceStringTable.GetString(105050601))
            {
                if (digitCount < 23 && (int)((value >> ((digitCount - 1) * 3)) & 7) != 0)
                {
                    digitCount++;
                }
            }
            else
            {
                builder.Append(prefix);
            }
        }
        var useSeparator = groupSize > 0 && !string.IsNullOrEmpty(separator);
        for (var i = 0; i < digitCount; i++)
        {
            var position = digitCount - i - 1;
            var digit = position >= 22 ? 0 : (int)((value >> (position * 3)) & 7);
            builder.Append((char)(digit + '0'));
            if (useSeparator && position > 0 && position % groupSize == 0)
            {
                builder.Append(separator);
            }
        }
    }

    /// <summary>
    /// Appends binary digits under the shared counting and grouping rules; positions 64 and above
    /// print 0. Example: 5 with groupSize 2 and " " gives "1 01".
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void FormatBinary(StringBuilder builder, ulong value, int groupSize, string separator, int digitCount)
    {
        if (digitCount == 0)
        {
            digitCount = 1;
            var rest = value;
            while (true)
            {
                rest >>= 1;
                if (rest == 0)
                {
                    break;
                }
                digitCount++;
            }
        }
        var useSeparator = groupSize > 0 && !string.IsNullOrEmpty(separator);
        for (var i = 0; i < digitCount; i++)
        {
            var position = digitCount - i - 1;
            var digit = position >= 64 ? 0 : (int)((value >> position) & 1);
            builder.Append((char)(digit + '0'));
            if (useSeparator && position > 0 && position % groupSize == 0)
            {
                builder.Append(separator);
            }
        }
    }

    /// <summary>
    /// Builds the flag set from two booleans. The callers pass the header's IsExpanded, or an
    /// explicit flag, for LeadingZeros and its IsVisible for CompactSmallValues.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static NumberFormatterOptions GetOpts(bool leadingZeros, bool compactSmallValues)
    {
        NumberFormatterOptions options = default;
        if (leadingZeros)
        {
            options |= NumberFormatterOptions.LeadingZeros;
        }
        if (compactSmallValues)
        {
            options |= NumberFormatterOptions.CompactSmallValues;
        }
        return options;
    }

    /// <summary>
    /// Signed overloads set MinusSign for negative input and pass the magnitude with the bit width
    /// of the type. In the default unchecked context, negating the smallest value wraps back to
    /// itself, and the unsigned cast still yields its magnitude: sbyte -128 becomes byte 128.
    /// </summary>
    public string FormatSigned(ProfileSettings settings, in ChunkHeader header, sbyte value)
    {
        var options = GetOpts(header.IsExpanded, header.IsVisible);
        if (value < 0)
        {
            options |= NumberFormatterOptions.MinusSign;
            value = (sbyte)(-value);
        }
        return Format(settings, in header, (byte)value, 8, options);
    }

    public string FormatSigned(ProfileSettings settings, in ChunkHeader header, short value)
    {
        var options = GetOpts(header.IsExpanded, header.IsVisible);
        if (value < 0)
        {
            options |= NumberFormatterOptions.MinusSign;
            value = (short)(-value);
        }
        return Format(settings, in header, (ushort)value, 16, options);
    }

    public string FormatSigned(ProfileSettings settings, in ChunkHeader header, int value)
    {
        var options = GetOpts(header.IsExpanded, header.IsVisible);
        if (value < 0)
        {
            options |= NumberFormatterOptions.MinusSign;
            value = -value;
        }
        return Format(settings, in header, (uint)value, 32, options);
    }

    public string FormatSigned(ProfileSettings settings, in ChunkHeader header, long value)
    {
        var options = GetOpts(header.IsExpanded, header.IsVisible);
        if (value < 0)
        {
            options |= NumberFormatterOptions.MinusSign;
            value = -value;
        }
        return Format(settings, in header, (ulong)value, 64, options);
    }

    /// <summary>
    /// Unsigned overloads pass the value with its type's bit width, which matters only when leading
    /// zeros are on.
    /// </summary>
    public string FormatUnsigned(ProfileSettings settings, in ChunkHeader header, byte value)
        => Format(settings, in header, value, 8, GetOpts(header.IsExpanded, header.IsVisible));

    public string FormatUnsigned(ProfileSettings settings, in ChunkHeader header, ushort value)
        => Format(settings, in header, value, 16, GetOpts(header.IsExpanded, header.IsVisible));

    public string FormatUnsigned(ProfileSettings settings, in ChunkHeader header, uint value)
        => Format(settings, in header, value, 32, GetOpts(header.IsExpanded, header.IsVisible));

    public string FormatUnsigned(ProfileSettings settings, in ChunkHeader header, ulong value)
        => Format(settings, in header, value, 64, GetOpts(header.IsExpanded, header.IsVisible));

    /// <summary>
    /// These overloads take leading zeros from the caller instead of from the header.
    /// </summary>
    public string FormatUnsigned(ProfileSettings settings, in ChunkHeader header, ushort value, bool leadingZeros)
        => Format(settings, in header, value, 16, GetOpts(leadingZeros, header.IsVisible));

    public string FormatUnsigned(ProfileSettings settings, in ChunkHeader header, uint value, bool leadingZeros)
        => Format(settings, in header, value, 32, GetOpts(leadingZeros, header.IsVisible));

    public string FormatUnsigned(ProfileSettings settings, in ChunkHeader header, ulong value, bool leadingZeros)
        => Format(settings, in header, value, 64, GetOpts(leadingZeros, header.IsVisible));

    /// <summary>
    /// Writes the sign first, then the prefix, digits and suffix for the header's kind, so the sign
    /// comes before any prefix: a prefix "0x" with uppercase letters turns -26 into "-0x1A".
    /// </summary>
    private string Format(ProfileSettings settings, in ChunkHeader header, ulong value, int bitCount, NumberFormatterOptions options)
    {
        // Clearing first is what lets one builder serve every call.
        _builder.Clear();
        if ((options & NumberFormatterOptions.MinusSign) != 0)
        {
            _builder.Append('-');
        }
        string suffix;
        switch (header.GetKind())
        {
            case DisplayMode.Hexadecimal:
                // Compact path for values 0 to 9. The header's own prefix, grouping and padding
                // are bypassed, and the settings supply the text before and after the digit.
                if ((options & NumberFormatterOptions.CompactSmallValues) != 0 && value <= 9)
                {
                    if (string.IsNullOrEmpty(settings.GetPath()) && string.IsNullOrEmpty(settings.GetPrefix())
                        && (options & NumberFormatterOptions.MinusSign) == 0)
                    {
                        // With no text to add, the stored string is returned without touching the
                        // builder.
                        return SmallValues[(int)value];
                    }
                    if (!string.IsNullOrEmpty(settings.GetPath()))
                    {
                        _builder.Append(settings.GetPath());
                    }
                    _builder.Append(SmallValues[(int)value]);
                    suffix = settings.GetPrefix();
                    break;
                }
                if (!string.IsNullOrEmpty(header.PrimaryText))
                {
                    _builder.Append(header.PrimaryText);
                }
                // Leading zeros pad to 4 bits per digit, so 32 bits give (32 + 3) >> 2 = 8 digits.
                // The zero before a leading letter is requested only when there is no prefix.
                FormatHexadecimal(_builder, value, header.Weight, header.Label, (options & NumberFormatterOptions.LeadingZeros) != 0 ? (bitCount + 3) >> 2 : 0, header.IsEnabled, header.IsReadOnly && string.IsNullOrEmpty(header.PrimaryText));
                suffix = header.SecondaryText;
                break;
            case DisplayMode.Decimal:
                if (!string.IsNullOrEmpty(header.PrimaryText))
                {
                    _builder.Append(header.PrimaryText);
                }
                // Decimal always passes 0 digits, so leading zeros never apply here.
                FormatDecimal(_builder, value, header.Weight, header.Label, 0);
                suffix = header.SecondaryText;
                break;
            case DisplayMode.Octal:
                // Octal passes PrimaryText to FormatOctal instead of appending it here; padding is
                // 3 bits per digit, so 32 bits give (32 + 2) / 3 = 11 digits.
                FormatOctal(_builder, value, header.Weight, header.Label, (options & NumberFormatterOptions.LeadingZeros) != 0 ? (bitCount + 2) / 3 : 0, header.PrimaryText);
                suffix = header.SecondaryText;
                break;
            case DisplayMode.Binary:
                if (!string.IsNullOrEmpty(header.PrimaryText))
                {
                    _builder.Append(header.PrimaryText);
                }
                // Binary pads to one digit per bit, so a byte gets 8 digits.
                FormatBinary(_builder, value, header.Weight, header.Label, (options & NumberFormatterOptions.LeadingZeros) != 0 ? bitCount : 0);
                suffix = header.SecondaryText;
                break;
            default:
                // Any kind other than the four bases is rejected.
                throw new InvalidOperationException();
        }
        if (!string.IsNullOrEmpty(suffix))
        {
            _builder.Append(suffix);
        }
        return _builder.ToString();
    }
}
