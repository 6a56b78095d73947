/// <summary>
/// Maps an instruction's parsed state onto a CodeWriter2 by setting a code and its operands.
/// MemoryInstructionEncoder requires a memory form. ImmediateInstructionEncoder reads an 8-bit
/// immediate. PairInstructionEncoder chooses between a narrow and a wide code.
/// </summary>
internal sealed class MemoryInstructionEncoder : Encoder
{
	private readonly Register2 baseRegister;

	private readonly Operand operand;

	private readonly AddressingMode mode;

	public MemoryInstructionEncoder(Register2 baseRegister, Operand operand, AddressingMode mode)
	{
		this.baseRegister = baseRegister;
		this.operand = operand;
		this.mode = mode;
	}

	public override void Encode(Instruction instruction, ref CodeWriter2 writer)
	{
		ref Instruction.InstructionState state = ref instruction.State;
		// Mask 48 keeps bits 4 and 5 of Flags, which are combined with ExtraBits. Any overlap with
		// InvalidMask marks the instruction invalid, but encoding continues.
		if ((((int)(uint)state.Flags & 48 | (int)state.ExtraBits) & (int)instruction.InvalidMask) != 0)
		{
			instruction.MarkInvalid();
		}

		writer.SetCode(this.operand);
		// Registers are offsets from baseRegister. For example, RegisterBase 2, RegisterExtension
		// 8 and RegisterHigh 0 give baseRegister + 10.
		writer.SetOperand0Register((Register2)(int)(state.RegisterBase + state.RegisterExtension + state.RegisterHigh + (uint)(int)this.baseRegister));
		writer.SetOperand1Register((Register2)(int)(state.RmRegister + (uint)(int)this.baseRegister));
		// Mod 3 denotes a register operand, which this form rejects; the operands already set stay
		// written.
		if (state.Mod == 3u)
		{
			instruction.MarkInvalid();
			return;
		}

		writer.SetOperand2Kind(OperandKind2.Memory);
		instruction.WriteMemoryOperand(ref writer, this.mode);
	}
}

internal sealed class ImmediateInstructionEncoder : TableEntry
{
	private readonly Operand operand;

	private readonly Register2 register;

	public ImmediateInstructionEncoder(Operand operand, Register2 register)
	{
		this.operand = operand;
		this.register = register;
	}

	public override void Encode(Instruction instruction, ref CodeWriter2 writer)
	{
		writer.SetCode(this.operand);
		writer.SetImmediateKind(OperandKind2.Immediate8);
		// Consumes the next immediate byte of the instruction.
		writer.SetImmediate8(instruction.NextImmediate());
		writer.SetOperand1Register(this.register);
	}
}

internal sealed class PairInstructionEncoder : Encoder
{
	private readonly Register2 baseRegister;

	private readonly Operand narrowOperand;

	private readonly Operand wideOperand;

	public PairInstructionEncoder(Register2 baseRegister, Operand narrowOperand, Operand wideOperand)
	{
		this.baseRegister = baseRegister;
		this.narrowOperand = narrowOperand;
		this.wideOperand = wideOperand;
	}

	public override void Encode(Instruction instruction, ref CodeWriter2 writer)
	{
		ref Instruction.InstructionState state = ref instruction.State;
		if ((state.InvalidBits & instruction.InvalidMask) != 0u)
		{
			instruction.MarkInvalid();
		}

		// A set WideMask bit selects the wide code, with registers counted from 53; otherwise the
		// narrow code is used, with registers counted from 37.
		if (((uint)state.Flags & instruction.WideMask) != 0u)
		{
			writer.SetCode(this.wideOperand);
			writer.SetOperand0Register((Register2)(int)(state.RegisterBase + state.RegisterExtension + 53u));
		}
		else
		{
			writer.SetCode(this.narrowOperand);
			writer.SetOperand0Register((Register2)(int)(state.RegisterBase + state.RegisterExtension + 37u));
		}

		// With mod 3 the second operand is a register relative to baseRegister; any other mod
		// reads a memory operand.
		if (state.Mod == 3u)
		{
			writer.SetOperand1Register((Register2)(int)(state.RmBase + state.RmExtension + (uint)(int)this.baseRegister));
			return;
		}

		writer.SetOperand1Kind(OperandKind2.Memory);
		instruction.WriteMemoryOperand(ref writer);
	}
}
