/// <summary>
///     Sets a register operand from the reg field and a register or memory operand from the rm field.
/// </summary>
internal sealed class RegisterOperandEncoder4 : Encoder
{
    private readonly Register2 baseRegister;

    private readonly Operand code32;

    private readonly Operand code64;

    public RegisterOperandEncoder4(Register2 baseRegister, Operand code32, Operand code64)
    {
        this.baseRegister = baseRegister;
        this.code32 = code32;
        this.code64 = code64;
    }

    /// <inheritdoc />
    public override void Encode(Instruction opcodeContext, ref CodeWriter2 writer)
    {
        ref var state = ref opcodeContext.State;

        Register2 gprBase;
        // Any operand size other than 64 bits, 16 included, takes the 32-bit code and the
        // EAX-based register row.
        if (state.OperandSize != OperandKind.Size64)
        {
            writer.SetCode(code32);
            gprBase = Register2.EAX;
        }
        else
        {
            writer.SetCode(code64);
            gprBase = Register2.RAX;
        }

        // The reg field plus its extension counts up from baseRegister; for example, Reg 2 with
        // ExtraRegisterBase 8 gives the register ten past baseRegister.
        writer.SetOp0Register((Register2)(state.Reg + state.ExtraRegisterBase + (uint)baseRegister));
        // Mod 3 in the ModRM byte means rm names a register. It is offset from EAX or RAX,
        // matching the code chosen above.
        if (state.Mod == 3)
        {
            writer.SetOp1Register((Register2)(state.Rm + state.ExtraBaseRegisterBase + (uint)gprBase));
            return;
        }

        // Any other Mod value means rm describes an address, so the memory reader consumes the
        // addressing bytes.
        writer.SetOp1Kind(OperandKind2.Memory);
        opcodeContext.ReadMemoryOperand(ref writer);
    }
}
