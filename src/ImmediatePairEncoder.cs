/// <summary>
/// Decodes a register-to-register form followed by two immediate bytes, building both registers
/// from Reg and Rm offset from the same _baseRegister.
/// </summary>
internal sealed class ImmediatePairEncoder : Encoder
{
    private readonly Register2 _baseRegister;
    private readonly Operand _code;

    public ImmediatePairEncoder(Register2 baseRegister, Operand code)
    {
        _baseRegister = baseRegister;
        _code = code;
    }

    public override void Encode(Instruction instruction, ref CodeWriter2 writer)
    {
        ref InstructionState state = ref instruction.State;
        writer.SetCode(_code);
        writer.SetOp0Register((Register2)(state.Reg + state.ExtraRegisterBase + (uint)_baseRegister));
        if (state.Mod == 3u)
        {
            writer.SetOp1Register((Register2)(state.Rm + state.ExtraBaseRegisterBase + (uint)_baseRegister));
        }
        else
        {
            // A memory form is marked invalid, yet both immediate bytes are still read, so the
            // number of bytes taken does not depend on Mod.
            instruction.SetInvalid();
        }

        writer.SetOp2Kind(OperandKind2.Immediate8);
        writer.SetImmediate8(instruction.ReadByte());
        writer.SetOp3Kind(OperandKind2.Immediate8_2nd);
        writer.SetImmediate8Second(instruction.ReadByte());
    }
}
