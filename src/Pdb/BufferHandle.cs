using System;

/// <summary>
/// CodeView public symbol flags (CV_PUBSYMFLAGS) of an S_PUB32 record.
/// </summary>
[Flags]
public enum BufferHandle : uint
{
    None = 0,
    Code = 0x01,
    Function = 0x02,
    Managed = 0x04,
    Msil = 0x08,
}
