/*
 * Holds the user's scan inputs and turns them into what a scan uses: typed values converted to
 * byte patterns, an optional address range, and the first-scan or rescan comparison modes.
 * Property setters notify bindings only when a value really changes. GetPropertyError sends
 * FirstValue and SecondValue through ValidateInput, so the UI reports text that cannot be parsed
 * as the current ValueKind. ApplyValues must run before a scan: it copies the address range, can
 * auto-detect the value type, then fills FirstValueBytes, SecondValueBytes or Pattern, and throws
 * when a needed pattern is missing. Whether a first or second value is needed depends on whether a
 * first scan has happened.
 */
using System;
using System.Globalization;
using System.Text;
using App;

internal sealed class ScanSettings : ScanOptionsBase, IScanSettings
{
	/// <summary>
	/// Both markers are created in the constructor with callbacks that raise the address-changed
	/// notification on every edit.
	/// </summary>
	private readonly AddressMarker startAddress;
	private readonly AddressMarker endAddress;
	private bool autoMode;
	private int length;
	private bool caseSensitive;
	private bool pauseTargetProcess;
	private ValueKind valueType = ValueKind.Int32;
	/// <summary>
	/// When true, ApplyValues copies the two marker values into the raw range; when false, the raw
	/// range keeps whatever it already held.
	/// </summary>
	public bool useAddressRange = true;
	/// <summary>
	/// The default cap is 50000 results; changing it through LimitResults raises a notification.
	/// </summary>
	private int limitResults = 50000;
	private bool noExponents = true;
	private string firstValue = ResourceStringTable.GetString(105050601);
	private string secondValue = ResourceStringTable.GetString(105050601);
	private ScanCompareType scanOption = ScanCompareType.ExactValue;
	private ComparisonOperator rescanOption = ComparisonOperator.ExactValue;

	public ScanSettings()
	{
		// The defaults run from 0 to long.MaxValue, so with no edits the range covers every
		// non-negative address.
		startAddress = new AddressMarker(0L, new Action<ValidatedValue>(OnStartAddressChanged));
		endAddress = new AddressMarker(long.MaxValue, new Action<ValidatedValue>(OnEndAddressChanged));
	}

	public override ValueKind ValueType
	{
		get
		{
			return valueType;
		}
		set
		{
			if (value == valueType)
			{
				return;
			}
			valueType = value;
			// This also raises the same notification names that FirstValue and SecondValue use, so
			// GetPropertyError re-validates both texts against the new type; for example, "300" is
			// valid for Int32 but becomes an error once the type is Byte.
			RaisePropertyChanged(ResourceStringTable.GetString(105117631));
			RaisePropertyChanged(ResourceStringTable.GetString(105117647));
			RaisePropertyChanged(ResourceStringTable.GetString(105117660));
		}
	}

	public AddressMarker StartAddress
	{
		get
		{
			return startAddress;
		}
	}

	public AddressMarker EndAddress
	{
		get
		{
			return endAddress;
		}
	}

	public bool AutoMode
	{
		get
		{
			return autoMode;
		}
		set
		{
			// Unlike the other setters, this one raises no change notification.
			autoMode = value;
		}
	}

	public int Length
	{
		get
		{
			return length;
		}
		// Only ApplyValues sets this, and only for String and UnicodeString, where it holds the
		// encoded byte count.
		private set
		{
			length = value;
		}
	}

	public int LimitResults
	{
		get
		{
			return limitResults;
		}
		set
		{
			// Writing an identical value raises nothing; every setter below uses the same guard.
			if (value == limitResults)
			{
				return;
			}
			limitResults = value;
			RaisePropertyChanged(ResourceStringTable.GetString(105117682));
		}
	}

	public bool NoExponents
	{
		get
		{
			return noExponents;
		}
		set
		{
			if (value == noExponents)
			{
				return;
			}
			noExponents = value;
			RaisePropertyChanged(ResourceStringTable.GetString(105117441));
		}
	}

	public bool CaseSensitive
	{
		get
		{
			return caseSensitive;
		}
		set
		{
			if (value == caseSensitive)
			{
				return;
			}
			caseSensitive = value;
			RaisePropertyChanged(ResourceStringTable.GetString(105117463));
		}
	}

	public string FirstValue
	{
		get
		{
			return firstValue;
		}
		set
		{
			if (value == firstValue)
			{
				return;
			}
			firstValue = value;
			RaisePropertyChanged(ResourceStringTable.GetString(105117647));
		}
	}

	public string SecondValue
	{
		get
		{
			return secondValue;
		}
		set
		{
			if (value == secondValue)
			{
				return;
			}
			secondValue = value;
			RaisePropertyChanged(ResourceStringTable.GetString(105117660));
		}
	}

	public bool PauseTargetProcess
	{
		get
		{
			return pauseTargetProcess;
		}
		set
		{
			if (value == pauseTargetProcess)
			{
				return;
			}
			pauseTargetProcess = value;
			RaisePropertyChanged(ResourceStringTable.GetString(105117483));
		}
	}

	public ScanCompareType ScanOption
	{
		get
		{
			return scanOption;
		}
		set
		{
			if (value == scanOption)
			{
				return;
			}
			scanOption = value;
			// ScanOption and RescanOption both raise the last two names, which ResetScan also
			// raises, so anything bound to them refreshes when either the mode or the scan count
			// changes.
			RaisePropertyChanged(ResourceStringTable.GetString(105117504));
			RaisePropertyChanged(ResourceStringTable.GetString(105117521));
			RaisePropertyChanged(ResourceStringTable.GetString(105117548));
		}
	}

	public ComparisonOperator RescanOption
	{
		get
		{
			return rescanOption;
		}
		set
		{
			if (value == rescanOption)
			{
				return;
			}
			rescanOption = value;
			RaisePropertyChanged(ResourceStringTable.GetString(105117320));
			RaisePropertyChanged(ResourceStringTable.GetString(105117521));
			RaisePropertyChanged(ResourceStringTable.GetString(105117548));
		}
	}

	public bool NeedsFirstValueField
	{
		get
		{
			// Before the first scan, only UnknownValue skips the value box; every other first-scan
			// mode needs one.
			if (!HasFirstScanned)
			{
				return ScanOption != ScanCompareType.UnknownValue;
			}

			// After a first scan, the relative comparisons listed here need no typed value; any
			// other rescan mode, such as ExactValue or ValueBetween, does.
			return RescanOption != ComparisonOperator.Changed
				&& RescanOption != ComparisonOperator.Unchanged
				&& RescanOption != ComparisonOperator.Increased
				&& RescanOption != ComparisonOperator.Decreased
				&& RescanOption != ComparisonOperator.Realistic
				&& RescanOption != ComparisonOperator.RealisticChanged;
		}
	}

	public bool NeedsSecondValueField
	{
		get
		{
			if (!HasFirstScanned)
			{
				// A second value is asked for only in ValueBetween mode and only for numeric
				// kinds, so a String scan in ValueBetween mode still shows one box.
				return ScanOption == ScanCompareType.ValueBetween && SupportsValueRange();
			}

			return RescanOption == ComparisonOperator.ValueBetween && SupportsValueRange();
		}
	}

	/// <summary>
	/// Byte arrays and both string kinds are excluded, so they never take a second value.
	/// </summary>
	private bool SupportsValueRange()
	{
		return ValueType != ValueKind.ByteArray
			&& ValueType != ValueKind.String
			&& ValueType != ValueKind.UnicodeString;
	}

	/// <summary>
	/// Only the two value texts are validated; any other property name gives an empty error.
	/// </summary>
	protected override string GetPropertyError(string propertyName)
	{
		if (propertyName == ResourceStringTable.GetString(105117647))
		{
			return ValidateInput(FirstValue, true);
		}
		if (propertyName == ResourceStringTable.GetString(105117660))
		{
			return ValidateInput(SecondValue, false);
		}
		return string.Empty;
	}

	/// <summary>
	/// Returns an empty string for valid input and an error message otherwise. Hex kinds use
	/// NumberStyles.HexNumber, so "FF" passes for ByteHex while "0xFF" and "100" (too large as hex)
	/// do not. Decimal kinds parse with the current culture's defaults. Kinds with no case, such as
	/// String and UnicodeString, always return the empty string.
	/// </summary>
	protected string ValidateInput(string input, bool isFirstValue)
	{
		var error = string.Empty;

		switch (ValueType)
		{
			case ValueKind.ByteHex:
				if (!byte.TryParse(input, NumberStyles.HexNumber, null, out _))
				{
					error = StringResources.GetText103();
				}
				break;
			case ValueKind.Byte:
				if (!byte.TryParse(input, out _))
				{
					error = StringResources.GetText103();
				}
				break;
			case ValueKind.SByte:
				if (!sbyte.TryParse(input, out _))
				{
					error = StringResources.GetText103();
				}
				break;
			case ValueKind.Int16Hex:
				if (!short.TryParse(input, NumberStyles.HexNumber, null, out _))
				{
					error = StringResources.GetText103();
				}
				break;
			case ValueKind.Int16:
				if (!short.TryParse(input, out _))
				{
					error = StringResources.GetText103();
				}
				break;
			case ValueKind.UInt16:
				if (!ushort.TryParse(input, out _))
				{
					error = StringResources.GetText103();
				}
				break;
			case ValueKind.Int32Hex:
				if (!int.TryParse(input, NumberStyles.HexNumber, null, out _))
				{
					error = StringResources.GetText103();
				}
				break;
			case ValueKind.Int32:
				if (!int.TryParse(input, out _))
				{
					error = StringResources.GetText103();
				}
				break;
			case ValueKind.UInt32:
				if (!uint.TryParse(input, out _))
				{
					error = StringResources.GetText103();
				}
				break;
			case ValueKind.Int64Hex:
				if (!long.TryParse(input, NumberStyles.HexNumber, null, out _))
				{
					error = StringResources.GetText103();
				}
				break;
			case ValueKind.Int64:
				if (!long.TryParse(input, out _))
				{
					error = StringResources.GetText103();
				}
				break;
			case ValueKind.UInt64:
				if (!ulong.TryParse(input, out _))
				{
					error = StringResources.GetText103();
				}
				break;
			case ValueKind.Float:
				if (!float.TryParse(input, out _))
				{
					error = StringResources.GetText103();
				}
				break;
			case ValueKind.Double:
				if (!double.TryParse(input, out _))
				{
					error = StringResources.GetText103();
				}
				break;
			case ValueKind.Bits:
				try
				{
					// The Bits parser signals bad input by throwing, and its message is shown as
					// it is.
					BitsParser.Parse(input);
				}
				catch (Exception ex)
				{
					error = ex.Message;
				}
				break;
			case ValueKind.ByteArray:
				try
				{
					// Byte array text is valid when hex parsing does not throw; the exception's
					// detail is replaced by the common message.
					BytePatternUtilities.ParseHexBytes(input);
				}
				catch
				{
					error = StringResources.GetText103();
				}
				break;
		}

		return error;
	}

	/// <summary>
	/// The value texts must already pass ValidateInput for the final type, because the Parse calls
	/// below throw on bad text.
	/// </summary>
	public override void ApplyValues()
	{
		if (useAddressRange)
		{
			StartAddressRaw = StartAddress.Value;
			EndAddressRaw = EndAddress.Value;
		}

		// Detection runs before the switch, so the switch converts using the detected type.
		if (AutoMode)
		{
			DetectValueType();
		}

		switch (ValueType)
		{
			case ValueKind.ByteHex:
				FirstValueBytes = BytePatternUtilities.GetBytes(byte.Parse(FirstValue, NumberStyles.HexNumber));
				// NeedsSecondValueField is checked in each case, so a second pattern is built only
				// for ValueBetween with a numeric type; otherwise SecondValueBytes keeps its
				// earlier value.
				if (NeedsSecondValueField)
				{
					SecondValueBytes = BytePatternUtilities.GetBytes(byte.Parse(SecondValue, NumberStyles.HexNumber));
				}
				break;
			case ValueKind.Byte:
				FirstValueBytes = BytePatternUtilities.GetBytes(byte.Parse(FirstValue));
				if (NeedsSecondValueField)
				{
					SecondValueBytes = BytePatternUtilities.GetBytes(byte.Parse(SecondValue));
				}
				break;
			case ValueKind.SByte:
				FirstValueBytes = BytePatternUtilities.GetBytes(sbyte.Parse(FirstValue));
				if (NeedsSecondValueField)
				{
					SecondValueBytes = BytePatternUtilities.GetBytes(sbyte.Parse(SecondValue));
				}
				break;
			case ValueKind.Int16Hex:
				FirstValueBytes = BytePatternUtilities.GetBytes(short.Parse(FirstValue, NumberStyles.HexNumber));
				if (NeedsSecondValueField)
				{
					SecondValueBytes = BytePatternUtilities.GetBytes(short.Parse(SecondValue, NumberStyles.HexNumber));
				}
				break;
			case ValueKind.Int16:
				FirstValueBytes = BytePatternUtilities.GetBytes(short.Parse(FirstValue));
				if (NeedsSecondValueField)
				{
					SecondValueBytes = BytePatternUtilities.GetBytes(short.Parse(SecondValue));
				}
				break;
			case ValueKind.UInt16:
				FirstValueBytes = BytePatternUtilities.GetBytes(ushort.Parse(FirstValue));
				if (NeedsSecondValueField)
				{
					SecondValueBytes = BytePatternUtilities.GetBytes(ushort.Parse(SecondValue));
				}
				break;
			case ValueKind.Int32Hex:
				FirstValueBytes = BytePatternUtilities.GetBytes(int.Parse(FirstValue, NumberStyles.HexNumber));
				if (NeedsSecondValueField)
				{
					SecondValueBytes = BytePatternUtilities.GetBytes(int.Parse(SecondValue, NumberStyles.HexNumber));
				}
				break;
			case ValueKind.Int32:
				FirstValueBytes = BytePatternUtilities.GetBytes(int.Parse(FirstValue));
				if (NeedsSecondValueField)
				{
					SecondValueBytes = BytePatternUtilities.GetBytes(int.Parse(SecondValue));
				}
				break;
			case ValueKind.UInt32:
				FirstValueBytes = BytePatternUtilities.GetBytes(uint.Parse(FirstValue));
				if (NeedsSecondValueField)
				{
					SecondValueBytes = BytePatternUtilities.GetBytes(uint.Parse(SecondValue));
				}
				break;
			case ValueKind.Int64Hex:
				FirstValueBytes = BytePatternUtilities.GetBytes(long.Parse(FirstValue, NumberStyles.HexNumber));
				if (NeedsSecondValueField)
				{
					SecondValueBytes = BytePatternUtilities.GetBytes(long.Parse(SecondValue, NumberStyles.HexNumber));
				}
				break;
			case ValueKind.Int64:
				FirstValueBytes = BytePatternUtilities.GetBytes(long.Parse(FirstValue));
				if (NeedsSecondValueField)
				{
					SecondValueBytes = BytePatternUtilities.GetBytes(long.Parse(SecondValue));
				}
				break;
			case ValueKind.UInt64:
				FirstValueBytes = BytePatternUtilities.GetBytes(ulong.Parse(FirstValue));
				if (NeedsSecondValueField)
				{
					SecondValueBytes = BytePatternUtilities.GetBytes(ulong.Parse(SecondValue));
				}
				break;
			case ValueKind.Float:
				FirstValueBytes = BytePatternUtilities.GetBytes(NumberParser.ParseFloat(FirstValue));
				if (NeedsSecondValueField)
				{
					SecondValueBytes = BytePatternUtilities.GetBytes(NumberParser.ParseFloat(SecondValue));
				}
				break;
			case ValueKind.Double:
				FirstValueBytes = BytePatternUtilities.GetBytes(NumberParser.ParseDouble(FirstValue));
				if (NeedsSecondValueField)
				{
					SecondValueBytes = BytePatternUtilities.GetBytes(NumberParser.ParseDouble(SecondValue));
				}
				break;
			case ValueKind.ByteArray:
				var pattern = BytePatternUtilities.ParseBytePattern(FirstValue);
				// The parsed pattern is trimmed before it is stored, and Length is not updated for
				// byte arrays.
				Pattern = ArrayTrimExtensions.TrimNullableBytes(pattern);
				break;
			case ValueKind.String:
				// Length counts encoded bytes, not characters: "héllo" has 5 characters but 6
				// UTF-8 bytes.
				Pattern = BytePatternUtilities.ToNullableBytes(Encoding.UTF8.GetBytes(FirstValue));
				Length = Encoding.UTF8.GetBytes(FirstValue).Length;
				break;
			case ValueKind.UnicodeString:
				// Encoding.Unicode is UTF-16 little-endian, so "abc" gives 6 bytes and a Length of
				// 6.
				Pattern = BytePatternUtilities.ToNullableBytes(Encoding.Unicode.GetBytes(FirstValue));
				Length = Encoding.Unicode.GetBytes(FirstValue).Length;
				break;
			case ValueKind.Bits:
				break;
		}

		// If the first-value pattern is still null here, this throws instead of starting a scan; a
		// range that needs a second pattern is checked the same way.
		FirstValueBytes = FirstValueBytes ?? throw new Exception(ResourceStringTable.GetString(105117343));
		if (NeedsSecondValueField && SecondValueBytes == null)
		{
			throw new Exception(ResourceStringTable.GetString(105117364));
		}
	}

	/// <summary>
	/// Tries integer kinds from narrowest to widest and keeps the first whose parser reports no
	/// error. At each width the signed kind is tried before the unsigned one, except for bytes,
	/// where Byte comes first. So "-5" becomes SByte, "40000" fails Int16 and becomes UInt16,
	/// "70000" becomes Int32, and "1.5" fails every integer kind and falls through to floating
	/// detection.
	/// </summary>
	private void DetectValueType()
	{
		// If the type is already Float or Double, it stays floating: integer-looking text such as
		// "3" is checked only against Float and Double.
		if (ValueType == ValueKind.Double || ValueType == ValueKind.Float)
		{
			DetectFloatingType();
			return;
		}

		string error;

		NumberParser.ParseByte(FirstValue, 0, 255, out error);
		if (error == null)
		{
			ValueType = ValueKind.Byte;
			return;
		}

		NumberParser.ParseSByte(FirstValue, -128, 127, out error);
		if (error == null)
		{
			ValueType = ValueKind.SByte;
			return;
		}

		NumberParser.ParseInt16(FirstValue, -32768, 32767, out error);
		if (error == null)
		{
			ValueType = ValueKind.Int16;
			return;
		}

		NumberParser.ParseUInt16(FirstValue, 0, 65535, out error);
		if (error == null)
		{
			ValueType = ValueKind.UInt16;
			return;
		}

		NumberParser.ParseInt32(FirstValue, int.MinValue, int.MaxValue, out error);
		if (error == null)
		{
			ValueType = ValueKind.Int32;
			return;
		}

		NumberParser.ParseUInt32(FirstValue, 0u, uint.MaxValue, out error);
		if (error == null)
		{
			ValueType = ValueKind.UInt32;
			return;
		}

		NumberParser.ParseInt64(FirstValue, long.MinValue, long.MaxValue, out error);
		if (error == null)
		{
			ValueType = ValueKind.Int64;
			return;
		}

		NumberParser.ParseUInt64(FirstValue, 0ul, ulong.MaxValue, out error);
		if (error == null)
		{
			ValueType = ValueKind.UInt64;
			return;
		}

		DetectFloatingType();
	}

	/// <summary>
	/// Float is tried before Double, so any text the float parser accepts becomes Float; text that
	/// neither parser accepts throws, with the input quoted in the message.
	/// </summary>
	private void DetectFloatingType()
	{
		string error;
		NumberParser.ParseFloat(FirstValue, out error);
		if (error == null)
		{
			ValueType = ValueKind.Float;
			return;
		}

		NumberParser.ParseDouble(FirstValue, out error);
		if (error != null)
		{
			throw new Exception(ResourceStringTable.GetString(105117395) + FirstValue + ResourceStringTable.GetString(105117422));
		}
		ValueType = ValueKind.Double;
	}

	public void ResetScan()
	{
		// Clears the scan count held by the base class and re-raises the same names as the mode
		// setters, so bindings that depend on the mode refresh.
		NumberOfScans = 0;
		RaisePropertyChanged(ResourceStringTable.GetString(105117521));
		RaisePropertyChanged(ResourceStringTable.GetString(105117548));
	}

	/// <summary>
	/// Both marker callbacks ignore the new value and only raise the shared address notification.
	/// </summary>
	private void OnStartAddressChanged(ValidatedValue value)
	{
		RaiseAddressChanged();
	}

	private void OnEndAddressChanged(ValidatedValue value)
	{
		RaiseAddressChanged();
	}
}
