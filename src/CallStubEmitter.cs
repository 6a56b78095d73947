/// <summary>
/// Writes the stored code operand, then a register computed from the state's msz plus 173u. If msy
/// is 3, it then writes a register formed from mta, mtm and the base register. A flag overlap with
/// mrc calls msg before writing, as does any other msy value.
/// </summary>
internal sealed class CallStubEmitter : Encoder
{
	private readonly Register2 baseRegister;

	private readonly Operand code;

	public CallStubEmitter(Register2 baseRegister, Operand code)
	{
		this.baseRegister = baseRegister;
		this.code = code;
	}

	public override void Emit(Instruction instruction, ref CodeWriter2 writer)
	{
		ref Instruction.InstructionState state = ref instruction.mqz;
		if (((((int)(uint)state.mtg & 0x30) | (int)state.mtj | (int)state.mtk | (int)state.mtc | (int)state.mtl) & (int)instruction.mrc) != 0)
		{
			instruction.msg();
		}
		writer.aeez(code);
		writer.aejr((Register2)(state.msz + 173u));
		if (state.msy != 3u)
		{
			instruction.msg();
		}
		else
		{
			writer.aeju((Register2)(state.mta + state.mtm + (uint)baseRegister));
		}
	}
}
