/// <summary>
/// Decodes two register operands from the same Register2 block at offset 173, with reg giving the
/// first and rm the second. The instruction is marked invalid if any extra register-base bits fall
/// under InvalidCheckMask, or if Mod is not 3 and the second operand is therefore not a register.
/// </summary>
internal sealed class HeaderWriter : Encoder
{
    private readonly Operand _operand;

    public HeaderWriter(Operand operand)
    {
        _operand = operand;
    }

    public override void WriteHeader(Instruction instruction, ref CodeWriter2 writer)
    {
        ref InstructionState state = ref instruction.State;
        if (((state.ExtraRegisterBaseEvex | state.ExtraRegisterBase) & instruction.InvalidCheckMask) != 0u)
        {
            instruction.SetInvalidInstruction();
        }
        writer.SetCode(_operand);
        writer.SetOp0Register((Register2)(state.Reg + 173u));
        if (state.Mod == 3u)
        {
            writer.SetOp1Register((Register2)(state.Rm + 173u));
            return;
        }
        instruction.SetInvalidInstruction();
    }
}
