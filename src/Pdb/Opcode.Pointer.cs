/// <summary>
/// Pointer kind of an LF_POINTER record (CV_ptrtype_e, bits 0-4 of its attributes); QWord is the
/// 64-bit pointer.
/// </summary>
public enum Opcode : byte
{
    Near = 0x00,
    Far = 0x01,
    Huge = 0x02,
    BaseSegment = 0x03,
    BaseValue = 0x04,
    BaseSegmentValue = 0x05,
    BaseAddress = 0x06,
    BaseSegmentAddress = 0x07,
    BaseType = 0x08,
    BaseSelf = 0x09,
    Near32 = 0x0a,
    Far32 = 0x0b,
    QWord = 0x0c,
}
