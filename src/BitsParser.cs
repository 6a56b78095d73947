/*
 * A 32-bit value written as binary digits: "1011" is 11. The scanner compares it like an Int32.
 */
using System;
using System.ComponentModel;

[TypeConverter(typeof(ValueTypeConverter))]
public readonly struct BitsParser
{
    public readonly int Value;

    public BitsParser(int value)
    {
        Value = value;
    }

    /// <summary>
    /// Reads up to 32 binary digits; anything else throws FormatException (more than 32 digits
    /// throw OverflowException).
    /// </summary>
    public static BitsParser Parse(string text)
    {
        return new BitsParser(Convert.ToInt32(text.Trim(), 2));
    }
}
