/*
 * The tag (bits 4-7 of the prefix byte) of a HID global item (EncodedType.Argument), per the HID
 * 1.11 specification, section 6.2.2.7.
 */
public enum ArgumentKind : byte
{
    UsagePage = 0,
    LogicalMinimum = 1,
    LogicalMaximum = 2,
    PhysicalMinimum = 3,
    PhysicalMaximum = 4,
    UnitExponent = 5,
    Unit = 6,
    ReportSize = 7,
    ReportId = 8,
    ReportCount = 9,
    Push = 10,
    Pop = 11
}
