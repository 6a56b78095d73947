/// <summary>
/// Writes an instruction's operand body, choosing between two operand and flag sets by the
/// Alternate bit in the instruction's state. It writes the chosen operand first; if the state's
/// Mode equals 3, it marks the instruction unsupported and stops. Otherwise it writes the Memory
/// kind and the memory operand, adds an encoding only when the chosen flags have PrefixMask bits,
/// and ORs the Lock bit, shifted left by 10, into the state. The state is taken by ref, so that
/// change lands in the instruction. The two-argument constructor leaves both flag sets zero, which
/// means no encoding and no lock.
/// </summary>
internal sealed class SectionWriter : Encoder
{
	private readonly Operand primaryOperand;
	private readonly Operand alternateOperand;
	private readonly EncodingFlags primaryFlags;
	private readonly EncodingFlags alternateFlags;

	public SectionWriter(Operand primaryOperand, Operand alternateOperand)
	{
		this.primaryOperand = primaryOperand;
		this.alternateOperand = alternateOperand;
	}

	public SectionWriter(Operand primaryOperand, Operand alternateOperand, EncodingFlags primaryFlags, EncodingFlags alternateFlags)
	{
		this.primaryOperand = primaryOperand;
		this.alternateOperand = alternateOperand;
		this.primaryFlags = primaryFlags;
		this.alternateFlags = alternateFlags;
	}

	public override void WriteBody(Instruction instruction, ref CodeWriter2 writer)
	{
		ref Instruction.InstructionState state = ref instruction.State;
		var useAlternate = (state.Flags & InstructionFlags.Alternate) != 0;

		writer.WriteOperand(useAlternate ? alternateOperand : primaryOperand);

		if (state.Mode == 3u)
		{
			instruction.MarkUnsupported();
			return;
		}

		writer.WriteKind(OperandKind2.Memory);

		var encodingFlags = useAlternate ? alternateFlags : primaryFlags;

		instruction.WriteMemoryOperand(ref writer);
		if ((encodingFlags & EncodingFlags.PrefixMask) != 0)
		{
			instruction.WriteEncoding(ref writer, encodingFlags);
		}

		state.Flags |= (InstructionFlags)((uint)(encodingFlags & EncodingFlags.Lock) << 10);
	}
}
