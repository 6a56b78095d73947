/// <summary>
/// Decodes a two-operand r/m, reg form with one fixed code. Operand 0 is the rm register plus its
/// extension, offset from baseRegister, when mod is 3, and otherwise memory read from the
/// instruction. Operand 1 is always the reg register plus its extension, offset from the same base.
/// </summary>
internal sealed class RegisterMemoryEncoder2 : Encoder
{
    private readonly Register2 baseRegister;
    private readonly Operand code;

    public RegisterMemoryEncoder2(Register2 baseRegister, Operand code)
    {
        this.baseRegister = baseRegister;
        this.code = code;
    }

    public override void Encode(Instruction instruction, ref CodeWriter2 writer)
    {
        ref Instruction.InstructionState state = ref instruction.State;
        writer.SetCode(code);
        if (state.Mod == 3u)
        {
            writer.SetOp0Register((Register2)(state.Rm + state.ExtraBaseRegisterBase + (uint)baseRegister));
        }
        else
        {
            writer.SetOp0Kind(OperandKind2.Memory);
            instruction.ReadMemoryOperand(ref writer);
        }
        writer.SetOp1Register((Register2)(state.Reg + state.ExtraRegisterBase + (uint)baseRegister));
    }
}
