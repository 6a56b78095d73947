/*
 * Builds byte search patterns from decoded instructions. It masks the bytes that hold branch
 * targets, large or negative displacements and some immediates, and it parses and validates hex
 * and wildcard pattern text. Both parsers share HexDigitValue, and each Validate method returns
 * null on success or a resource message on failure. ReadValue and the span and array extensions
 * read typed values from raw bytes at any alignment in machine byte order, while GetBytes and the
 * Reinterpret methods go the other way. Bit helpers work on a single 32-bit int through BitArray,
 * and KeyToChar asks Windows for the character a key gives under the current keyboard state.
 */
using System;
using System.Collections;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Input;
using App;

static partial class BytePatternUtilities
{
	/// <summary>
	/// Forwards to the span overload. AsSpan turns a null array into an empty span instead of
	/// throwing.
	/// </summary>
	public static string FormatBytes(byte[] bytes, bool option)
	{
		return FormatBytes((ReadOnlySpan<byte>)bytes.AsSpan(), option);
	}

	/// <summary>
	/// Joins the instruction's bytes as hex items with a table separator string before every item
	/// but the first. Each byte whose index runs from maskOffset through maskOffset + maskSize,
	/// both ends included, is replaced by a table string. For example, offset 2 and size 4 replace
	/// indexes 2 to 6.
	/// </summary>
	private static string FormatMaskedBytes(CodeWriter2 instruction, byte maskOffset, byte maskSize)
	{
		var builder = new StringBuilder(instruction.GetBytes().Length * 2);
		for (var index = 0; index < instruction.GetBytes().Length; index++)
		{
			// The masked branch mirrors the unmasked one, where only items after index 0 carry the
			// separator prefix.
			if (index >= maskOffset && index <= maskOffset + maskSize) builder.Append(index == 0 ? ResourceStringTable.GetString(105022124) : ResourceStringTable.GetString(105090545));
			else builder.Append(index == 0 ? instruction.GetBytes()[index].ToString(ResourceStringTable.GetString(105011173)) : ResourceStringTable.GetString(105041300) + instruction.GetBytes()[index].ToString(ResourceStringTable.GetString(105011173)));
		}
		return builder.ToString();
	}

	/// <summary>
	/// Tests the cases in a fixed order and returns on the first match, so an instruction that fits
	/// several cases takes the earliest. Plain bytes come out only when no masking case applies and
	/// IsWildcard is false.
	/// </summary>
	public static string GetInstructionPattern(CodeWriter2 instruction)
	{
		// A 5-byte call is an opcode followed by a 32-bit relative target. Its whole pattern is
		// one table string, whatever the bytes are.
		if (instruction.GetFlowControl() == ElementKind2.Call && instruction.GetLength() == 5)
			return ResourceStringTable.GetString(105090559);
		// IP-relative operands whose computed address is at most 65536 keep their exact bytes, and
		// the displacement checks below are skipped.
		if (instruction.IsIpRelativeMemoryOperand() && instruction.GetIpRelativeMemoryAddress() <= 65536)
			return FormatBytes(instruction.GetBytes(), false);
		// This hex text is only used by the branches below that call Replace on it.
		var pattern = instruction.GetHexString();
		if (instruction.ConstantOffsets.HasDisplacement())
		{
			// The cast to long makes a displacement with its top bit set count as negative.
			// Negative displacements and those of 65536 or more are masked, while small positive
			// ones stay literal.
			if ((long)instruction.GetMemoryDisplacement() < 0) return FormatMaskedBytes(instruction, instruction.ConstantOffsets.DisplacementOffset, instruction.ConstantOffsets.DisplacementSize);
			else if (instruction.GetMemoryDisplacement() >= 65536) return FormatMaskedBytes(instruction, instruction.ConstantOffsets.DisplacementOffset, instruction.ConstantOffsets.DisplacementSize);
		}
		if (instruction.GetFlowControl() == ElementKind2.ConditionalBranch)
		{
			// Branches of five bytes or fewer keep their exact bytes. Longer ones have their last
			// four bytes swapped for wildcards.
			if (instruction.GetLength() <= 5)
			{
				return FormatBytes(instruction.GetBytes(), false);
			}
			var span = instruction.GetBytes().AsSpan();
			span = span[(instruction.GetLength() - sizeof(int))..];
			var operand = span.ToArray();
			var hex = FormatBytes(operand, false);
			var wildcard = FormatHexBytes(operand);
			// Replace only matches if FormatBytes(…, false) writes hex in the same form as
			// GetHexString; if not, the pattern stays fully literal.
			pattern = pattern.Replace(hex, wildcard);
			return pattern;
		}
		// A jump with opcode E9 gets a table-string prefix plus one wildcard item for each
		// remaining byte. For example, a 5-byte jump gives the prefix and four wildcards.
		if (instruction.GetFlowControl() == ElementKind2.UnconditionalBranch && instruction.GetBytes()[0] == 0xE9)
		{
			return string.Concat(ResourceStringTable.GetString(105090320), string.Concat(Enumerable.Repeat<string>(ResourceStringTable.GetString(105090545), instruction.GetLength() - 1)));
		}
		// A push of a 32-bit immediate is always masked. mov r32, imm32 is masked only when the
		// immediate is 65536 or more, so small constants stay literal.
		if (instruction.GetCode() == Operand.Pushd_imm32 || instruction.GetCode() == Operand.Pushq_imm32 ||
			(instruction.GetCode() == Operand.Mov_r32_imm32 && instruction.GetImmediate() >= 65536))
		{
			var span = instruction.GetBytes().AsSpan();
			span = span[(instruction.GetLength() - sizeof(int))..];
			var operand = span.ToArray();
			var hex = FormatBytes(operand, false);
			var wildcard = FormatHexBytes(operand);
			pattern = pattern.Replace(hex, wildcard);
			return pattern;
		}
		// The 8-byte immediate sits at the end of the instruction, so its last eight bytes become
		// wildcards.
		if (instruction.GetCode() == Operand.Mov_r64_imm64)
		{
			var span = instruction.GetBytes().AsSpan();
			span = span[(instruction.GetLength() - sizeof(ulong))..];
			var operand = span.ToArray();
			var hex = FormatBytes(operand, false);
			var wildcard = FormatHexBytes(operand);
			pattern = pattern.Replace(hex, wildcard);
			return pattern;
		}
		if (instruction.IsWildcard()) return FormatHexBytes(instruction.GetBytes());
		return FormatBytes(instruction.GetBytes(), false);
	}

	/// <summary>
	/// Appends one table string per input byte without reading the values, so the result depends
	/// only on the length. It then trims spaces at both ends. Null or empty input gives an empty
	/// string.
	/// </summary>
	public static string FormatHexBytes(byte[] bytes)
	{
		if (bytes == null || bytes.Length == 0) return string.Empty;
		var builder = new StringBuilder();
		foreach (var value in bytes) builder.Append(ResourceStringTable.GetString(105090329));
		return builder.ToString().Trim(' ');
	}

	public static string FormatNullablePattern(byte?[] pattern)
	{
		if (pattern == null || pattern.Length == 0) return string.Empty;
		var builder = new StringBuilder(pattern.Length * 2);
		// A null entry is formatted as a wildcard table string; every other entry becomes a
		// two-digit hex item.
		for (var index = 0; index < pattern.Length; index++) builder.Append(index == 0 ? FormatNullableByte(pattern[index]) : ResourceStringTable.GetString(105041300) + FormatNullableByte(pattern[index]));
		return builder.ToString();
	}

	private static string FormatNullableByte(byte? value)
	{
		if (value == null) return ResourceStringTable.GetString(105022124);
		return value.Value.ToString(ResourceStringTable.GetString(105011173));
	}

	/// <summary> Convert "50 06 EC 52" to {0x50, 0x06, 0xEC, 0x52} </summary>
	public static byte[] ParseHexBytes(string text)
	{
		// Null or empty text gives null. The result is sized from the count of characters other
		// than ' '. The parse loop skips any whitespace, including whitespace between the two
		// digits of a byte, so "5 0" gives 0x50.
		if (text == null || text.Length == 0)
			return null;
		int position, index;
		var digitCount = 0;
		for (index = 0; index < text.Length; index++)
			if (text[index] != ' ')
				digitCount++;
		var result = new byte[digitCount / 2];
		var written = 0;
		position = 0;
		while (true)
		{
			while (position < text.Length && char.IsWhiteSpace(text[position]))
				position++;
			if (position >= text.Length)
				break;
			var high = HexDigitValue(text[position++]);
			// Any character that is not a hex digit makes the whole parse fail. A '?' is accepted
			// as a zero nibble, so "5?" gives 0x50.
			if (high < 0) return null;
			while (position < text.Length && char.IsWhiteSpace(text[position]))
				position++;
			// A trailing lone digit means an odd digit count, which makes the result null.
			if (position >= text.Length)
				return null;
			var low = HexDigitValue(text[position++]);
			if (low < 0) return null;
			result[written++] = (byte)((high << 4) | low);
		}

		// Other whitespace, such as tabs, is counted when sizing but skipped when parsing. Such
		// text leaves written short of result.Length and gives null.
		if (written == result.Length)
			return result;

		return null;
	}

	/// <summary>
	/// Returns null when the text parses as plain hex bytes, otherwise the resource error message.
	/// </summary>
	public static string ValidateHexPattern(string text)
	{
		if (ParseHexBytes(text) != null) return null;
		return StringResources.GetText158();
	}

	/// <summary> Convert "50 06 ?? 52" to {0x50, 0x06, ?, 0x52} where ? is nullable </summary>
	public static byte?[] ParseBytePattern(string text)
	{
		// Text shorter than two characters gives null. A lone character, or a pair containing '?'
		// or a non-hex character, becomes a null wildcard entry and does not fail the parse. For
		// example, "5 A?" gives {null, null}.
		if (text == null || text.Length < 2)
			return null;
		int position, index, written, count;
		byte?[] result;
		int high, low;
		// Trim removes outer whitespace of any kind. Inside the text only the space character
		// separates items.
		var trimmed = (ReadOnlySpan<char>)text.AsSpan().Trim();
		count = default;
		// Counts items the same way the parse loop below reads them. A run of non-space characters
		// is split into pairs, so "ABC" counts as two items, AB and a lone C.
		for (index = 0; index < trimmed.Length; index++)
			if (trimmed[index] != ' ')
				if (index + 1 < trimmed.Length && trimmed[index + 1] != ' ')
				{
					count++;
					index++;
				}
				else
					count++;
		result = new byte?[count];
		written = default;
		for (position = 0; position < trimmed.Length; position++)
		{
			if (trimmed[position] != ' ')
			{
				// '?' is tested before HexDigitValue, because that method would map '?' to zero.
				high = trimmed[position] == '?' ? -1 : HexDigitValue(trimmed[position]);
				if (position + 1 >= trimmed.Length || trimmed[position + 1] == ' ')
					result[written++] = null;
				else
				{
					low = trimmed[position + 1] == '?' ? -1 : HexDigitValue(trimmed[position + 1]);
					if (high < 0 || low < 0)
						result[written++] = null;
					else
						result[written++] = (byte)((high << 4) | low);
					// Skips the low digit so the loop resumes after the pair.
					position++;
				}
			}
		}

		return result;
	}

	public static string ValidateBytePattern(string text)
	{
		if (ParseBytePattern(text) != null)
			return null;
		return StringResources.GetText158();
	}

	/// <summary>
	/// Bit 0 becomes the lowest bit of the result, so {true, false, true} gives 5. A BitArray
	/// longer than 32 bits returns 0.
	/// </summary>
	public static int BitArrayToInt32(BitArray bits)
	{
		if (bits.Length > 32)
			return default;
		var values = new int[1];
		bits.CopyTo(values, 0);
		var result = values[0];
		return result;
	}

	/// <summary>
	/// Writes one table string per bit for bit indexes 9 down to 0, highest first. BitArray counts
	/// from the low bit of bytes[0], so bits 8 and 9 come from bytes[1]. capacity only sizes the
	/// builder.
	/// </summary>
	public static string FormatBitString(byte[] bytes, int capacity)
	{
		if (bytes == null || bytes.Length == 0)
			return string.Empty;
		var bits = new BitArray(bytes);
		var builder = new StringBuilder(capacity);
		for (var index = 9; index >= 0; index--)
			builder.Append(!bits.Get(index) ? ResourceStringTable.GetString(105050601) : ResourceStringTable.GetString(105030255));
		return builder.ToString();
	}

	/// <summary>
	/// Accepts both letter cases. '?' maps to 0 and anything else to -1, which the callers treat as
	/// invalid.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private static int HexDigitValue(char digit)
	{
		if ('0' <= digit && digit <= '9') return digit - '0';
		if ('A' <= digit && digit <= 'F') return digit - 'A' + 10;
		if ('a' <= digit && digit <= 'f') return digit - 'a' + 10;
		if ('?' == digit) return 0;
		return -1;
	}

	/// <summary> Converts a byte array to a data type. (Byte arrays may be larger than the given data type) </summary>
	public static object ReadValue(byte[] bytes, ValueKind kind, int offset)
	{
		// Null input returns an empty string, not null. Numeric kinds read element 0 of the span
		// starting at offset. Indexing a span too short for the type throws.
		if (bytes == null) return string.Empty;
		var span = bytes.AsSpan()[offset..];
		var sbytes = MemoryMarshal.Cast<byte, sbyte>(span);
		var shorts = MemoryMarshal.Cast<byte, short>(span);
		var ushorts = MemoryMarshal.Cast<byte, ushort>(span);
		var ints = MemoryMarshal.Cast<byte, int>(span);
		var uints = MemoryMarshal.Cast<byte, uint>(span);
		var longs = MemoryMarshal.Cast<byte, long>(span);
		var ulongs = MemoryMarshal.Cast<byte, ulong>(span);
		var floats = MemoryMarshal.Cast<byte, float>(span);
		var doubles = MemoryMarshal.Cast<byte, double>(span);
		switch (kind)
		{
			// The two string kinds read from the start of the array, not from offset.
			case ValueKind.ByteHex: return span[0].ToString(ResourceStringTable.GetString(105049985));
			case ValueKind.SByte: return sbytes[0];
			case ValueKind.Byte: return span[0];
			case ValueKind.Int16Hex: return shorts[0].ToString(ResourceStringTable.GetString(105049985));
			case ValueKind.Int16: return shorts[0];
			case ValueKind.UInt16: return ushorts[0];
			case ValueKind.Int32Hex: return ints[0].ToString(ResourceStringTable.GetString(105049985));
			case ValueKind.Int32: return ints[0];
			case ValueKind.UInt32: return uints[0];
			case ValueKind.Int64Hex: return longs[0].ToString(ResourceStringTable.GetString(105049985));
			case ValueKind.Int64: return longs[0];
			case ValueKind.UInt64: return ulongs[0];
			case ValueKind.Float: return floats[0];
			case ValueKind.Double: return doubles[0];
			case ValueKind.String: return Encoding.UTF8.GetString(bytes);
			case ValueKind.UnicodeString: return Encoding.Unicode.GetString(bytes);
			case ValueKind.ByteArray: return FormatBytes((ReadOnlySpan<byte>)span, false);
			// The target process's bitness decides between a 4-byte and an 8-byte read. If too few
			// bytes are present, it returns the int 0 rather than text.
			case ValueKind.Pointer:
				if (ProcessAnalyzer.Instance.TargetProcess.Is32Bit)
				{
					if (bytes.Length < 4)
						return 0;
					return TextUtils.ToSignedText((int)ReadValue(bytes, ValueKind.Int32, 0), true);
				}

				if (bytes.Length < 8)
					return 0;
				return TextUtils.ToSignedText((long)ReadValue(bytes, ValueKind.Int64, 0), ResourceStringTable.GetString(105049985), true);
			case ValueKind.Bits:
			default: return null;
		}
	}

	/// <summary>
	/// Uses the live keyboard state, so held modifiers such as Shift affect the result. ToUnicode
	/// writes up to two characters into the stack buffer. The method returns a space when the call
	/// returns 0 or -1, and otherwise the first character written.
	/// </summary>
	public static unsafe char KeyToChar(Key key)
	{
		var character = ' ';
		var virtualKey = KeyInterop.VirtualKeyFromKey(key);
		var keyboardState = new byte[256];
		HookRegistry.GetKeyboardState(keyboardState);
		var scanCode = HookRegistry.MapVirtualKey((uint)virtualKey, HookRegistry.MapType.MAPVK_VK_TO_VSC);
		char* buffer = stackalloc char[2];
		var result = HookRegistry.ToUnicode((uint)virtualKey, scanCode, keyboardState, buffer, 2, 0);
		if (result != -1 && result != 0)
		{
			if (result == 1)
			{
				character = *buffer;
			}
			else
			{
				character = *buffer;
			}
		}

		return character;
	}

	/// <summary>
	/// Copies count bits starting at start into the low bits of the result. For example, value 0xD6
	/// with start 1 and count 3 reads bits 1, 1, 0 and returns 3. start + count above 32 makes
	/// BitArray throw.
	/// </summary>
	public static int ExtractBits(int value, int start, int count)
	{
		var bits = new BitArray(new int[]
		{
			value
		});
		var result = default(int);
		var bitIndex = default(int);
		for (var index = start; index < start + count; index++)
		{
			if (bits.Get(index))
			{
				result |= 1 << bitIndex;
			}

			bitIndex++;
		}
		return result;
	}

	/// <summary>
	/// Overwrites count bits of value starting at start with the low count bits of bits. For
	/// example, value 0, bits 5, start 4 and count 3 give 0x50.
	/// </summary>
	public static int InsertBits(int value, int bits, int start, int count)
	{
		var target = new BitArray(new int[]
		{
			value
		});
		var source = new BitArray(new int[]
		{
			bits
		});
		var sourceIndex = default(int);
		for (var index = start; index < start + count; index++)
		{
			target[index] = source[sourceIndex++];
		}

		var result = new int[1];
		target.CopyTo(result, 0);
		return result[0];
	}

	// Extension methods

	#region Int16

	public static short ReadInt16(this Span<byte> span, int offset)
	{
		// The Read extensions read sizeof(T) bytes at any alignment in machine byte order. The
		// GetBytes methods below write bytes in the same order.
		return Unsafe.ReadUnaligned<short>(ref span[offset]);
	}

	public static short ReadInt16(this ReadOnlySpan<byte> span)
	{
		return Unsafe.ReadUnaligned<short>(ref MemoryMarshal.GetReference(span));
	}

	#endregion

	#region Int32

	public static int ReadInt32(this Span<byte> span, int offset)
	{
		return Unsafe.ReadUnaligned<int>(ref span[offset]);
	}

	public static int ReadInt32(this ReadOnlySpan<byte> span)
	{
		return Unsafe.ReadUnaligned<int>(ref MemoryMarshal.GetReference(span));
	}

	public static uint ReadUInt32(this ReadOnlySpan<byte> span)
	{
		return Unsafe.ReadUnaligned<uint>(ref MemoryMarshal.GetReference(span));
	}

	#endregion

	#region Int64

	public static long ReadInt64(this Span<byte> span, int offset)
	{
		return Unsafe.ReadUnaligned<long>(ref span[offset]);
	}

	public static long ReadInt64(this ReadOnlySpan<byte> span)
	{
		return Unsafe.ReadUnaligned<long>(ref MemoryMarshal.GetReference(span));
	}

	#endregion

	#region Float

	public static float ReadSingle(this Span<byte> span, int offset)
	{
		return Unsafe.ReadUnaligned<float>(ref span[offset]);
	}

	public static float ReadSingle(this ReadOnlySpan<byte> span)
	{
		return Unsafe.ReadUnaligned<float>(ref MemoryMarshal.GetReference(span));
	}

	#endregion

	#region Double

	public static double ReadDouble(this Span<byte> span, int offset)
	{
		return Unsafe.ReadUnaligned<double>(ref span[offset]);
	}

	public static double ReadDouble(this ReadOnlySpan<byte> span)
	{
		return Unsafe.ReadUnaligned<double>(ref MemoryMarshal.GetReference(span));
	}

	#endregion

	#region String

	/// <summary>
	/// A length of zero or less decodes the whole span and ignores start.
	/// </summary>
	public static string ReadUtf8String(this ReadOnlySpan<byte> span, int start, int length)
	{
		var encoding = Encoding.UTF8;
		ReadOnlySpan<byte> slice;
		if (length <= 0)
			slice = span;
		else
			slice = span.Slice(start, length);
		return encoding.GetString(slice);
	}

	public static string ReadUtf8String(this Span<byte> span, int start, int length)
	{
		var encoding = Encoding.UTF8;
		Span<byte> slice;
		if (length <= 0)
			slice = span;
		else
			slice = span.Slice(start, length);
		return encoding.GetString(slice);
	}

	public static string ReadUnicodeString(this ReadOnlySpan<byte> span, int start, int length)
	{
		var encoding = Encoding.Unicode;
		ReadOnlySpan<byte> slice;
		if (length <= 0)
			slice = span;
		else
			slice = span.Slice(start, length);
		return encoding.GetString(slice);
	}

	public static string ReadUnicodeString(this Span<byte> span, int start, int length)
	{
		var encoding = Encoding.Unicode;
		Span<byte> slice;
		if (length <= 0)
			slice = span;
		else
			slice = span.Slice(start, length);
		return encoding.GetString(slice);
	}

	#endregion

	#region Nullable byte arrays

	/// <summary>
	/// Widens every byte into a non-null entry, giving a pattern with no wildcards.
	/// </summary>
	public static byte?[] ToNullableBytes(this byte[] bytes)
	{
		return Array.ConvertAll(bytes, new Converter<byte, byte?>(value => value));
	}

	#endregion

	#region byte[] to primitive conversions

	public static sbyte ReadSByte(this byte[] bytes, int offset) => Unsafe.ReadUnaligned<sbyte>(ref bytes[offset]);

	public static short ReadInt16(this byte[] bytes, int offset) => Unsafe.ReadUnaligned<short>(ref bytes[offset]);

	public static ushort ReadUInt16(this byte[] bytes, int offset) => Unsafe.ReadUnaligned<ushort>(ref bytes[offset]);

	public static int ReadInt32(this byte[] bytes, int offset) => Unsafe.ReadUnaligned<int>(ref bytes[offset]);

	public static uint ReadUInt32(this byte[] bytes, int offset) => Unsafe.ReadUnaligned<uint>(ref bytes[offset]);

	public static long ReadInt64(this byte[] bytes, int offset) => Unsafe.ReadUnaligned<long>(ref bytes[offset]);

	public static ulong ReadUInt64(this byte[] bytes, int offset) => Unsafe.ReadUnaligned<ulong>(ref bytes[offset]);

	public static float ReadSingle(this byte[] bytes, int offset) => Unsafe.ReadUnaligned<float>(ref bytes[offset]);

	public static double ReadDouble(this byte[] bytes, int offset) => Unsafe.ReadUnaligned<double>(ref bytes[offset]);

	/// <summary>
	/// When length is zero or less, the count becomes the whole array length. Only start 0 then
	/// stays within bounds; any other start makes GetString throw.
	/// </summary>
	public static string ReadUtf8String(this byte[] bytes, int start, int length) =>
		Encoding.UTF8.GetString(bytes, start, length > 0 ? length : bytes.Length);

	public static string ReadUnicodeString(this byte[] bytes, int start, int length) =>
		Encoding.Unicode.GetString(bytes, start, length > 0 ? length : bytes.Length);

	#endregion

	#region Primitive to byte[] conversions

	#region sbyte, byte

	/// <summary>
	/// Produces single-byte arrays. The cast keeps the sbyte's two's-complement bits, so -1 becomes
	/// 0xFF.
	/// </summary>
	public static byte[] GetBytes(this sbyte value)
	{
		var bytes = new byte[sizeof(byte)];
		bytes[0] = (byte)value;
		return bytes;
	}

	public static byte[] GetBytes(this byte value)
	{
		var bytes = new byte[sizeof(byte)];
		bytes[0] = value;
		return bytes;
	}

	#endregion

	#region short, ushort

	/// <summary>
	/// Writes the value through a typed reference into a new array, so the bytes follow machine
	/// order, as ReadInt16 expects.
	/// </summary>
	public static byte[] GetBytes(this short value)
	{
		var bytes = new byte[sizeof(short)];
		ref var target = ref Unsafe.As<byte, short>(ref bytes[0]);
		target = value;
		return bytes;
	}

	public static byte[] GetBytes(this ushort value)
	{
		var bytes = new byte[sizeof(ushort)];
		ref var target = ref Unsafe.As<byte, ushort>(ref bytes[0]);
		target = value;
		return bytes;
	}

	/// <summary>
	/// Keeps the bits and changes only the type, so 0xFFFF becomes -1.
	/// </summary>
	public static short ReinterpretAsInt16(this ushort value) => Unsafe.As<ushort, short>(ref value);

	#endregion

	#region int, uint

	public static byte[] GetBytes(this int value)
	{
		var bytes = new byte[sizeof(int)];
		ref var target = ref Unsafe.As<byte, int>(ref bytes[0]);
		target = value;
		return bytes;
	}

	public static byte[] GetBytes(this uint value)
	{
		var bytes = new byte[sizeof(uint)];
		ref var target = ref Unsafe.As<byte, uint>(ref bytes[0]);
		target = value;
		return bytes;
	}

	#endregion

	#region long, ulong

	/// <summary> Perform an unchecked reinterpreting cast from long to ulong </summary>
	public static unsafe ulong ReinterpretAsUInt64(this long value)
	{
		// The stack buffer holds the long's bits and is read back as another type without any
		// numeric conversion.
		byte* buffer = stackalloc byte[8];
		*(long*)buffer = value;
		return *(ulong*)buffer;
	}

	/// <summary> Perform an unchecked reinterpreting cast from long to float </summary>
	public static unsafe float ReinterpretAsSingle(this long value)
	{
		byte* buffer = stackalloc byte[8];
		*(long*)buffer = value;
		// Only the first four bytes of the buffer are read. On a little-endian machine those are
		// the low 32 bits of the long.
		return *(float*)buffer;
	}

	/// <summary> Perform an unchecked reinterpreting cast from long to double </summary>
	public static unsafe double ReinterpretAsDouble(this long value)
	{
		byte* buffer = stackalloc byte[8];
		*(long*)buffer = value;
		return *(double*)buffer;
	}

	public static byte[] GetBytes(this long value)
	{
		var bytes = new byte[sizeof(long)];
		ref var target = ref Unsafe.As<byte, long>(ref bytes[0]);
		target = value;
		return bytes;
	}

	public static byte[] GetBytes(this ulong value)
	{
		var bytes = new byte[sizeof(ulong)];
		ref var target = ref Unsafe.As<byte, ulong>(ref bytes[0]);
		target = value;
		return bytes;
	}

	#endregion

	#region float

	public static byte[] GetBytes(this float value)
	{
		var bytes = new byte[sizeof(float)];
		ref var target = ref Unsafe.As<byte, float>(ref bytes[0]);
		target = value;
		return bytes;
	}

	#endregion

	#region double

	/// <summary> Perform an unchecked reinterpreting cast from double to long </summary>
	public static unsafe long ReinterpretAsInt64(this double value)
	{
		byte* buffer = stackalloc byte[8];
		*(double*)buffer = value;
		// Gives the IEEE 754 bit pattern of the double, so 1.0 becomes 0x3FF0000000000000.
		return *(long*)buffer;
	}

	/// <summary> Perform an unchecked reinterpreting cast from double to ulong </summary>
	public static unsafe ulong ReinterpretAsUInt64(this double value)
	{
		byte* buffer = stackalloc byte[8];
		*(double*)buffer = value;
		return *(ulong*)buffer;
	}

	public static byte[] GetBytes(this double value)
	{
		var bytes = new byte[sizeof(double)];
		ref var target = ref Unsafe.As<byte, double>(ref bytes[0]);
		target = value;
		return bytes;
	}

	#endregion

	#endregion
}
