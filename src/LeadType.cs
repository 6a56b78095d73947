/*
 * The tag (bits 4-7 of the prefix byte) of a HID main item (EncodedType.Lead), per the HID 1.11
 * specification, section 6.2.2.4.
 */
public enum LeadType : byte
{
    Input = 8,
    Output = 9,
    Collection = 10,
    Feature = 11,
    EndCollection = 12
}
