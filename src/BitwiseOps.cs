/// <summary>
/// Reinterprets a number of one type as another by its raw bits rather than by numeric conversion,
/// and XORs integer and floating-point values bit by bit. Integer XORs use the operator directly.
/// Floating and cross-type conversions go through BytePatternUtilities: GetBytes turns the value
/// into bytes, and the target type is read back from offset 0. Overloads whose input and output
/// types match return the value unchanged.
/// </summary>
internal static class BitwiseOps
{
	/// <summary>
	/// Both operands are widened to int for the operator and cast back. The XOR of two
	/// sign-extended sbytes always fits, so the cast loses nothing: -1 ^ 1 gives -2.
	/// </summary>
	public static sbyte Xor(sbyte left, sbyte right)
	{
		return (sbyte)(left ^ right);
	}

	public static byte Xor(byte left, byte right)
	{
		return (byte)(left ^ right);
	}

	public static short Xor(short left, short right)
	{
		return (short)(left ^ right);
	}

	public static ushort Xor(ushort left, ushort right)
	{
		return (ushort)(left ^ right);
	}

	public static int Xor(int left, int right)
	{
		return left ^ right;
	}

	public static uint Xor(uint left, uint right)
	{
		return left ^ right;
	}

	public static long Xor(long left, long right)
	{
		return left ^ right;
	}

	public static ulong Xor(ulong left, ulong right)
	{
		return left ^ right;
	}

	/// <summary>
	/// C# has no XOR for float, so each operand's bits are read as an int, XORed, and the result's
	/// bytes are read back as a float; Xor(1.5f, 1.5f) yields all-zero bits and so 0.0f.
	/// </summary>
	public static float Xor(float left, float right)
	{
		int leftBits = BytePatternUtilities.ReadInt32(BytePatternUtilities.GetBytes(left), 0);
		int rightBits = BytePatternUtilities.ReadInt32(BytePatternUtilities.GetBytes(right), 0);
		return BytePatternUtilities.ReadSingle(BytePatternUtilities.GetBytes(leftBits ^ rightBits), 0);
	}

	/// <summary>
	/// Takes the same bit route as the float overload, using long bits for the double.
	/// </summary>
	public static double Xor(double left, double right)
	{
		long leftBits = BytePatternUtilities.ReadInt64(BytePatternUtilities.GetBytes(left), 0);
		long rightBits = BytePatternUtilities.ReadInt64(BytePatternUtilities.GetBytes(right), 0);
		return BytePatternUtilities.ReadDouble(BytePatternUtilities.GetBytes(leftBits ^ rightBits), 0);
	}

	public static float ToSingle(byte[] bytes)
	{
		return BytePatternUtilities.ReadSingle(bytes, 0);
	}

	public static float ToSingle(int value)
	{
		return BytePatternUtilities.ReadSingle(BytePatternUtilities.GetBytes(value), 0);
	}

	public static float ToSingle(uint value)
	{
		return BytePatternUtilities.ReadSingle(BytePatternUtilities.GetBytes(value), 0);
	}

	/// <summary>
	/// GetBytes yields more bytes than a float needs, and only those from offset 0 are read, so the
	/// rest of the value's bits are dropped.
	/// </summary>
	public static float ToSingle(long value)
	{
		return BytePatternUtilities.ReadSingle(BytePatternUtilities.GetBytes(value), 0);
	}

	public static float ToSingle(ulong value)
	{
		return BytePatternUtilities.ReadSingle(BytePatternUtilities.GetBytes(value), 0);
	}

	public static float ToSingle(float value)
	{
		return value;
	}

	/// <summary>
	/// Unlike a (float) cast, this builds the result from the double's bytes at offset 0, not from
	/// its numeric value.
	/// </summary>
	public static float ToSingle(double value)
	{
		return BytePatternUtilities.ReadSingle(BytePatternUtilities.GetBytes(value), 0);
	}

	public static double ToDouble(byte[] bytes)
	{
		return BytePatternUtilities.ReadDouble(bytes, 0);
	}

	public static double ToDouble(long value)
	{
		return BytePatternUtilities.ReadDouble(BytePatternUtilities.GetBytes(value), 0);
	}

	public static double ToDouble(ulong value)
	{
		return BytePatternUtilities.ReadDouble(BytePatternUtilities.GetBytes(value), 0);
	}

	public static double ToDouble(double value)
	{
		return value;
	}

	public static int ToInt32(byte[] bytes)
	{
		return BytePatternUtilities.ReadInt32(bytes, 0);
	}

	public static int ToInt32(int value)
	{
		return value;
	}

	public static int ToInt32(uint value)
	{
		return BytePatternUtilities.ReadInt32(BytePatternUtilities.GetBytes(value), 0);
	}

	public static int ToInt32(long value)
	{
		return BytePatternUtilities.ReadInt32(BytePatternUtilities.GetBytes(value), 0);
	}

	public static int ToInt32(ulong value)
	{
		return BytePatternUtilities.ReadInt32(BytePatternUtilities.GetBytes(value), 0);
	}

	/// <summary>
	/// Returns the float's bit pattern as an int, so ToSingle(ToInt32(f)) gives back f.
	/// </summary>
	public static int ToInt32(float value)
	{
		return BytePatternUtilities.ReadInt32(BytePatternUtilities.GetBytes(value), 0);
	}

	public static int ToInt32(double value)
	{
		return BytePatternUtilities.ReadInt32(BytePatternUtilities.GetBytes(value), 0);
	}

	public static uint ToUInt32(byte[] bytes)
	{
		return BytePatternUtilities.ReadUInt32(bytes, 0);
	}

	public static uint ToUInt32(int value)
	{
		return BytePatternUtilities.ReadUInt32(BytePatternUtilities.GetBytes(value), 0);
	}

	public static uint ToUInt32(uint value)
	{
		return value;
	}

	public static uint ToUInt32(long value)
	{
		return BytePatternUtilities.ReadUInt32(BytePatternUtilities.GetBytes(value), 0);
	}

	public static uint ToUInt32(ulong value)
	{
		return BytePatternUtilities.ReadUInt32(BytePatternUtilities.GetBytes(value), 0);
	}

	public static uint ToUInt32(float value)
	{
		return BytePatternUtilities.ReadUInt32(BytePatternUtilities.GetBytes(value), 0);
	}

	public static uint ToUInt32(double value)
	{
		return BytePatternUtilities.ReadUInt32(BytePatternUtilities.GetBytes(value), 0);
	}
}
