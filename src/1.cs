/*
 * Collects several independent pieces of an encoding toolkit. A store subclass serializes Take and
 * Offer behind one private lock. An abstract component descriptor turns its abstract Name,
 * Description, Company and version members into guarded getters and a formatted summary.
 * PrimitiveType packs an element kind and a pointer mode into one uint and maps it to display
 * names through two static dictionaries, both built once in the static constructor. PairEncoder
 * writes a register pair and marks the writer's flags, and VexEncoder later reads those flags
 * while it emits, in a fixed order, the prefixes, a mandatory prefix, an optional REX byte and the
 * opcode escape bytes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

#pragma warning disable CS1591

/// <summary>
/// An operand expression that emits two registers together. After writing them it sets RegisterPair
/// in the writer's flags, which later encoding steps can read.
/// </summary>
internal sealed class PairEncoder : ExpressionBase
{
    private readonly Register2 first;
    private readonly Register2 second;

    public PairEncoder(Register2 first, Register2 second)
    {
        this.first = first;
        this.second = second;
    }

    public override void Emit(CodeWriter writer, in CodeWriter2 context, int index)
    {
        writer.WriteRegisterPair(in context, index, first, second);
        writer.Flags |= RenderFlags.RegisterPair;
    }
}

/// <summary>
/// Holds the fixed bytes of one instruction form, decoded once from InstructionInfo, and emits them
/// in order during Encode.
/// </summary>
internal sealed class VexEncoder : EncodingBase
{
    /// <summary>
    /// The opcode escape bytes: both zero for no escape, 0x0F alone, or 0x0F followed by 0x38 or
    /// 0x3A.
    /// </summary>
    private readonly uint tableByte1;
    private readonly uint tableByte2;
    /// <summary>
    /// One of 0, 0x66, 0xF3 or 0xF2; zero means no mandatory prefix is written.
    /// </summary>
    private readonly uint mandatoryPrefix;

    /// <summary>
    /// The operands are decoded from flags before the constructor body runs, because the base
    /// constructor receives them.
    /// </summary>
    public VexEncoder(EncodingFlags2 flags, InstructionInfo info, EncodingClass encodingClass)
        : base(info, encodingClass, false, null, CreateOperands(flags))
    {
        // Bits 17–18 of info choose the escape sequence; for Escape0F38 the bytes are 0x0F then
        // 0x38. Any value outside the listed cases throws.
        switch ((OperandSize)(((uint)info >> 17) & 3u))
        {
            case OperandSize.None:
                tableByte1 = 0u;
                tableByte2 = 0u;
                break;
            case OperandSize.Escape0F:
                tableByte1 = 0x0Fu;
                tableByte2 = 0u;
                break;
            case OperandSize.Escape0F38:
                tableByte1 = 0x0Fu;
                tableByte2 = 0x38u;
                break;
            case OperandSize.Escape0F3A:
                tableByte1 = 0x0Fu;
                tableByte2 = 0x3Au;
                break;
            default:
                throw new InvalidOperationException();
        }

        uint prefix;

        // Bits 19–20 of info choose the mandatory prefix in the same way, and any other value
        // throws.
        switch ((AddressMode)(((uint)info >> 19) & 3u))
        {
            case AddressMode.None:
                prefix = 0u;
                break;
            case AddressMode.Prefix66:
                prefix = 0x66u;
                break;
            case AddressMode.PrefixF3:
                prefix = 0xF3u;
                break;
            case AddressMode.PrefixF2:
                prefix = 0xF2u;
                break;
            default:
                throw new InvalidOperationException();
        }

        mandatoryPrefix = prefix;
    }

    /// <summary>
    /// Flags hold four 7-bit fields at bits 0, 7, 14 and 21. Each field is a 1-based index into
    /// OperandTable.Operands, with 0 meaning absent. The highest nonzero field fixes the count and
    /// all lower fields are then used, so they must be nonzero too, or the index -1 throws. For
    /// flags 643 (3 | 5&lt;&lt;7) the result is Operands[2], Operands[4].
    /// </summary>
    private static ExpressionBase[] CreateOperands(EncodingFlags2 flags)
    {
        int operand1 = (int)((uint)flags & 127u);
        int operand2 = (int)(((uint)flags >> 7) & 127u);
        int operand3 = (int)(((uint)flags >> 14) & 127u);
        int operand4 = (int)(((uint)flags >> 21) & 127u);

        if (operand4 != 0)
        {
            return new ExpressionBase[] { OperandTable.Operands[operand1 - 1], OperandTable.Operands[operand2 - 1], OperandTable.Operands[operand3 - 1], OperandTable.Operands[operand4 - 1] };
        }

        if (operand3 != 0)
        {
            return new ExpressionBase[] { OperandTable.Operands[operand1 - 1], OperandTable.Operands[operand2 - 1], OperandTable.Operands[operand3 - 1] };
        }

        if (operand2 != 0)
        {
            return new ExpressionBase[] { OperandTable.Operands[operand1 - 1], OperandTable.Operands[operand2 - 1] };
        }

        if (operand1 != 0)
        {
            return new ExpressionBase[] { OperandTable.Operands[operand1 - 1] };
        }

        return Array.Empty<ExpressionBase>();
    }

    /// <summary>
    /// The byte order is fixed: other prefixes, then the mandatory prefix, then any REX byte, then
    /// the escape bytes. A mandatory prefix must come before REX, and REX must sit directly before
    /// the opcode bytes.
    /// </summary>
    public override void Encode(CodeWriter writer, in CodeWriter2 context)
    {
        uint value = mandatoryPrefix;
        writer.WritePrefixes(in context, value != 0xF3u);

        if (value != 0u)
        {
            writer.WriteByte(value);
        }

        // The 0x4F mask keeps the low four bits, which become REX's low bits, and bit 6; any of
        // them set forces a REX byte. Flags giving 0x09 here emit 0x49, and flags holding only bit
        // 6 emit a bare 0x40.
        value = (uint)writer.Flags;
        value &= 0x4Fu;

        if (value != 0u)
        {
            // A REX byte cannot be combined with a high-byte register, so an error message is
            // recorded, yet the byte is still written and encoding continues.
            if ((writer.Flags & RenderFlags.HighByteRegister) != 0)
            {
                writer.ErrorMessage = ResourceStringTable.GetString(105066268);
            }

            value |= 0x40u;
            writer.WriteByte(value);
        }

        // The second escape byte is written only after the first, so a nonzero tableByte2 is never
        // emitted on its own.
        if ((value = tableByte1) != 0u)
        {
            writer.WriteByte(value);

            if ((value = tableByte2) != 0u)
            {
                writer.WriteByte(value);
            }
        }
    }
}
