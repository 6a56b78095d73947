using System;

/// <summary>
/// Flags of an S_COMPILE2 record (COMPILESYM): the source language in the low byte, then the
/// compile flags.
/// </summary>
[Flags]
public enum ObjectHandle : uint
{
    None = 0,
    LanguageMask = 0x000000ff,
    EditAndContinue = 0x00000100,
    NoDebugInfo = 0x00000200,
    LinkTimeCodeGeneration = 0x00000400,
    NoDataAlign = 0x00000800,
    ManagedPresent = 0x00001000,
    SecurityChecks = 0x00002000,
    HotPatch = 0x00004000,
    ConvertedWithCvtCil = 0x00008000,
    MsilModule = 0x00010000,
}
