/// <summary>
/// Decodes a move of an immediate value into the register picked by registerIndex plus the
/// extension base. The operand size chooses the form. A 32-bit size reads a 4-byte immediate, a
/// 64-bit size reads two 4-byte halves, and every other size falls back to 16-bit with a 2-byte
/// immediate.
/// </summary>
internal sealed class ImmediateMoveEncoder : TableEntry
{
    private readonly int registerIndex;

    public ImmediateMoveEncoder(int registerIndex)
    {
        this.registerIndex = registerIndex;
    }

    public override void Emit(Instruction self, ref CodeWriter2 info)
    {
        ref readonly var state = ref self.State;
        // The added constants 37, 53 and 21 select the start of each width's register range in
        // Register2.
        if (state.OperandSize == OperandKind.Size32) { info.SetCode(Operand.Mov_r32_imm32); info.SetOp0Register((Register2)(registerIndex + (int)state.ExtraBaseRegisterBase + 37)); info.SetOp1Kind(OperandKind2.Immediate32); info.SetImmediate32(self.ReadUInt32()); return; }
        // The low half is read first, matching the little-endian byte order of x86 immediates.
        if (state.OperandSize == OperandKind.Size64) { info.SetCode(Operand.Mov_r64_imm64); info.SetOp0Register((Register2)(registerIndex + (int)state.ExtraBaseRegisterBase + 53)); info.SetOp1Kind(OperandKind2.Immediate64); info.SetImmediate64Low(self.ReadUInt32()); info.SetImmediate64High(self.ReadUInt32()); return; }
        // This fallback is reached for every operand size other than 32 and 64.
        info.SetCode(Operand.Mov_r16_imm16);
        info.SetOp0Register((Register2)(registerIndex + (int)state.ExtraBaseRegisterBase + 21));
        info.SetOp1Kind(OperandKind2.Immediate16);
        info.SetImmediate16(self.ReadUInt16());
    }
}
