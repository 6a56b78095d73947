/*
 * The type field (bits 2-3 of the prefix byte) of a HID report descriptor item: main, global and
 * local items, and the reserved type that long items use.
 */
public enum EncodedType : byte
{
    Lead = 0,
    Argument = 1,
    Element = 2,
    Extended = 3
}
