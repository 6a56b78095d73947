/// <summary>
/// The streams of the DBI optional debug header, by their position in it.
/// </summary>
public enum DebugStreamKind
{
    Fpo = 0,
    Exception = 1,
    Fixup = 2,
    OmapToSource = 3,
    OmapFromSource = 4,
    SectionHeaders = 5,
    TokenRidMap = 6,
    Xdata = 7,
    Pdata = 8,
    NewFpo = 9,
    OriginalSectionHeaders = 10,
}
