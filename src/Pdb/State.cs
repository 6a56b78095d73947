/// <summary>
/// Pointer mode of an LF_POINTER record (CV_ptrmode_e, bits 5-7 of its attributes): Active is an
/// lvalue reference, Inactive an rvalue reference.
/// </summary>
public enum State : byte
{
    Pointer = 0,
    Active = 1,
    MemberData = 2,
    MemberFunction = 3,
    Inactive = 4,
}
