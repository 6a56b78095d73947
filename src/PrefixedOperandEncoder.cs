/// <summary>
/// Decodes a reg, r/m, imm8 form. When the vvvv field fails the invalid-check mask the instruction
/// is marked invalid, but operand decoding still continues. W in 64-bit mode picks code64 and
/// otherwise code32, and the one-code constructor uses the same code for both. Operand 0 is reg
/// plus extension and operand 1 is rm plus extension when mod is 3, both from the same base; other
/// mod values make operand 1 memory. The immediate byte is read only after any memory operand has
/// been read.
/// </summary>
internal sealed class PrefixedOperandEncoder : Encoder
{
    private readonly Register2 regBase;
    private readonly Register2 rmBase;
    private readonly Operand code32;
    private readonly Operand code64;

    public PrefixedOperandEncoder(Register2 baseRegister, Operand code)
    {
        regBase = baseRegister;
        rmBase = baseRegister;
        code32 = code;
        code64 = code;
    }

    public PrefixedOperandEncoder(Register2 baseRegister, Operand code32, Operand code64)
    {
        regBase = baseRegister;
        rmBase = baseRegister;
        this.code32 = code32;
        this.code64 = code64;
    }

    public override void Encode(Instruction instruction, ref CodeWriter2 writer)
    {
        ref Instruction.InstructionState state = ref instruction.State;
        if ((state.VvvvInvalidCheck & instruction.InvalidCheckMask) != 0u)
        {
            instruction.SetInvalid();
        }
        if (((uint)state.Flags & instruction.Is64BitModeAndW) != 0u)
        {
            writer.SetCode(code64);
        }
        else
        {
            writer.SetCode(code32);
        }
        writer.SetOp0Register((Register2)(state.Reg + state.ExtraRegisterBase + (uint)regBase));
        if (state.Mod == 3u)
        {
            writer.SetOp1Register((Register2)(state.Rm + state.ExtraBaseRegisterBase + (uint)rmBase));
        }
        else
        {
            writer.SetOp1Kind(OperandKind2.Memory);
            instruction.ReadMemoryOperand(ref writer);
        }
        writer.SetOp2Kind(OperandKind2.Immediate8);
        writer.SetImmediate8(instruction.ReadByte());
    }
}
