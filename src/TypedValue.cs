using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows;

/// <summary>
/// Keeps text and converts it to a value of the kind in Type on every read; nothing parsed is
/// cached.
/// </summary>
public sealed class TypedValue : ValidatedValue
{
	private ValueKind type;

	public override object ObjectValue
	{
		get { return Value; }
		set { Value = value; }
	}

	/// <summary>
	/// Reading throws FormatException with the parser's message when parsing fails. Writing stores
	/// the value's ToString() text, or null for a null value.
	/// </summary>
	public object Value
	{
		get
		{
			string error = TryParse(out object value);
			if (string.IsNullOrEmpty(error))
			{
				return value;
			}
			throw new FormatException(error);
		}
		set
		{
			SetValue(value);
		}
	}

	public ValueKind Type
	{
		get { return type; }
		set { type = value; }
	}

	/// <summary>
	/// Produces the same text as the Value setter but passes it to SetTextSilently instead of
	/// assigning StringValue.
	/// </summary>
	public void Assign(object value)
	{
		SetTextSilently(FormatValue(value));
	}

	private void SetValue(object value)
	{
		StringValue = FormatValue(value);
	}

	private static string FormatValue(object value)
	{
		if (value == null)
		{
			return null;
		}
		return value.ToString();
	}

	/// <summary>
	/// Returns null or empty on success and a message otherwise. Each integer kind is given its
	/// type's full range, and hex and decimal kinds share one parser call. A Type matching no case
	/// leaves both value and error null, which Value returns as a successful null.
	/// </summary>
	private string TryParse(out object value)
	{
		value = null;
		string error = null;
		switch (Type)
		{
			case ValueKind.ByteHex:
			case ValueKind.Byte:
				value = NumberParser.ParseByte(StringValue, 0, 255, out error);
				break;
			case ValueKind.SByte:
				value = NumberParser.ParseSByte(StringValue, -128, 127, out error);
				break;
			case ValueKind.Int16Hex:
			case ValueKind.Int16:
				value = NumberParser.ParseInt16(StringValue, -32768, 32767, out error);
				break;
			case ValueKind.UInt16:
				value = NumberParser.ParseUInt16(StringValue, 0, 65535, out error);
				break;
			case ValueKind.Int32Hex:
			case ValueKind.Int32:
				value = NumberParser.ParseInt32(StringValue, int.MinValue, int.MaxValue, out error);
				break;
			case ValueKind.UInt32:
				value = NumberParser.ParseUInt32(StringValue, 0u, uint.MaxValue, out error);
				break;
			case ValueKind.Int64Hex:
			case ValueKind.Int64:
				value = NumberParser.ParseInt64(StringValue, long.MinValue, long.MaxValue, out error);
				break;
			case ValueKind.UInt64:
				value = NumberParser.ParseUInt64(StringValue, 0ul, ulong.MaxValue, out error);
				break;
			case ValueKind.Float:
				value = NumberParser.ParseSingle(StringValue, out error);
				break;
			case ValueKind.Double:
				value = NumberParser.ParseDouble(StringValue, out error);
				break;
			case ValueKind.Bits:
				try
				{
					// Only FormatException is caught here; other exceptions from BitsParser leave
					// TryParse and are handled by GetValidationError.
					value = BitsParser.Parse(StringValue);
				}
				catch (FormatException)
				{
					error = $"{ResourceStringTable.GetString(105091639)}{value}{ResourceStringTable.GetString(105091660)}";
				}
				break;
			case ValueKind.ByteArray:
				value = NumberParser.ParseBytes(StringValue, out error);
				break;
			case ValueKind.String:
			case ValueKind.UnicodeString:
				// String kinds accept any text unchanged, including null, and never produce an
				// error.
				value = StringValue;
				break;
		}
		return error;
	}

	/// <summary>
	/// Same parse as Value, but it does not throw on bad text; the message is returned and value is
	/// set either way.
	/// </summary>
	public override string ParseText(out object value)
	{
		string error = TryParse(out object parsed);
		value = parsed;
		return error;
	}

	/// <summary>
	/// Any exception escaping TryParse becomes a message: the exception's own text if it has one,
	/// otherwise a resource format filled with StringValue.
	/// </summary>
	protected override string GetValidationError()
	{
		try
		{
			return TryParse(out _);
		}
		catch (Exception ex)
		{
			if (!string.IsNullOrEmpty(ex.Message))
			{
				return ex.Message;
			}
			return string.Format(StringResources.GetText066(), StringValue);
		}
	}
}
