/*
 * What BytePatternUtilities reads of a decoded x86 instruction (CodeWriter2): its bytes, length,
 * flow control, operands and where its displacement lies. The bytes and the displacement offsets
 * come from encoding the instruction again at its own address with the x86 library's encoder.
 */
using System.IO;

internal static class CodeWriter2Extensions
{
	public static byte[] GetBytes(this CodeWriter2 instruction)
	{
		return Encode(instruction, out _);
	}

	public static int GetLength(this CodeWriter2 instruction)
	{
		return instruction.Length;
	}

	public static ElementKind2 GetFlowControl(this CodeWriter2 instruction)
	{
		return instruction.FlowControl;
	}

	public static Operand GetCode(this CodeWriter2 instruction)
	{
		return instruction.Code;
	}

	public static bool IsIpRelativeMemoryOperand(this CodeWriter2 instruction)
	{
		return instruction.IsIPRelativeMemoryOperand;
	}

	public static ulong GetIpRelativeMemoryAddress(this CodeWriter2 instruction)
	{
		return instruction.IPRelativeMemoryAddress;
	}

	public static ulong GetMemoryDisplacement(this CodeWriter2 instruction)
	{
		return instruction.MemoryDisplacement64;
	}

	/// <summary>The first immediate operand, sign- or zero-extended as the operand kind says; 0 when there is none.</summary>
	public static ulong GetImmediate(this CodeWriter2 instruction)
	{
		for (int i = 0; i < instruction.OpCount; i++)
		{
			switch (instruction.GetOpKind(i))
			{
				case OperandKind2.Immediate8:
				case OperandKind2.Immediate8_2nd:
				case OperandKind2.Immediate16:
				case OperandKind2.Immediate32:
				case OperandKind2.Immediate64:
				case OperandKind2.Immediate8to16:
				case OperandKind2.Immediate8to32:
				case OperandKind2.Immediate8to64:
				case OperandKind2.Immediate32to64:
					return instruction.GetImmediate(i);
			}
		}
		return 0;
	}

	/// <summary>The bytes as hex text, in the form of BytePatternUtilities.FormatBytes(bytes, false).</summary>
	public static string GetHexString(this CodeWriter2 instruction)
	{
		return BytePatternUtilities.FormatBytes(instruction.GetBytes(), false);
	}

	/// <summary>An instruction the decoder could not read: nothing of it can be matched literally.</summary>
	public static bool IsWildcard(this CodeWriter2 instruction)
	{
		return instruction.IsInvalid;
	}

	extension(CodeWriter2 instruction)
	{
		public InstructionOffsets ConstantOffsets
		{
			get
			{
				Encode(instruction, out InstructionOffsets offsets);
				return offsets;
			}
		}
	}

	private static byte[] Encode(CodeWriter2 instruction, out InstructionOffsets offsets)
	{
		offsets = default;
		if (instruction.IsInvalid)
			return new byte[instruction.Length];
		int bitness = instruction.CodeSize switch
		{
			MemoryMode.Code16 => 16,
			MemoryMode.Code32 => 32,
			_ => 64,
		};
		using var stream = new MemoryStream();
		var encoder = global::Iced.Intel.Encoder.Create(bitness, new global::Iced.Intel.StreamCodeWriter(stream));
		if (!encoder.TryEncode(instruction, instruction.IP, out _, out _))
			return new byte[instruction.Length];
		var constants = encoder.GetConstantOffsets();
		offsets = new InstructionOffsets(constants.DisplacementOffset, constants.DisplacementSize);
		return stream.ToArray();
	}
}
