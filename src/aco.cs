/*
 * Encodes a 64-bit immediate operand by splitting it into two 32-bit halves on the writer.
 * Separately, owns a screen device context and two compatible memory contexts along with a bitmap,
 * for alpha-blended layered drawing.
 */
using System;
using HandyControl.Tools.Interop;

internal sealed class Immediate64Encoder : ExpressionBase
{
    public override void EncodeOperand(CodeWriter writer, in CodeWriter2 instruction, int operand)
    {
        // When writer.Verify rejects the operand kind, nothing is written.
        if (!writer.Verify(operand, OperandKind2.Immediate64, instruction.GetOperandKind(operand)))
        {
            return;
        }

        writer.ImmediateSize = ImmediateSizeKind.u64;
        ulong immediate = instruction.GetImmediate64();
        // The low 32 bits go into Immediate and the high 32 bits into ImmediateHigh:
        // 0x0000000100000002 gives Immediate 2 and ImmediateHigh 1.
        writer.Immediate = (uint)immediate;
        writer.ImmediateHigh = (uint)(immediate >> 32);
    }

    public override OperandKind2 GetOperandKind()
    {
        return OperandKind2.Immediate64;
    }
}
