/// <summary>
/// Decodes a ModRM instruction whose first operand is a register and whose second is a register or
/// memory. Encode marks the instruction invalid if masked Flags bits, VvvvInvalidCheck or OpMask
/// are set, writes _code, then builds operand 0 from Reg plus both extension bases, offset from
/// _register. With Mod 3, operand 1 is an Rm register from the same base, since _rmRegister always
/// equals _register; otherwise memory is read using _mode.
/// </summary>
internal sealed class RegMemEncoder : Encoder
{
    private readonly Register2 _register;
    private readonly Register2 _rmRegister;
    private readonly Operand _code;
    private readonly AddressingMode _mode;

    public RegMemEncoder(Register2 register, Operand code, AddressingMode mode)
    {
        _register = register;
        _rmRegister = register;
        _code = code;
        _mode = mode;
    }

    public override void Encode(Instruction instruction, ref CodeWriter2 writer)
    {
        ref InstructionState state = ref instruction.State;
        if (((((uint)state.Flags & 48) | state.VvvvInvalidCheck | state.OpMask) & instruction.InvalidCheckMask) != 0)
        {
            instruction.SetInvalid();
        }

        writer.SetCode(_code);
        writer.SetOp0Register((Register2)(state.Reg + state.ExtraRegisterBase + state.ExtraRegisterBaseEvex + (uint)_register));
        if (state.Mod == 3u)
        {
            writer.SetOp1Register((Register2)(state.Rm + state.ExtraBaseRegisterBaseEvex + (uint)_rmRegister));
            // The register form also rejects Flags bit 16 when InvalidCheckMask includes it.
            if (((uint)state.Flags & 16 & instruction.InvalidCheckMask) != 0)
            {
                instruction.SetInvalid();
            }
        }
        else
        {
            writer.SetOp1Kind(OperandKind2.Memory);
            instruction.ReadMemoryOperand(ref writer, _mode);
        }
    }
}
