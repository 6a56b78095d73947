/// <summary>
/// Decodes a three-operand form whose register width follows W in 64-bit mode: code64 with RAX as
/// base, otherwise code32 with EAX. That single base offsets all three registers: reg plus
/// extension for operand 0, vvvv for operand 1, and rm plus extension for operand 2 when mod is 3.
/// Any other mod value makes operand 2 a memory operand read from the instruction.
/// </summary>
internal sealed class WidthSelectingEncoder : Encoder
{
    private readonly Operand code32;
    private readonly Operand code64;

    public WidthSelectingEncoder(Operand code32, Operand code64)
    {
        this.code32 = code32;
        this.code64 = code64;
    }

    public override void Encode(Instruction instruction, ref CodeWriter2 writer)
    {
        ref Instruction.InstructionState state = ref instruction.State;
        Register2 baseRegister;
        if (((uint)state.Flags & instruction.Is64BitModeAndW) != 0u)
        {
            writer.SetCode(code64);
            baseRegister = Register2.RAX;
        }
        else
        {
            writer.SetCode(code32);
            baseRegister = Register2.EAX;
        }
        writer.SetOp0Register((Register2)(state.Reg + state.ExtraRegisterBase + (uint)baseRegister));
        writer.SetOp1Register((Register2)(state.Vvvv + (uint)baseRegister));
        if (state.Mod == 3u)
        {
            writer.SetOp2Register((Register2)(state.Rm + state.ExtraBaseRegisterBase + (uint)baseRegister));
            return;
        }
        writer.SetOp2Kind(OperandKind2.Memory);
        instruction.ReadMemoryOperand(ref writer);
    }
}
