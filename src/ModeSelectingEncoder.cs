/// <summary>
/// Picks the instruction code from the decoded operand size: code32 for 32-bit, code64 for 64-bit,
/// and code16 for any other size, so an unexpected size falls back to the 16-bit form. It sets no
/// operands.
/// </summary>
internal sealed class ModeSelectingEncoder : TableEntry
{
    private readonly Operand code16;
    private readonly Operand code32;
    private readonly Operand code64;

    public ModeSelectingEncoder(Operand code16, Operand code32, Operand code64)
    {
        this.code16 = code16;
        this.code32 = code32;
        this.code64 = code64;
    }

    public override void Encode(Instruction instruction, ref CodeWriter2 writer)
    {
        ref Instruction.InstructionState state = ref instruction.State;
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
