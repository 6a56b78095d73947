/// <summary>
/// Writes the operand, then two registers. When msy is 3 the first comes from mta plus mte;
/// otherwise a memory operand is written through mso and, for nonzero mode bits, msc. The second
/// always comes from msz plus mtc.
/// </summary>
internal sealed class SibEncoder : Encoder {
	private readonly Operand _operand;
	private readonly EncodingFlags _flags;

	public SibEncoder(Operand operand) {
		_operand = operand;
	}

	public SibEncoder(Operand operand, EncodingFlags flags) {
		_operand = operand;
		_flags = flags;
	}

	public override void EmitSibAddress(Instruction instruction, ref CodeWriter2 writer) {
		ref Instruction.InstructionState state = ref instruction.mqz;
		writer.aeez(_operand);
		uint index;
		if (state.msy == 3u) {
			index = state.mta + state.mte;
			if ((state.mtg & InstructionFlags.HasRex) != 0) {
				// With HasRex, values from 4 up skip four slots before the +1, e.g. 5 is written
				// as 10.
				if (index >= 4u) {
					index += 4u;
				}
			}
			writer.aejr((Register2)(index + 1u));
		} else {
			writer.aegh(OperandKind2.Memory);
			instruction.mso(ref writer);
			if ((_flags & EncodingFlags.ModeMask) != 0) {
				instruction.msc(ref writer, _flags);
			}
			state.mtg |= (InstructionFlags)(((uint)_flags & 8u) << 10);
		}
		index = state.msz + state.mtc;
		if ((state.mtg & InstructionFlags.HasRex) != 0 && index >= 4u) {
			index += 4u;
		}
		writer.aeju((Register2)(index + 1u));
	}
}
