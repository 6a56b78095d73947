using System;

/// <summary>
/// CodeView local variable flags (CV_LVARFLAGS).
/// </summary>
[Flags]
public enum PayloadKind : ushort
{
    None = 0,
    IsParameter = 0x0001,
    AddressTaken = 0x0002,
    CompilerGenerated = 0x0004,
    IsAggregate = 0x0008,
    IsAggregated = 0x0010,
    IsAliased = 0x0020,
    IsAlias = 0x0040,
    IsReturnValue = 0x0080,
    IsOptimizedOut = 0x0100,
    IsEnregisteredGlobal = 0x0200,
    IsEnregisteredStatic = 0x0400,
}
