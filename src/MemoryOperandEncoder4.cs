/// <summary>
///     Sets a register operand from the reg field and a memory operand; a register form is invalid.
/// </summary>
internal sealed class MemoryOperandEncoder4 : Encoder
{
    private readonly Register2 baseRegister;

    private readonly Operand code;

    private readonly AddressingMode addressingMode;

    public MemoryOperandEncoder4(Register2 baseRegister, Operand code, AddressingMode addressingMode)
    {
        this.baseRegister = baseRegister;
        this.code = code;
        this.addressingMode = addressingMode;
    }

    /// <inheritdoc />
    public override void Encode(Instruction opcodeContext, ref CodeWriter2 writer)
    {
        ref var state = ref opcodeContext.State;

        // Selected flag bits, the invalid-check bits and a mask register are ORed together, and
        // any of them left by the per-context mask invalidates the instruction. Decoding still
        // carries on so the operands get filled.
        if ((((uint)state.Flags & 48u | state.InvalidCheck | state.MaskRegister) & opcodeContext.InvalidCheckMask) != 0)
            opcodeContext.SetInvalid();

        writer.SetCode(code);
        // Both extension bases are added, so with Reg 3, ExtraRegisterBase 8 and
        // ExtraRegisterBaseEvex 16 the register is 27 past baseRegister.
        writer.SetOp0Register((Register2)(state.Reg + state.ExtraRegisterBase + state.ExtraRegisterBaseEvex +
                                          (uint)baseRegister));

        // A register rm form has no meaning for this opcode, so it is marked invalid and the
        // memory operand is never read.
        if (state.Mod == 3)
        {
            opcodeContext.SetInvalid();
            return;
        }

        writer.SetOp1Kind(OperandKind2.Memory);
        // The fixed addressing mode given to the constructor controls how the memory reader
        // interprets the operand.
        opcodeContext.ReadMemoryOperand(ref writer, addressingMode);
    }
}
