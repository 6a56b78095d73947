/// <summary>
/// The MoCOM field of CodeView type properties (bits 14-15 of CV_prop_t).
/// </summary>
public enum Kind : byte
{
    None = 0,
    Ref = 1,
    Value = 2,
    Interface = 3,
}
