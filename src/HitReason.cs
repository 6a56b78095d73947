/// <summary>
/// Why a watched address was hit: the access a hardware breakpoint watches for, numbered as the
/// R/W bits of DR7.
/// </summary>
public enum HitReason
{
    Execute = 0,
    Write = 1,
    ReadWrite = 3,
}
