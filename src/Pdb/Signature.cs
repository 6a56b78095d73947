/// <summary>
/// Kinds of the C13 debug subsections of a module's symbol stream (DEBUG_S_SUBSECTION_TYPE).
/// </summary>
public enum Signature : uint
{
    Symbols = 0xf1,
    Lines = 0xf2,
    StringTable = 0xf3,
    FileChecksums = 0xf4,
    FrameData = 0xf5,
    InlineeLines = 0xf6,
    CrossScopeImports = 0xf7,
    CrossScopeExports = 0xf8,
    IlLines = 0xf9,
    FunctionTokenMap = 0xfa,
    TypeTokenMap = 0xfb,
    MergedAssemblyInput = 0xfc,
    CoffSymbolRva = 0xfd,
    Ignore = 0x80000000,

    // The line-number subsection, as SectionTable reads it.
    SectionTable = Lines,
}
