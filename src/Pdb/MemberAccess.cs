/// <summary>
/// Access of a class member (bits 0-1 of CV_fldattr_t).
/// </summary>
public enum MemberAccess : byte
{
    None = 0,
    Private = 1,
    Protected = 2,
    Public = 3,
}
