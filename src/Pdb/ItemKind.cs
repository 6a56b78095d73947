/// <summary>
/// Method property of a class member (bits 2-4 of CV_fldattr_t).
/// </summary>
public enum ItemKind : byte
{
    Vanilla = 0,
    Virtual = 1,
    Static = 2,
    Friend = 3,
    IntroducingVirtual = 4,
    PureVirtual = 5,
    PureIntroducingVirtual = 6,
}
