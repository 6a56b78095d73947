/// <summary>
/// The HFA field of CodeView type properties (bits 11-12 of CV_prop_t).
/// </summary>
public enum Level : byte
{
    None = 0,
    Float = 1,
    Double = 2,
    Other = 3,
}
