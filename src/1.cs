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
/// Adds mutual exclusion only around Take and Offer. Both calls take the same private lock, so two
/// threads never run the base implementations of these two methods at the same time; other
/// inherited members are not wrapped here.
/// </summary>
public sealed class SynchronizedItemStore<T> : ItemStore<T>
{
    /// <summary>
    /// The lock object is private, so code outside this instance cannot lock on it and stall Take
    /// or Offer.
    /// </summary>
    private readonly object syncRoot = new object();

    public SynchronizedItemStore(int capacity) : base(capacity)
    {
    }

    public override T Take()
    {
        lock (syncRoot)
        {
            return base.Take();
        }
    }

    public override bool Offer(T item)
    {
        lock (syncRoot)
        {
            return base.Offer(item);
        }
    }
}

public partial struct PrimitiveType
{
    /// <summary>
    /// These predefined values are built in the static constructor. Untyped is the value IsNone
    /// compares against, and the two Near variants carry a pointer mode alongside Void.
    /// </summary>
    public static readonly PrimitiveType Untyped;
    public static readonly PrimitiveType VoidType;
    public static readonly PrimitiveType VoidNear32;
    public static readonly PrimitiveType VoidNear64;
    public static readonly PrimitiveType SignedChar;
    public static readonly PrimitiveType UnsignedChar;
    public static readonly PrimitiveType NarrowChar;
    public static readonly PrimitiveType WideChar;
    public static readonly PrimitiveType Int16ShortType;
    public static readonly PrimitiveType UInt16ShortType;
    public static readonly PrimitiveType Int32Type;
    public static readonly PrimitiveType UInt32Type;
    public static readonly PrimitiveType Int32LongType;
    public static readonly PrimitiveType UInt32LongType;
    public static readonly PrimitiveType Int64Type;
    public static readonly PrimitiveType UInt64Type;
    public static readonly PrimitiveType Int64QuadType;
    public static readonly PrimitiveType UInt64QuadType;
    public static readonly PrimitiveType Float32Type;
    public static readonly PrimitiveType Float64Type;

    /// <summary>
    /// Mapping for <see cref="ElementKind"/> to name string.
    /// </summary>
    private static readonly Dictionary<ElementKind, string> Names;

    /// <summary>
    /// Holds the same keys as Names, each name with a fixed resource suffix appended. GetTypeName
    /// uses it whenever the pointer-mode bits are nonzero.
    /// </summary>
    private static Dictionary<ElementKind, string> PointerNames;

    /// <summary>
    /// Bits 0–7 of the packed value hold the element kind and bits 8–10 the pointer mode. Values of
    /// 4096 and above are read instead as an index offset by 4096.
    /// </summary>
    private readonly uint value;

    static PrimitiveType()
    {
        Untyped = new PrimitiveType(ElementKind.None);
        VoidType = new PrimitiveType(ElementKind.Void);
        VoidNear32 = new PrimitiveType(ElementKind.Void, PointerMode.NearPointer32);
        VoidNear64 = new PrimitiveType(ElementKind.Void, PointerMode.NearPointer64);
        SignedChar = new PrimitiveType(ElementKind.SignedCharacter);
        UnsignedChar = new PrimitiveType(ElementKind.UnsignedCharacter);
        NarrowChar = new PrimitiveType(ElementKind.NarrowCharacter);
        WideChar = new PrimitiveType(ElementKind.WideCharacter);
        Int16ShortType = new PrimitiveType(ElementKind.Int16Short);
        UInt16ShortType = new PrimitiveType(ElementKind.UInt16Short);
        Int32Type = new PrimitiveType(ElementKind.Int32);
        UInt32Type = new PrimitiveType(ElementKind.UInt32);
        Int32LongType = new PrimitiveType(ElementKind.Int32Long);
        UInt32LongType = new PrimitiveType(ElementKind.UInt32Long);
        Int64Type = new PrimitiveType(ElementKind.Int64);
        UInt64Type = new PrimitiveType(ElementKind.UInt64);
        Int64QuadType = new PrimitiveType(ElementKind.Int64Quad);
        UInt64QuadType = new PrimitiveType(ElementKind.UInt64Quad);
        Float32Type = new PrimitiveType(ElementKind.Float32);
        Float64Type = new PrimitiveType(ElementKind.Float64);

        // Int64 and Int64Quad share one resource string, as do UInt64 and UInt64Quad, and Float32
        // and Float32PartialPrecision, so each of those pairs displays the same name. A duplicate
        // key here would make the initializer throw ArgumentException.
        Names = new Dictionary<ElementKind, string>
        {
            { ElementKind.Void, ResourceStringTable.GetString(104912469) },
            { ElementKind.NotTranslated, ResourceStringTable.GetString(104918378) },
            { ElementKind.HResult, ResourceStringTable.GetString(104918397) },
            { ElementKind.SignedCharacter, ResourceStringTable.GetString(104919334) },
            { ElementKind.UnsignedCharacter, ResourceStringTable.GetString(104919348) },
            { ElementKind.NarrowCharacter, ResourceStringTable.GetString(104912480) },
            { ElementKind.WideCharacter, ResourceStringTable.GetString(104919123) },
            { ElementKind.Character16, ResourceStringTable.GetString(104918159) },
            { ElementKind.Character32, ResourceStringTable.GetString(104918174) },
            { ElementKind.SByte, ResourceStringTable.GetString(104919194) },
            { ElementKind.Byte, ResourceStringTable.GetString(104919207) },
            { ElementKind.Int16Short, ResourceStringTable.GetString(105062824) },
            { ElementKind.UInt16Short, ResourceStringTable.GetString(104919368) },
            { ElementKind.Int16, ResourceStringTable.GetString(104919225) },
            { ElementKind.UInt16, ResourceStringTable.GetString(104919243) },
            { ElementKind.Int32Long, ResourceStringTable.GetString(105076533) },
            { ElementKind.UInt32Long, ResourceStringTable.GetString(104919408) },
            { ElementKind.Int32, ResourceStringTable.GetString(105076569) },
            { ElementKind.UInt32, ResourceStringTable.GetString(104918185) },
            { ElementKind.Int64Quad, ResourceStringTable.GetString(104919047) },
            { ElementKind.UInt64Quad, ResourceStringTable.GetString(104919057) },
            { ElementKind.Int64, ResourceStringTable.GetString(104919047) },
            { ElementKind.UInt64, ResourceStringTable.GetString(104919057) },
            { ElementKind.Int128, ResourceStringTable.GetString(104919080) },
            { ElementKind.UInt128, ResourceStringTable.GetString(104919099) },
            { ElementKind.Float16, ResourceStringTable.GetString(104918200) },
            { ElementKind.Float32, ResourceStringTable.GetString(105076544) },
            { ElementKind.Float32PartialPrecision, ResourceStringTable.GetString(105076544) },
            { ElementKind.Float48, ResourceStringTable.GetString(104918213) },
            { ElementKind.Float64, ResourceStringTable.GetString(105076556) },
            { ElementKind.Float80, ResourceStringTable.GetString(104919172) },
            { ElementKind.Float128, ResourceStringTable.GetString(104918229) },
            { ElementKind.Complex32, ResourceStringTable.GetString(104918250) },
            { ElementKind.Complex64, ResourceStringTable.GetString(104918271) },
            { ElementKind.Complex80, ResourceStringTable.GetString(104918033) },
            { ElementKind.Complex128, ResourceStringTable.GetString(104918060) },
            { ElementKind.Boolean8, ResourceStringTable.GetString(105076583) },
            { ElementKind.Boolean16, ResourceStringTable.GetString(104918090) },
            { ElementKind.Boolean32, ResourceStringTable.GetString(104918101) },
            { ElementKind.Boolean64, ResourceStringTable.GetString(104918116) },
        };

        // Built after Names and from its entries, so the two tables always hold the same set of
        // kinds.
        PointerNames = new Dictionary<ElementKind, string>();

        foreach (KeyValuePair<ElementKind, string> pair in Names)
        {
            PointerNames.Add(pair.Key, pair.Value + ResourceStringTable.GetString(105043295));
        }
    }

    public PrimitiveType(uint value) => this.value = value;

    /// <summary>
    /// Returns one value per kind in Names, each built from the kind alone. No pointer variants are
    /// included, and the length always equals Names.Count.
    /// </summary>
    public static PrimitiveType[] GetAllTypes()
    {
        PrimitiveType[] result = new PrimitiveType[Names.Count];

        int index = 0;

        foreach (ElementKind kind in Names.Keys)
        {
            result[index++] = new PrimitiveType(kind);
        }

        return result;
    }

    public readonly uint GetRawValue()
    {
        return value;
    }

    /// <summary>
    /// Raw values below 4096 encode the kind and mode directly, while 4096 and above go through
    /// GetRelativeIndex and FromIndex.
    /// </summary>
    public bool IsPrimitive()
    {
        bool result = GetRawValue() < 4096u;
        return result;
    }

    public bool IsNone()
    {
        bool result = this == Untyped;
        return result;
    }

    /// <summary>
    /// Reverses FromIndex: raw 4100 gives 4. For raw values below 4096 the uint subtraction wraps
    /// around, and ToString calls this only on non-primitive values.
    /// </summary>
    public uint GetRelativeIndex()
    {
        uint result = GetRawValue() - 4096u;

        return result;
    }

    // Return the primitive type represented.
    public ElementKind GetElementKind()
    {
        // Keeps only the low byte, so raw 0x0603 gives kind 0x03.
        uint kind = GetRawValue() & 0xFFu;

        return (ElementKind)kind;
    }

    public PointerMode GetPointerMode()
    {
        // The mode is masked but not shifted, so PointerMode values are compared as they sit in
        // bits 8–10: raw 0x0603 gives mode 0x600.
        uint mode = GetRawValue() & 0x700u;

        return (PointerMode)mode;
    }

    /// <summary>
    /// Untyped gets its own resource string first. Otherwise any nonzero pointer mode selects the
    /// suffixed table, and a kind missing from the table falls back to another resource string
    /// instead of throwing.
    /// </summary>
    public string GetTypeName()
    {
        if (IsNone())
        {
            return ResourceStringTable.GetString(104918135);
        }

        Dictionary<ElementKind, string> names;

        if (GetPointerMode() != 0)
        {
            names = PointerNames;
        }
        else
        {
            names = Names;
        }

        return names.TryGetValue(GetElementKind(), out string name) ? name : ResourceStringTable.GetString(104918919);
    }

    /// <summary>
    /// Equality compares the whole raw value, so the same kind with different pointer modes
    /// compares unequal.
    /// </summary>
    public static bool operator ==(PrimitiveType a, PrimitiveType b)
    {
        bool result = a.GetRawValue() == b.GetRawValue();

        return result;
    }

    public static bool operator !=(PrimitiveType a, PrimitiveType b)
    {
        bool result = a.GetRawValue() != b.GetRawValue();

        return result;
    }

    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        // Only a boxed PrimitiveType can be equal. Null or any other type gives false, even one
        // holding the same raw number.
        if (obj == null || obj.GetType() != typeof(PrimitiveType))
        {
            return false;
        }

        PrimitiveType other = (PrimitiveType)obj;

        return GetRawValue() == other.GetRawValue();
    }

    /// <summary>
    /// The raw uint is reinterpreted as an int, so equal values always hash equally; raw 0x80000000
    /// becomes int.MinValue.
    /// </summary>
    public override int GetHashCode()
    {
        uint result = GetRawValue();
        return (int)result;
    }

    /// <summary>
    /// Primitive and untyped values show their name, kind and pointer mode. Indexed values show the
    /// relative index and the raw value, formatted with a resource-supplied number format.
    /// </summary>
    public override string ToString()
    {
        string text;

        if (IsNone() || IsPrimitive())
        {
            text = $"{GetTypeName()}{ResourceStringTable.GetString(104993016)}{GetElementKind()}{ResourceStringTable.GetString(104918947)}{GetPointerMode()}{ResourceStringTable.GetString(105045980)}";
            return text;
        }

        text = $"{GetRelativeIndex()}{ResourceStringTable.GetString(105049210)}{GetRawValue().ToString(ResourceStringTable.GetString(105049985))}{ResourceStringTable.GetString(105045980)}";
        return text;
    }

    /// <summary>
    /// Adds 4096 so that any non-negative index lands outside the primitive range; index 4 gives
    /// raw 4100.
    /// </summary>
    public static PrimitiveType FromIndex(int index)
    {
        uint result = (uint)(4096 + index);
        return new PrimitiveType(result);
    }

    /// <summary>
    /// Reads exactly one uint from the stream and uses it unchanged as the raw value.
    /// </summary>
    public static PrimitiveType FromToken(IBinaryStream reader)
    {
        return new PrimitiveType(reader.ReadUInt32());
    }
}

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
