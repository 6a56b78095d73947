/// <summary>
/// The type a memory value is read, written and scanned as.
/// </summary>
public enum ValueKind
{
    Byte,
    ByteHex,
    SByte,
    Int16,
    Int16Hex,
    UInt16,
    Int32,
    Int32Hex,
    UInt32,
    Int64,
    Int64Hex,
    UInt64,
    Float,
    Double,
    Bits,
    ByteArray,
    String,
    UnicodeString,
    Pointer,
}
