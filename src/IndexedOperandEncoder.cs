/// <summary>
///     Sets a register or memory operand from the rm field, a register operand from the reg field and an 8-bit immediate.
/// </summary>
internal sealed class IndexedOperandEncoder : Encoder
{
    private readonly Register2 baseRegister;

    private readonly Operand code32;

    private readonly Operand code64;

    private readonly AddressingMode addressingMode32;

    private readonly AddressingMode addressingMode64;

    public IndexedOperandEncoder(Register2 baseRegister, Operand code32, Operand code64,
        AddressingMode addressingMode32, AddressingMode addressingMode64)
    {
        this.baseRegister = baseRegister;
        this.code32 = code32;
        this.code64 = code64;
        this.addressingMode32 = addressingMode32;
        this.addressingMode64 = addressingMode64;
    }

    /// <inheritdoc />
    public override void Encode(Instruction opcodeContext, ref CodeWriter2 writer)
    {
        ref var state = ref opcodeContext.State;

        // Same validity test as the memory-only form. Failing it marks the instruction invalid but
        // does not stop operand decoding.
        if ((((uint)state.Flags & 48u | state.InvalidCheck | state.MaskRegister) & opcodeContext.InvalidCheckMask) != 0)
            opcodeContext.SetInvalid();

        Register2 gprBase;
        // A set width flag bit selects the 64-bit code and the RAX row, while a clear bit selects
        // the 32-bit code and EAX. The same test later picks the addressing mode.
        if (((uint)state.Flags & opcodeContext.WideMask) != 0)
        {
            writer.SetCode(code64);
            gprBase = Register2.RAX;
        }
        else
        {
            writer.SetCode(code32);
            gprBase = Register2.EAX;
        }

        // Here rm fills operand 0 and reg fills operand 1, the reverse of the other encoders, so
        // operand order follows the instruction's destination.
        if (state.Mod == 3)
        {
            writer.SetOp0Register((Register2)(state.Rm + state.ExtraBaseRegisterBase + (uint)gprBase));
        }
        else
        {
            writer.SetOp0Kind(OperandKind2.Memory);
            // The width test is repeated so the memory operand is read with the addressing mode
            // that matches the code chosen above.
            if (((uint)state.Flags & opcodeContext.WideMask) != 0)
                opcodeContext.ReadMemoryOperand(ref writer, addressingMode64);
            else
                opcodeContext.ReadMemoryOperand(ref writer, addressingMode32);
        }

        // This is built like the reg operand elsewhere, counting from baseRegister with both
        // extension bases added.
        writer.SetOp1Register((Register2)(state.Reg + state.ExtraRegisterBase + state.ExtraRegisterBaseEvex +
                                          (uint)baseRegister));
        writer.SetOp2Kind(OperandKind2.Immediate8);
        // The immediate byte is read only after any memory operand bytes, matching the order in
        // the instruction stream.
        writer.SetImmediate8(opcodeContext.ReadByte());
    }
}
