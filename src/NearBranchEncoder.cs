/// <summary>
/// Turns a one-byte signed displacement into an absolute near-branch target and marks the
/// instruction as a short branch. In 64-bit mode the target is 64-bit unless the Amd option is set
/// and OperandSize is zero, which gives a 16-bit target. Outside 64-bit mode, a nonzero OperandSize
/// gives a 32-bit target and zero gives a 16-bit one.
/// </summary>
internal sealed class NearBranchEncoder : TableEntry
{
    private readonly Operand operand16;
    private readonly Operand operand32;
    private readonly Operand operand64;

    public NearBranchEncoder(Operand operand16, Operand operand32, Operand operand64)
    {
        this.operand16 = operand16;
        this.operand32 = operand32;
        this.operand64 = operand64;
    }

    public override void Encode(Instruction instruction, ref CodeWriter2 writer)
    {
        ref Instruction.InstructionState state = ref instruction.State;
        state.Flags |= InstructionFlags.ShortBranch;
        if (instruction.Is64BitMode)
        {
            if ((instruction.Options & EmitFlags.Amd) == 0 || state.OperandSize != 0)
            {
                writer.SetOperand(operand64);
                writer.SetOperandKind(OperandKind2.NearBranch64);
                // The byte is sign-extended before widening, so 0xFE adds -2: with pointer 0x1000
                // the ulong sum wraps to 0xFFE.
                writer.SetNearBranch64((ulong)(sbyte)instruction.ReadByte() + instruction.GetInstructionPointer64());
                return;
            }
            writer.SetOperand(operand16);
            writer.SetOperandKind(OperandKind2.NearBranch16);
            // The sum is truncated to 16 bits, so the target wraps within 64 KiB: pointer 0xFFFF
            // plus 2 gives 0x0001.
            writer.SetNearBranch16((ushort)((sbyte)instruction.ReadByte() + (int)instruction.GetInstructionPointer32()));
            return;
        }
        if (state.OperandSize != 0)
        {
            writer.SetOperand(operand32);
            writer.SetOperandKind(OperandKind2.NearBranch32);
            writer.SetNearBranch32((uint)(sbyte)instruction.ReadByte() + instruction.GetInstructionPointer32());
            return;
        }
        writer.SetOperand(operand16);
        writer.SetOperandKind(OperandKind2.NearBranch16);
        writer.SetNearBranch16((ushort)((sbyte)instruction.ReadByte() + (int)instruction.GetInstructionPointer32()));
    }
}
