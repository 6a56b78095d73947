/// <summary>
/// Fills the implicit operands of a string instruction. Address size chooses the destination at ES
/// with DI, EDI or RDI and the source at a segment with SI, ESI or RSI, and operand size chooses
/// the code. No bytes are read, and any size other than 32 or 64 falls back to the 16-bit forms.
/// </summary>
internal sealed class StringOperandEncoder2 : TableEntry
{
    private readonly Operand _code16;
    private readonly Operand _code32;
    private readonly Operand _code64;

    public StringOperandEncoder2(Operand code16, Operand code32, Operand code64)
    {
        _code16 = code16;
        _code32 = code32;
        _code64 = code64;
    }

    public override void Encode(Instruction instruction, ref CodeWriter2 writer)
    {
        ref InstructionState state = ref instruction.State;
        if (state.AddressSize == OperandKind.Size64)
        {
            writer.SetOp0Kind(OperandKind2.MemoryESRDI);
            writer.SetOp1Kind(OperandKind2.MemorySegRSI);
        }
        else if (state.AddressSize == OperandKind.Size32)
        {
            writer.SetOp0Kind(OperandKind2.MemoryESEDI);
            writer.SetOp1Kind(OperandKind2.MemorySegESI);
        }
        else
        {
            writer.SetOp0Kind(OperandKind2.MemoryESDI);
            writer.SetOp1Kind(OperandKind2.MemorySegSI);
        }

        // Operand size is checked apart from address size, so 64-bit addressing with 32-bit
        // operands pairs RDI/RSI with _code32.
        if (state.OperandSize == OperandKind.Size32)
        {
            writer.SetCode(_code32);
            return;
        }

        if (state.OperandSize == OperandKind.Size64)
        {
            writer.SetCode(_code64);
            return;
        }

        writer.SetCode(_code16);
    }
}
