/// <summary>
/// Decodes a three-operand form where W in 64-bit mode picks code64 with RAX as the r/m base, and
/// otherwise code32 with EAX. Operand 0 comes from reg plus its extension and operand 1 from vvvv,
/// both offset from the constructor's baseRegister. Operand 2 is a register from rm plus its
/// extension when mod is 3, and otherwise a memory operand read from the instruction.
/// </summary>
internal sealed class IndexedOperandEncoder2 : Encoder
{
    private readonly Register2 baseRegister;
    private readonly Operand code32;
    private readonly Operand code64;

    public IndexedOperandEncoder2(Register2 baseRegister, Operand code32, Operand code64)
    {
        this.baseRegister = baseRegister;
        this.code32 = code32;
        this.code64 = code64;
    }

    public override void Encode(Instruction instruction, ref CodeWriter2 writer)
    {
        ref Instruction.InstructionState state = ref instruction.State;
        Register2 rmBase;
        if (((uint)state.Flags & instruction.Is64BitModeAndW) != 0u)
        {
            writer.SetCode(code64);
            rmBase = Register2.RAX;
        }
        else
        {
            writer.SetCode(code32);
            rmBase = Register2.EAX;
        }
        writer.SetOp0Register((Register2)(state.Reg + state.ExtraRegisterBase + (uint)baseRegister));
        writer.SetOp1Register((Register2)(state.Vvvv + (uint)baseRegister));
        if (state.Mod == 3u)
        {
            writer.SetOp2Register((Register2)(state.Rm + state.ExtraBaseRegisterBase + (uint)rmBase));
            return;
        }
        writer.SetOp2Kind(OperandKind2.Memory);
        instruction.ReadMemoryOperand(ref writer);
    }
}
