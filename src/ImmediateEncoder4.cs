/// <summary>
/// Writes an operand chosen from the instruction's size state, then a 16-bit immediate from mru and
/// a second 8-bit immediate from mrt.
/// </summary>
internal sealed class ImmediateEncoder4 : TableEntry {
	private readonly Operand _defaultOperand;
	private readonly Operand _operand32;
	private readonly Operand _operand64;

	public ImmediateEncoder4(Operand defaultOperand, Operand operand32, Operand operand64) {
		_defaultOperand = defaultOperand;
		_operand32 = operand32;
		_operand64 = operand64;
	}

	public override void EmitOffsetOperand(Instruction instruction, ref CodeWriter2 writer) {
		ref Instruction.InstructionState state = ref instruction.mqz;
		// When mrk is set, any nonzero mto picks the 64-bit operand. Otherwise only Size32 picks
		// the 32-bit one, and every other case uses the default.
		if (instruction.mrk) {
			if (state.mto != 0) {
				writer.aeez(_operand64);
			} else {
				writer.aeez(_defaultOperand);
			}
		} else if (state.mto == OperandKind.Size32) {
			writer.aeez(_operand32);
		} else {
			writer.aeez(_defaultOperand);
		}
		writer.aegh(OperandKind2.Immediate16);
		writer.aeie(instruction.mru());
		writer.aegl(OperandKind2.Immediate8_2nd);
		writer.aeib(instruction.mrt());
	}
}
