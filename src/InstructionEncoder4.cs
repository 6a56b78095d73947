/*
 * Emits a three-byte prefix beginning with 0x8F for one instruction form. The constructor packs
 * fixed bit fields from the instruction info into the second and third bytes. At encode time,
 * inverted encoder-flag bits are merged into those bytes. The constructor also builds the operand
 * list from four packed 5-bit indices.
 */
using System;

internal sealed class InstructionEncoder4 : EncodingBase
{
    private readonly uint table;
    private readonly uint lastByte;

    public InstructionEncoder4(EncodingFlags2 operandFlags, InstructionInfo info, EncodingClass encodingClass)
        : base(info, encodingClass, false, null, CreateOperands(operandFlags))
    {
        // Bits 17–18 are added to 8, giving a value from 8 to 11, such as 9 when the field is 1.
        table = 8u + ((uint)info >> 17 & 3u);
        var length = (LengthBit)((uint)info >> 23 & 7u);
        if (length == LengthBit.L1 || length == LengthBit.L256)
        {
            lastByte = 4u;
        }
        // The high bit of the third byte is set only when bits 21–22 equal exactly 1.
        if (((uint)info >> 21 & 3u) == 1u)
        {
            lastByte |= 0x80u;
        }
        lastByte |= (uint)info >> 19 & 3u;
    }

    private static ExpressionBase[] CreateOperands(EncodingFlags2 flags)
    {
        // Each 5-bit field is a 1-based index into OperandTable, and 0 means absent. For example,
        // flags 0x43 give first=3 and second=2, which yields Operands[2] and Operands[1]. The
        // lower fields are assumed nonzero whenever a higher one is set.
        int first = (int)((uint)flags & 31u);
        int second = (int)((uint)flags >> 5 & 31u);
        int third = (int)((uint)flags >> 10 & 31u);
        int fourth = (int)((uint)flags >> 15 & 31u);
        if (fourth != 0)
        {
            return new ExpressionBase[] { OperandTable.Operands[first - 1], OperandTable.Operands[second - 1], OperandTable.Operands[third - 1], OperandTable.Operands[fourth - 1] };
        }
        if (third != 0)
        {
            return new ExpressionBase[] { OperandTable.Operands[first - 1], OperandTable.Operands[second - 1], OperandTable.Operands[third - 1] };
        }
        if (second != 0)
        {
            return new ExpressionBase[] { OperandTable.Operands[first - 1], OperandTable.Operands[second - 1] };
        }
        if (first != 0)
        {
            return new ExpressionBase[] { OperandTable.Operands[first - 1] };
        }
        return Array.Empty<ExpressionBase>();
    }

    public override void Encode(CodeWriter writer, in CodeWriter2 instruction)
    {
        writer.WritePrefixes(in instruction, true);
        writer.WriteByte(0x8Fu);
        uint encoderFlags = (uint)writer.EncoderFlags;
        uint value = table;
        // The low three encoder-flag bits are inverted and placed in bits 5–7 beside the table
        // value.
        value |= (~encoderFlags & 7u) << 5;
        writer.WriteByte(value);
        value = lastByte;
        // Encoder-flag bits 27–30 are inverted and moved down to bits 3–6.
        value |= ~encoderFlags >> 24 & 0x78u;
        writer.WriteByte(value);
    }
}
