/*
 * Assembles one line of an auto-assembler script (Intel syntax) into machine code for a given
 * address, on top of the x86 library's encoder. The line is split into optional prefixes (lock,
 * rep, repe, repne), a mnemonic and up to five operands: registers, memory operands such as
 * "dword ptr fs:[rax+rcx*4-10]", and numbers, which are hexadecimal as everywhere in a script
 * ("#" marks decimal). Every instruction form of the mnemonic is tried with the operands; the
 * forms the encoder accepts are measured and one is kept by the AssemblerOptions2 rule. Two
 * script forms are handled directly: "db" with a list of byte values, and "nop n", which gives n
 * one-byte nops. A line that fits no form raises a StatusCodeException with index -1.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using OpCodeInfo = Iced.Intel.OpCodeInfo;
using OpCodeOperandKind = Iced.Intel.OpCodeOperandKind;

internal static class OperandBytes
{
	private enum ArgKind
	{
		Register,
		Memory,
		Number,
	}

	private sealed class Arg
	{
		public ArgKind Kind;
		public Register2 Register;
		public long Number;
		public Register2 Base;
		public Register2 Index;
		public int Scale = 1;
		public long Displacement;
		public Register2 Segment;
		// Bytes named by "byte ptr" and the like, 0 when the line names none.
		public int Size;
	}

	private sealed class ByteCollector : Iced.Intel.CodeWriter
	{
		public readonly List<byte> Bytes = new List<byte>();

		public override void WriteByte(byte value)
		{
			Bytes.Add(value);
		}
	}

	private static readonly Dictionary<string, int> SizeNames = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
	{
		{ "byte", 1 }, { "word", 2 }, { "dword", 4 }, { "fword", 6 }, { "qword", 8 }, { "tbyte", 10 },
		{ "tword", 10 }, { "xmmword", 16 }, { "oword", 16 }, { "ymmword", 32 }, { "zmmword", 64 },
	};

	private static readonly Dictionary<string, string> MnemonicAliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
	{
		{ "jz", "je" }, { "jnz", "jne" }, { "jc", "jb" }, { "jnae", "jb" }, { "jnc", "jae" }, { "jnb", "jae" },
		{ "jna", "jbe" }, { "jnbe", "ja" }, { "jpe", "jp" }, { "jpo", "jnp" }, { "jnge", "jl" }, { "jnl", "jge" },
		{ "jng", "jle" }, { "jnle", "jg" }, { "retn", "ret" },
	};

	private static Dictionary<Iced.Intel.Mnemonic, List<OpCodeInfo>> formsByMnemonic;

	public static byte[] GetOperandBytes(string line, ulong address, bool is32Bit, AssemblerOptions2 options)
	{
		int bitness = is32Bit ? 32 : 64;
		List<string> words = SplitLine(line.Trim(), out string operandText);
		if (words.Count == 0)
		{
			return Array.Empty<byte>();
		}
		string mnemonicText = words[words.Count - 1];
		string[] operandTexts = operandText.Length == 0 ? Array.Empty<string>() : operandText.Split(',');

		if (mnemonicText.Equals("db", StringComparison.OrdinalIgnoreCase))
		{
			var data = new List<byte>();
			foreach (string item in operandText.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				data.Add(unchecked((byte)ParseNumber(item, line)));
			}
			return data.ToArray();
		}

		var args = new Arg[operandTexts.Length];
		for (int i = 0; i < operandTexts.Length; i++)
		{
			args[i] = ParseOperand(operandTexts[i].Trim(), line);
		}

		if (mnemonicText.Equals("nop", StringComparison.OrdinalIgnoreCase) && args.Length == 1 && args[0].Kind == ArgKind.Number)
		{
			var nops = new byte[args[0].Number];
			for (int i = 0; i < nops.Length; i++)
			{
				nops[i] = 0x90;
			}
			return nops;
		}

		if (MnemonicAliases.TryGetValue(mnemonicText, out string alias))
		{
			mnemonicText = alias;
		}
		if (!Enum.TryParse(mnemonicText, true, out Iced.Intel.Mnemonic mnemonic) || !GetForms().TryGetValue(mnemonic, out List<OpCodeInfo> forms))
		{
			throw new StatusCodeException(-1, "Unknown instruction: " + line);
		}

		byte[] best = null;
		string lastError = null;
		foreach (OpCodeInfo form in forms)
		{
			if (form.OpCount != args.Length || (bitness == 64 ? !form.Mode64 : !form.Mode32))
			{
				continue;
			}
			if (HasNarrowBranch(form, bitness) || (options == AssemblerOptions2.ShortEncoding && HasShortOperand(form)))
			{
				continue;
			}
			if (!TryBuild(form, args, words, bitness, options, out CodeWriter2 instruction))
			{
				continue;
			}
			var collector = new ByteCollector();
			var encoder = Iced.Intel.Encoder.Create(bitness, collector);
			if (!encoder.TryEncode(instruction, address, out _, out string error))
			{
				lastError = error;
				continue;
			}
			if (best == null || collector.Bytes.Count < best.Length)
			{
				best = collector.Bytes.ToArray();
			}
		}

		if (best == null)
		{
			throw new StatusCodeException(-1, "Cannot assemble: " + line + (lastError == null ? string.Empty : " (" + lastError + ")"));
		}
		return best;
	}

	private static Dictionary<Iced.Intel.Mnemonic, List<OpCodeInfo>> GetForms()
	{
		if (formsByMnemonic == null)
		{
			var forms = new Dictionary<Iced.Intel.Mnemonic, List<OpCodeInfo>>();
			foreach (Operand code in Enum.GetValues(typeof(Operand)))
			{
				OpCodeInfo info = Iced.Intel.EncoderCodeExtensions.ToOpCode(code);
				if (!info.IsInstruction || info.Encoding == Iced.Intel.EncodingKind.MVEX)
				{
					continue;
				}
				if (!forms.TryGetValue(info.Mnemonic, out List<OpCodeInfo> list))
				{
					list = new List<OpCodeInfo>();
					forms[info.Mnemonic] = list;
				}
				list.Add(info);
			}
			formsByMnemonic = forms;
		}
		return formsByMnemonic;
	}

	/// <summary>
	/// The mnemonic with any prefixes before it, and the rest of the line as operand text.
	/// </summary>
	private static List<string> SplitLine(string line, out string operandText)
	{
		var words = new List<string>();
		int pos = 0;
		while (pos < line.Length)
		{
			int end = pos;
			while (end < line.Length && !char.IsWhiteSpace(line[end]))
			{
				end++;
			}
			string word = line.Substring(pos, end - pos);
			words.Add(word);
			pos = end;
			while (pos < line.Length && char.IsWhiteSpace(line[pos]))
			{
				pos++;
			}
			if (!IsPrefix(word))
			{
				break;
			}
		}
		operandText = line.Substring(pos).Trim();
		return words;
	}

	private static bool IsPrefix(string word)
	{
		switch (word.ToLowerInvariant())
		{
			case "lock":
			case "rep":
			case "repe":
			case "repz":
			case "repne":
			case "repnz":
				return true;
			default:
				return false;
		}
	}

	private static Arg ParseOperand(string text, string line)
	{
		var arg = new Arg();
		int bracket = text.IndexOf('[');
		if (bracket < 0)
		{
			if (TryParseRegister(text, out Register2 register))
			{
				arg.Kind = ArgKind.Register;
				arg.Register = register;
			}
			else
			{
				arg.Kind = ArgKind.Number;
				arg.Number = ParseNumber(text, line);
			}
			return arg;
		}

		arg.Kind = ArgKind.Memory;
		int close = text.LastIndexOf(']');
		if (close < bracket)
		{
			throw new StatusCodeException(-1, "Missing ']' in: " + line);
		}
		// Before the bracket: an optional size ("dword ptr") and an optional segment ("fs:").
		string head = text.Substring(0, bracket).Replace(':', ' ');
		foreach (string word in head.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
		{
			if (SizeNames.TryGetValue(word, out int size))
			{
				arg.Size = size;
			}
			else if (TryParseRegister(word, out Register2 segment))
			{
				arg.Segment = segment;
			}
		}
		string inner = text.Substring(bracket + 1, close - bracket - 1).Replace(" ", string.Empty);
		int termStart = 0;
		for (int i = 0; i <= inner.Length; i++)
		{
			if (i == inner.Length || (i > termStart && (inner[i] == '+' || inner[i] == '-')))
			{
				AddTerm(arg, inner.Substring(termStart, i - termStart), line);
				termStart = i;
			}
		}
		return arg;
	}

	private static void AddTerm(Arg arg, string term, string line)
	{
		bool negative = term.StartsWith("-", StringComparison.Ordinal);
		if (term.StartsWith("+", StringComparison.Ordinal) || negative)
		{
			term = term.Substring(1);
		}
		int star = term.IndexOf('*');
		if (star >= 0)
		{
			if (!TryParseRegister(term.Substring(0, star), out Register2 index))
			{
				throw new StatusCodeException(-1, "Bad index register in: " + line);
			}
			arg.Index = index;
			arg.Scale = (int)ParseNumber(term.Substring(star + 1), line);
		}
		else if (TryParseRegister(term, out Register2 register))
		{
			if (arg.Base == Register2.None)
			{
				arg.Base = register;
			}
			else
			{
				arg.Index = register;
			}
		}
		else
		{
			long value = ParseNumber(term, line);
			arg.Displacement += negative ? -value : value;
		}
	}

	private static bool TryParseRegister(string text, out Register2 register)
	{
		register = Register2.None;
		if (text.Length == 0 || char.IsDigit(text[0]) || !Enum.TryParse(text, true, out register))
		{
			return false;
		}
		return register != Register2.None && Enum.IsDefined(typeof(Register2), register);
	}

	private static long ParseNumber(string text, string line)
	{
		string digits = text.Trim();
		bool negative = digits.StartsWith("-", StringComparison.Ordinal);
		if (negative)
		{
			digits = digits.Substring(1);
		}
		bool parsed;
		ulong value;
		if (digits.StartsWith("#", StringComparison.Ordinal))
		{
			parsed = ulong.TryParse(digits.Substring(1), NumberStyles.None, CultureInfo.InvariantCulture, out value);
		}
		else
		{
			if (digits.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
			{
				digits = digits.Substring(2);
			}
			else if (digits.StartsWith("$", StringComparison.Ordinal))
			{
				digits = digits.Substring(1);
			}
			parsed = ulong.TryParse(digits, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value);
		}
		if (!parsed)
		{
			throw new StatusCodeException(-1, "Bad number '" + text + "' in: " + line);
		}
		long result = unchecked((long)value);
		return negative ? -result : result;
	}

	/// <summary>
	/// A branch form whose target is narrower than the instruction pointer (a 16-bit target in
	/// 32- or 64-bit code, a 32-bit one in 64-bit code) would cut the address, so it is never taken.
	/// </summary>
	private static bool HasNarrowBranch(OpCodeInfo form, int bitness)
	{
		for (int i = 0; i < form.OpCount; i++)
		{
			switch (form.GetOpKind(i))
			{
				case OpCodeOperandKind.br16_1:
				case OpCodeOperandKind.br16_2:
					return true;
				case OpCodeOperandKind.br32_1:
				case OpCodeOperandKind.br32_4:
					if (bitness == 64)
					{
						return true;
					}
					break;
			}
		}
		return false;
	}

	private static bool HasShortOperand(OpCodeInfo form)
	{
		for (int i = 0; i < form.OpCount; i++)
		{
			switch (form.GetOpKind(i))
			{
				case OpCodeOperandKind.br16_1:
				case OpCodeOperandKind.br32_1:
				case OpCodeOperandKind.br64_1:
				case OpCodeOperandKind.imm8sex16:
				case OpCodeOperandKind.imm8sex32:
				case OpCodeOperandKind.imm8sex64:
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Fills an instruction of this form from the operands, or returns false when an operand can't
	/// stand where the form has it (a number too large for the immediate, memory of another size,
	/// a register where the form takes memory only). Register classes are left to the encoder.
	/// </summary>
	private static bool TryBuild(OpCodeInfo form, Arg[] args, List<string> words, int bitness, AssemblerOptions2 options, out CodeWriter2 instruction)
	{
		instruction = default;
		instruction.Code = form.Code;
		for (int i = 0; i < args.Length; i++)
		{
			OpCodeOperandKind kind = form.GetOpKind(i);
			string name = kind.ToString();
			Arg arg = args[i];
			bool takesMemory = name == "mem" || name.StartsWith("mem_", StringComparison.Ordinal) || name.Contains("_or_mem") || name == "sibmem";
			bool takesNumber = name.StartsWith("imm", StringComparison.Ordinal) || (name.StartsWith("br", StringComparison.Ordinal) && !name.StartsWith("brdisp", StringComparison.Ordinal));
			bool takesRegister = !takesNumber && !name.StartsWith("farbr", StringComparison.Ordinal) && !name.StartsWith("xbegin", StringComparison.Ordinal)
				&& !name.StartsWith("brdisp", StringComparison.Ordinal) && (!takesMemory || name.Contains("_or_mem"));
			switch (arg.Kind)
			{
				case ArgKind.Register:
					if (!takesRegister)
					{
						return false;
					}
					instruction.SetOpKind(i, OperandKind2.Register);
					instruction.SetOpRegister(i, arg.Register);
					break;
				case ArgKind.Memory:
					if (!takesMemory)
					{
						return false;
					}
					if (arg.Size != 0 && Iced.Intel.MemorySizeExtensions.GetSize(form.MemorySize) != arg.Size)
					{
						return false;
					}
					instruction.SetOpKind(i, OperandKind2.Memory);
					Register2 memoryBase = arg.Base;
					if (bitness == 64 && memoryBase == Register2.None && arg.Index == Register2.None && kind != OpCodeOperandKind.mem_offs
						&& arg.Segment == Register2.None && (arg.Displacement < int.MinValue || arg.Displacement > int.MaxValue))
					{
						// A bare address in 64-bit code beyond the reach of a 32-bit displacement is
						// reached relative to the next instruction.
						memoryBase = Register2.RIP;
					}
					instruction.MemoryBase = memoryBase;
					instruction.MemoryIndex = arg.Index;
					instruction.MemoryIndexScale = arg.Index == Register2.None ? 1 : arg.Scale;
					instruction.MemoryDisplacement64 = unchecked((ulong)arg.Displacement);
					if (memoryBase == Register2.RIP || kind == OpCodeOperandKind.mem_offs || (memoryBase == Register2.None && arg.Index == Register2.None))
					{
						instruction.MemoryDisplSize = bitness / 8;
					}
					else if (arg.Displacement != 0)
					{
						instruction.MemoryDisplSize = options == AssemblerOptions2.ShortEncoding ? bitness / 8 : 1;
					}
					instruction.SegmentPrefix = arg.Segment;
					break;
				default:
					if (!takesNumber || !TrySetNumber(ref instruction, i, kind, arg.Number))
					{
						return false;
					}
					break;
			}
		}
		for (int i = 0; i < words.Count - 1; i++)
		{
			switch (words[i].ToLowerInvariant())
			{
				case "lock":
					instruction.HasLockPrefix = true;
					break;
				case "rep":
				case "repe":
				case "repz":
					instruction.HasRepePrefix = true;
					break;
				default:
					instruction.HasRepnePrefix = true;
					break;
			}
		}
		return true;
	}

	private static bool TrySetNumber(ref CodeWriter2 instruction, int operand, OpCodeOperandKind kind, long value)
	{
		switch (kind)
		{
			case OpCodeOperandKind.br16_1:
			case OpCodeOperandKind.br16_2:
				instruction.SetOpKind(operand, OperandKind2.NearBranch16);
				instruction.NearBranch16 = unchecked((ushort)value);
				return true;
			case OpCodeOperandKind.br32_1:
			case OpCodeOperandKind.br32_4:
				instruction.SetOpKind(operand, OperandKind2.NearBranch32);
				instruction.NearBranch32 = unchecked((uint)value);
				return true;
			case OpCodeOperandKind.br64_1:
			case OpCodeOperandKind.br64_4:
				instruction.SetOpKind(operand, OperandKind2.NearBranch64);
				instruction.NearBranch64 = unchecked((ulong)value);
				return true;
			case OpCodeOperandKind.imm8_const_1:
				if (value != 1)
				{
					return false;
				}
				instruction.SetOpKind(operand, OperandKind2.Immediate8);
				instruction.Immediate8 = 1;
				return true;
			case OpCodeOperandKind.imm8:
				if (value < sbyte.MinValue || value > byte.MaxValue)
				{
					return false;
				}
				instruction.SetOpKind(operand, operand == 0 || instruction.GetOpKind(operand - 1) != OperandKind2.Immediate8 ? OperandKind2.Immediate8 : OperandKind2.Immediate8_2nd);
				if (instruction.GetOpKind(operand) == OperandKind2.Immediate8)
				{
					instruction.Immediate8 = unchecked((byte)value);
				}
				else
				{
					instruction.Immediate8_2nd = unchecked((byte)value);
				}
				return true;
			case OpCodeOperandKind.imm8sex16:
			case OpCodeOperandKind.imm8sex32:
			case OpCodeOperandKind.imm8sex64:
				if (value < sbyte.MinValue || value > sbyte.MaxValue)
				{
					return false;
				}
				instruction.SetOpKind(operand, kind == OpCodeOperandKind.imm8sex16 ? OperandKind2.Immediate8to16 : kind == OpCodeOperandKind.imm8sex32 ? OperandKind2.Immediate8to32 : OperandKind2.Immediate8to64);
				instruction.Immediate8 = unchecked((byte)value);
				return true;
			case OpCodeOperandKind.imm16:
				if (value < short.MinValue || value > ushort.MaxValue)
				{
					return false;
				}
				instruction.SetOpKind(operand, OperandKind2.Immediate16);
				instruction.Immediate16 = unchecked((ushort)value);
				return true;
			case OpCodeOperandKind.imm32:
				if (value < int.MinValue || value > uint.MaxValue)
				{
					return false;
				}
				instruction.SetOpKind(operand, OperandKind2.Immediate32);
				instruction.Immediate32 = unchecked((uint)value);
				return true;
			case OpCodeOperandKind.imm32sex64:
				if (value < int.MinValue || value > int.MaxValue)
				{
					return false;
				}
				instruction.SetOpKind(operand, OperandKind2.Immediate32to64);
				instruction.Immediate32 = unchecked((uint)value);
				return true;
			case OpCodeOperandKind.imm64:
				instruction.SetOpKind(operand, OperandKind2.Immediate64);
				instruction.Immediate64 = unchecked((ulong)value);
				return true;
			default:
				return false;
		}
	}
}
