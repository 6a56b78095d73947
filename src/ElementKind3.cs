/*
 * The tag (bits 4-7 of the prefix byte) of a HID local item (EncodedType.Element), per the HID 1.11
 * specification, section 6.2.2.8.
 */
public enum ElementKind3 : byte
{
    Usage = 0,
    UsageMinimum = 1,
    UsageMaximum = 2,
    DesignatorIndex = 3,
    DesignatorMinimum = 4,
    DesignatorMaximum = 5,
    StringIndex = 7,
    StringMinimum = 8,
    StringMaximum = 9,
    Delimiter = 10
}
