/// <summary>
/// Picks the 16-, 32- or 64-bit operand code from the operand size, then decodes a reg operand and
/// an rm operand. Register numbers are a base plus an index: 21 for 16-bit, 37 for 32-bit and 53
/// for 64-bit. Reg adds ExtraRegisterBase, while rm adds ExtraBaseRegisterBase. For example, a
/// 32-bit instruction with Reg 2 and base 0 gives Register2 value 39. Any size other than 32 or 64
/// takes the 16-bit path. When Mod is not 3, the second operand becomes Memory and
/// ReadMemoryOperand fills it in.
/// </summary>
internal sealed class BodyWriter : Encoder
{
    private readonly Operand _operand16;
    private readonly Operand _operand32;
    private readonly Operand _operand64;

    public BodyWriter(Operand operand16, Operand operand32, Operand operand64)
    {
        _operand16 = operand16;
        _operand32 = operand32;
        _operand64 = operand64;
    }

    public override void WriteBody(Instruction instruction, ref CodeWriter2 writer)
    {
        ref InstructionState state = ref instruction.State;
        if (state.OperandSize == OperandKind.Size32)
        {
            writer.SetCode(_operand32);
            writer.SetOp0Register((Register2)(state.Reg + state.ExtraRegisterBase + 37u));
        }
        else if (state.OperandSize == OperandKind.Size64)
        {
            writer.SetCode(_operand64);
            writer.SetOp0Register((Register2)(state.Reg + state.ExtraRegisterBase + 53u));
        }
        else
        {
            writer.SetCode(_operand16);
            writer.SetOp0Register((Register2)(state.Reg + state.ExtraRegisterBase + 21u));
        }
        if (state.Mod == 3u)
        {
            uint index = state.Rm + state.ExtraBaseRegisterBase;
            if (state.OperandSize == OperandKind.Size32)
            {
                writer.SetOp1Register((Register2)(index + 37u));
                return;
            }
            if (state.OperandSize == OperandKind.Size64)
            {
                writer.SetOp1Register((Register2)(index + 53u));
                return;
            }
            writer.SetOp1Register((Register2)(index + 21u));
            return;
        }
        writer.SetOp1Kind(OperandKind2.Memory);
        instruction.ReadMemoryOperand(ref writer);
    }
}
