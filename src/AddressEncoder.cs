/// <summary>
/// Decodes a two-operand form from the instruction's Mod, Reg and Rm fields. The first register is
/// Reg plus ExtraRegisterBase, offset from baseRegister. The second operand is a register derived
/// from Rm when Mod is 3, and otherwise a memory operand read from the instruction.
/// </summary>
internal sealed class AddressEncoder : Encoder
{
    private readonly Register2 baseRegister;
    private readonly Operand operand;

    public AddressEncoder(Register2 baseRegister, Operand operand)
    {
        this.baseRegister = baseRegister;
        this.operand = operand;
    }

    public override void Encode(Instruction instruction, ref CodeWriter2 writer)
    {
        ref Instruction.InstructionState state = ref instruction.State;
        writer.SetOperand(operand);
        writer.SetRegister0((Register2)(state.Reg + state.ExtraRegisterBase + (uint)baseRegister));
        if (state.Mod == 3u)
        {
            writer.SetRegister1((Register2)(state.Rm + 225u));
            return;
        }
        writer.SetOp1Kind(OperandKind2.Memory);
        instruction.ReadMemoryOperand(ref writer);
    }
}
