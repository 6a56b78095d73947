internal sealed class SegmentOperandEmitter2 : TableEntry
{
    private readonly Operand _defaultOperand;
    private readonly Operand _overrideOperand;

    public SegmentOperandEmitter2(Operand defaultOperand, Operand overrideOperand)
    {
        _defaultOperand = defaultOperand;
        _overrideOperand = overrideOperand;
    }

    public override void Emit(Instruction instruction, ref CodeWriter2 writer)
    {
        ref Instruction.InstructionState state = ref instruction.State;
        if (state.AddressSize == OperandKind.Size64)
        {
            writer.SetOpKind(OperandKind2.MemorySegRSI);
        }
        else if (state.AddressSize == OperandKind.Size32)
        {
            writer.SetOpKind(OperandKind2.MemorySegESI);
        }
        else
        {
            writer.SetOpKind(OperandKind2.MemorySegSI);
        }
        if (state.OperandSizeOverride != 0)
        {
            writer.WriteOperand(_overrideOperand);
            writer.WriteRegister(Register2.DX);
            return;
        }
        writer.WriteOperand(_defaultOperand);
        writer.WriteRegister(Register2.DX);
    }
}
