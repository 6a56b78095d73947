/// <summary>
/// Decodes an instruction whose first operand is a general-purpose register or memory and whose
/// second is an XMM register. After the shared invalid check, one width test picks the code, the
/// addressing mode and the register base together, so the three always agree.
/// </summary>
internal sealed class AccumulatorEncoder : Encoder
{
    private readonly Operand _code32;
    private readonly Operand _code64;
    private readonly AddressingMode _mode32;
    private readonly AddressingMode _mode64;

    public AccumulatorEncoder(Operand code32, Operand code64, AddressingMode mode32, AddressingMode mode64)
    {
        _code32 = code32;
        _code64 = code64;
        _mode32 = mode32;
        _mode64 = mode64;
    }

    public override void Encode(Instruction instruction, ref CodeWriter2 writer)
    {
        ref InstructionState state = ref instruction.State;
        if (((((uint)state.Flags & 48) | state.VvvvInvalidCheck | state.OpMask) & instruction.InvalidCheckMask) != 0)
        {
            instruction.SetInvalid();
        }

        Register2 baseRegister;
        AddressingMode mode;
        // Any Flags bit in WideOperandMask selects the 64-bit form; otherwise the 32-bit form is
        // used, and there is no 16-bit form.
        if (((uint)state.Flags & instruction.WideOperandMask) != 0u)
        {
            writer.SetCode(_code64);
            mode = _mode64;
            baseRegister = Register2.RAX;
        }
        else
        {
            writer.SetCode(_code32);
            mode = _mode32;
            baseRegister = Register2.EAX;
        }

        if (state.Mod == 3u)
        {
            writer.SetOp0Register((Register2)(state.Rm + state.ExtraBaseRegisterBase + (uint)baseRegister));
        }
        else
        {
            writer.SetOp0Kind(OperandKind2.Memory);
            instruction.ReadMemoryOperand(ref writer, mode);
        }

        // The XMM operand does not depend on the width: Reg plus both extension bases counts from
        // XMM0, so Reg 1 with extension 8 gives the register nine places after XMM0.
        writer.SetOp1Register((Register2)(state.Reg + state.ExtraRegisterBase + state.ExtraRegisterBaseEvex + (uint)Register2.XMM0));
    }
}

internal sealed class AccumulatorEncoder5 : TableEntry
{
    private readonly Operand operand;
    public AccumulatorEncoder5(Operand operand) { this.operand = operand; }
    public override void Encode(Instruction instruction, ref CodeWriter2 writer)
    {
        // The operands are fixed whatever the instruction holds: DX goes in slot 0 and AL in slot
        // 1.
        writer.SetOperand(operand);
        writer.SetRegister0(Register2.DX);
        writer.SetRegister1(Register2.AL);
    }
}
