/// <summary>
///     Picks the code by the processor mode and the operand size.
/// </summary>
internal sealed class SourceOperandEncoder : TableEntry
{
    private readonly Operand code16;

    private readonly Operand code32;

    private readonly Operand code64;

    public SourceOperandEncoder(Operand code16, Operand code32, Operand code64)
    {
        this.code16 = code16;
        this.code32 = code32;
        this.code64 = code64;
    }

    /// <inheritdoc />
    public override void Encode(Instruction opcodeContext, ref CodeWriter2 writer)
    {
        if (opcodeContext.Is64BitMode)
        {
            if (opcodeContext.State.OperandSize != OperandKind.Size16)
            {
                writer.SetCode(code64);
                return;
            }

            writer.SetCode(code16);
            return;
        }

        if (opcodeContext.State.OperandSize == OperandKind.Size32)
        {
            writer.SetCode(code32);
            return;
        }

        writer.SetCode(code16);
    }
}
