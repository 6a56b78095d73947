/// <summary>
/// Turns a captured thread context into sixteen fixed strings, one per XMM register, for display.
/// The constructor reads sixteen entries from NativeMethods2.GetSectionEntries, and each entry's
/// Base plus Offset becomes one 64-bit value that Describe renders. The readonly properties only
/// return those strings, and their System.ComponentModel attributes group them under
/// FloatingRegisters for a property grid.
/// </summary>
public readonly struct RegisterFile
{
	/// <summary>
	/// All sixteen strings are fixed when the struct is built; a default instance leaves them null.
	/// </summary>
	private readonly string _xmm0;
	private readonly string _xmm1;
	private readonly string _xmm2;
	private readonly string _xmm3;
	private readonly string _xmm4;
	private readonly string _xmm5;
	private readonly string _xmm6;
	private readonly string _xmm7;
	private readonly string _xmm8;
	private readonly string _xmm9;
	private readonly string _xmm10;
	private readonly string _xmm11;
	private readonly string _xmm12;
	private readonly string _xmm13;
	private readonly string _xmm14;
	private readonly string _xmm15;

	/// <summary>
	/// Entry n feeds _xmmn, so entry 0 becomes Xmm0 and entry 15 becomes Xmm15; Offset is widened
	/// to long before the addition.
	/// </summary>
	internal RegisterFile(NativeMethods2.ContextState frame)
	{
		var matrix = NativeMethods2.GetSectionEntries(frame);

		long current = matrix[0].Base + (long)matrix[0].Offset;
		_xmm0 = Describe(current);

		current = matrix[1].Base + (long)matrix[1].Offset;
		_xmm1 = Describe(current);

		current = matrix[2].Base + (long)matrix[2].Offset;
		_xmm2 = Describe(current);

		current = matrix[3].Base + (long)matrix[3].Offset;
		_xmm3 = Describe(current);

		current = matrix[4].Base + (long)matrix[4].Offset;
		_xmm4 = Describe(current);

		current = matrix[5].Base + (long)matrix[5].Offset;
		_xmm5 = Describe(current);

		current = matrix[6].Base + (long)matrix[6].Offset;
		_xmm6 = Describe(current);

		current = matrix[7].Base + (long)matrix[7].Offset;
		_xmm7 = Describe(current);

		current = matrix[8].Base + (long)matrix[8].Offset;
		_xmm8 = Describe(current);

		current = matrix[9].Base + (long)matrix[9].Offset;
		_xmm9 = Describe(current);

		current = matrix[10].Base + (long)matrix[10].Offset;
		_xmm10 = Describe(current);

		current = matrix[11].Base + (long)matrix[11].Offset;
		_xmm11 = Describe(current);

		current = matrix[12].Base + (long)matrix[12].Offset;
		_xmm12 = Describe(current);

		current = matrix[13].Base + (long)matrix[13].Offset;
		_xmm13 = Describe(current);

		current = matrix[14].Base + (long)matrix[14].Offset;
		_xmm14 = Describe(current);

		current = matrix[15].Base + (long)matrix[15].Offset;
		_xmm15 = Describe(current);
	}

	/// <summary>
	/// Reads the same 64-bit value both as a single and as a double through BytePatternUtilities.
	/// Each reading is formatted with one resource-table format and joined by resource-table text,
	/// so every register shows two readings.
	/// </summary>
	private static string Describe(long value)
	{
		return BytePatternUtilities.ReinterpretAsSingle(value).ToString(ResourceStringTable.GetString(105000108))
			+ ResourceStringTable.GetString(105000116)
			+ BytePatternUtilities.ReinterpretAsDouble(value).ToString(ResourceStringTable.GetString(105000108))
			+ ResourceStringTable.GetString(105000130);
	}

	/// <summary>
	/// The DisplayName matches the property name, and each getter returns the stored string without
	/// recomputing it.
	/// </summary>
	[System.ComponentModel.Category("FloatingRegisters")]
	[System.ComponentModel.DisplayName("Xmm0")]
	public string Xmm0 => _xmm0;

	[System.ComponentModel.Category("FloatingRegisters")]
	[System.ComponentModel.DisplayName("Xmm1")]
	public string Xmm1 => _xmm1;

	[System.ComponentModel.Category("FloatingRegisters")]
	[System.ComponentModel.DisplayName("Xmm2")]
	public string Xmm2 => _xmm2;

	[System.ComponentModel.Category("FloatingRegisters")]
	[System.ComponentModel.DisplayName("Xmm3")]
	public string Xmm3 => _xmm3;

	[System.ComponentModel.Category("FloatingRegisters")]
	[System.ComponentModel.DisplayName("Xmm4")]
	public string Xmm4 => _xmm4;

	[System.ComponentModel.Category("FloatingRegisters")]
	[System.ComponentModel.DisplayName("Xmm5")]
	public string Xmm5 => _xmm5;

	[System.ComponentModel.Category("FloatingRegisters")]
	[System.ComponentModel.DisplayName("Xmm6")]
	public string Xmm6 => _xmm6;

	[System.ComponentModel.Category("FloatingRegisters")]
	[System.ComponentModel.DisplayName("Xmm7")]
	public string Xmm7 => _xmm7;

	[System.ComponentModel.Category("FloatingRegisters")]
	[System.ComponentModel.DisplayName("Xmm8")]
	public string Xmm8 => _xmm8;

	[System.ComponentModel.Category("FloatingRegisters")]
	[System.ComponentModel.DisplayName("Xmm9")]
	public string Xmm9 => _xmm9;

	[System.ComponentModel.Category("FloatingRegisters")]
	[System.ComponentModel.DisplayName("Xmm10")]
	public string Xmm10 => _xmm10;

	[System.ComponentModel.Category("FloatingRegisters")]
	[System.ComponentModel.DisplayName("Xmm11")]
	public string Xmm11 => _xmm11;

	[System.ComponentModel.Category("FloatingRegisters")]
	[System.ComponentModel.DisplayName("Xmm12")]
	public string Xmm12 => _xmm12;

	[System.ComponentModel.Category("FloatingRegisters")]
	[System.ComponentModel.DisplayName("Xmm13")]
	public string Xmm13 => _xmm13;

	[System.ComponentModel.Category("FloatingRegisters")]
	[System.ComponentModel.DisplayName("Xmm14")]
	public string Xmm14 => _xmm14;

	[System.ComponentModel.Category("FloatingRegisters")]
	[System.ComponentModel.DisplayName("Xmm15")]
	public string Xmm15 => _xmm15;
}
