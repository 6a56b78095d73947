/// <summary>
/// Sets the two implicit string-instruction memory operands and then the code. Address size picks
/// the index registers: 64-bit gives segment:RSI and ES:RDI, 32-bit gives ESI and EDI, and any
/// other size gives SI and DI. Operand size then picks code32, code64 or, for any other size,
/// code16. The two choices are independent, so for example 32-bit addressing with 64-bit operands
/// yields ESI and EDI with code64.
/// </summary>
internal sealed class StringOperationEncoder : TableEntry
{
    private readonly Operand code16;
    private readonly Operand code32;
    private readonly Operand code64;

    public StringOperationEncoder(Operand code16, Operand code32, Operand code64)
    {
        this.code16 = code16;
        this.code32 = code32;
        this.code64 = code64;
    }

    public override void Encode(Instruction instruction, ref CodeWriter2 writer)
    {
        ref Instruction.InstructionState state = ref instruction.State;
        if (state.AddressSize == OperandKind.Size64)
        {
            writer.SetOp0Kind(OperandKind2.MemorySegRSI);
            writer.SetOp1Kind(OperandKind2.MemoryESRDI);
        }
        else if (state.AddressSize == OperandKind.Size32)
        {
            writer.SetOp0Kind(OperandKind2.MemorySegESI);
            writer.SetOp1Kind(OperandKind2.MemoryESEDI);
        }
        else
        {
            writer.SetOp0Kind(OperandKind2.MemorySegSI);
            writer.SetOp1Kind(OperandKind2.MemoryESDI);
        }
        if (state.OperandSize == OperandKind.Size32)
        {
            writer.SetCode(code32);
            return;
        }
        if (state.OperandSize == OperandKind.Size64)
        {
            writer.SetCode(code64);
            return;
        }
        writer.SetCode(code16);
    }
}
