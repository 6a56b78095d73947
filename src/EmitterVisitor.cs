/// <summary>
/// Encodes an instruction's register operands. It picks the wide or narrow operand by the
/// instruction's Wide flag, writes a base register derived from the state, and writes an index
/// register only for operand kind 3. For any other kind it invalidates the instruction.
/// </summary>
internal sealed class EmitterVisitor : Encoder
{
    private readonly Register2 indexBase;
    private readonly Operand narrowOperand;
    private readonly Operand wideOperand;

    public EmitterVisitor(Register2 indexBase, Operand narrowOperand, Operand wideOperand)
    {
        this.indexBase = indexBase;
        this.narrowOperand = narrowOperand;
        this.wideOperand = wideOperand;
    }

    public override void EmitEntry(Instruction instruction, ref CodeWriter2 writer)
    {
        ref Instruction.InstructionState state = ref instruction.State;

        if ((state.Flags & InstructionFlags.Wide) != 0)
            writer.WriteOperand(wideOperand);
        else
            writer.WriteOperand(narrowOperand);

        // The base register is the state register plus its offset, shifted by a fixed amount that
        // differs between the wide and narrow forms.
        if ((state.Flags & InstructionFlags.Wide) != 0)
            writer.WriteBase((Register2)(int)(state.Register + state.RegisterOffset + 53u));
        else
            writer.WriteBase((Register2)(int)(state.Register + state.RegisterOffset + 37u));

        // The index register is computed relative to indexBase. For other kinds the instruction is
        // invalidated after the operand and base have already been written.
        if (state.OperandKind == 3u)
        {
            writer.WriteIndex((Register2)(int)(state.IndexRegister + state.IndexOffset + (uint)(int)indexBase));
            return;
        }

        instruction.Invalidate();
    }
}
