internal sealed class MemoryOperandEmitter3 : Encoder
{
    private readonly Register2 _baseRegister;
    private readonly Operand _operand;

    public MemoryOperandEmitter3(Register2 baseRegister, Operand operand)
    {
        _baseRegister = baseRegister;
        _operand = operand;
    }

    public override void EmitMemoryOperand(Instruction instruction, ref CodeWriter2 writer)
    {
        ref Instruction.InstructionState state = ref instruction.State;
        writer.SetCode(_operand);
        if (state.AddressSize == OperandKind.Size64)
        {
            writer.SetOp0Kind(OperandKind2.MemorySegRDI);
        }
        else if (state.AddressSize == OperandKind.Size32)
        {
            writer.SetOp0Kind(OperandKind2.MemorySegEDI);
        }
        else
        {
            writer.SetOp0Kind(OperandKind2.MemorySegDI);
        }
        writer.SetOp1Register((Register2)(state.Reg + state.ExtraRegisterBase + (uint)_baseRegister));
        if (state.Mod == 3u)
        {
            writer.SetOp2Register((Register2)(state.Rm + state.ExtraBaseRegisterBase + (uint)_baseRegister));
            return;
        }
        instruction.SetInvalidInstruction();
    }
}
