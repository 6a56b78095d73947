/// <summary>
/// Writes an instruction's register operands. A flag in state.mtg picks the 64-bit or 32-bit
/// operand and the RAX or EAX base. A second register based on _baseRegister is written only when
/// msy is 3; otherwise msg is called.
/// </summary>
internal sealed class RipRelativeEncoder : Encoder {
	private readonly Register2 _baseRegister;
	private readonly Operand _operand32;
	private readonly Operand _operand64;

	public RipRelativeEncoder(Register2 baseRegister, Operand operand32, Operand operand64) {
		_baseRegister = baseRegister;
		_operand32 = operand32;
		_operand64 = operand64;
	}

	public override void EmitRelativeAddress(Instruction instruction, ref CodeWriter2 writer) {
		ref Instruction.InstructionState state = ref instruction.mqz;
		if ((state.mtj & instruction.mrc) != 0u) {
			instruction.msg();
		}
		Register2 register;
		if (((uint)state.mtg & instruction.mrd) != 0u) {
			writer.aeez(_operand64);
			register = Register2.RAX;
		} else {
			writer.aeez(_operand32);
			register = Register2.EAX;
		}
		// The offsets add onto the base, e.g. msz 1 and mtc 8 from RAX give RAX plus 9.
		writer.aejr((Register2)(state.msz + state.mtc + (uint)register));
		if (state.msy == 3u) {
			writer.aeju((Register2)(state.mta + state.mte + (uint)_baseRegister));
			return;
		}
		instruction.msg();
	}
}
