/// <summary>
/// Copies seventeen x64 register values out of a NativeMethods2.ContextState into an immutable
/// struct and exposes them as read-only properties for a property grid. The constructor copies each
/// value once, so the snapshot does not follow later changes to the context it came from. Every
/// property carries the Registers category and NumericToStringConverter, so a grid shows them in
/// one group and formats each through that converter rather than as a plain ulong.
/// </summary>
public readonly partial struct RegisterSnapshot
{
    /// <summary>
    /// Backing values are set only in the constructor and are readonly inside a readonly struct, so
    /// copies of a snapshot, including boxed ones handed to a grid, always hold the same values.
    /// </summary>
    private readonly ulong _rax;
    private readonly ulong _rbx;
    private readonly ulong _rcx;
    private readonly ulong _rdx;
    private readonly ulong _rsp;
    private readonly ulong _rbp;
    private readonly ulong _rsi;
    private readonly ulong _rdi;
    private readonly ulong _r8;
    private readonly ulong _r9;
    private readonly ulong _r10;
    private readonly ulong _r11;
    private readonly ulong _r12;
    private readonly ulong _r13;
    private readonly ulong _r14;
    private readonly ulong _r15;
    private readonly ulong _rip;

    /// <summary>
    /// Copies field by field with no checks, so whatever the context holds is what the grid shows;
    /// adding a register means adding a field, a line here and a property below.
    /// </summary>
    internal RegisterSnapshot(NativeMethods2.ContextState x64Context)
    {
        _rax = x64Context.Rax;
        _rbx = x64Context.Rbx;
        _rcx = x64Context.Rcx;
        _rdx = x64Context.Rdx;
        _rsp = x64Context.Rsp;
        _rbp = x64Context.Rbp;
        _rsi = x64Context.Rsi;
        _rdi = x64Context.Rdi;
        _r8 = x64Context.R8;
        _r9 = x64Context.R9;
        _r10 = x64Context.R10;
        _r11 = x64Context.R11;
        _r12 = x64Context.R12;
        _r13 = x64Context.R13;
        _r14 = x64Context.R14;
        _r15 = x64Context.R15;
        _rip = x64Context.Rip;
        _id = x64Context.Id;
    }

    /// <summary>
    /// Word0 through Word16 map in order to rax, rbx, rcx, rdx, rsp, rbp, rsi, rdi, r8 to r15 and
    /// rip, so renaming or reordering these properties changes only what the user sees, not which
    /// value each one returns.
    /// </summary>
    [System.ComponentModel.Category("Registers")]
    [System.ComponentModel.TypeConverter(typeof(NumericToStringConverter))]
    public ulong Word0 => _rax;
    [System.ComponentModel.Category("Registers")]
    [System.ComponentModel.TypeConverter(typeof(NumericToStringConverter))]
    public ulong Word1 => _rbx;

    [System.ComponentModel.Category("Registers")]
    [System.ComponentModel.TypeConverter(typeof(NumericToStringConverter))]
    public ulong Word2 => _rcx;

    [System.ComponentModel.Category("Registers")]
    [System.ComponentModel.TypeConverter(typeof(NumericToStringConverter))]
    public ulong Word3 => _rdx;

    [System.ComponentModel.Category("Registers")]
    [System.ComponentModel.TypeConverter(typeof(NumericToStringConverter))]
    public ulong Word4 => _rsp;

    [System.ComponentModel.Category("Registers")]
    [System.ComponentModel.TypeConverter(typeof(NumericToStringConverter))]
    public ulong Word5 => _rbp;

    [System.ComponentModel.Category("Registers")]
    [System.ComponentModel.TypeConverter(typeof(NumericToStringConverter))]
    public ulong Word6 => _rsi;

    [System.ComponentModel.Category("Registers")]
    [System.ComponentModel.TypeConverter(typeof(NumericToStringConverter))]
    public ulong Word7 => _rdi;

    [System.ComponentModel.Category("Registers")]
    [System.ComponentModel.TypeConverter(typeof(NumericToStringConverter))]
    public ulong Word8 => _r8;

    [System.ComponentModel.Category("Registers")]
    [System.ComponentModel.TypeConverter(typeof(NumericToStringConverter))]
    public ulong Word9 => _r9;

    [System.ComponentModel.Category("Registers")]
    [System.ComponentModel.TypeConverter(typeof(NumericToStringConverter))]
    public ulong Word10 => _r10;

    [System.ComponentModel.Category("Registers")]
    [System.ComponentModel.TypeConverter(typeof(NumericToStringConverter))]
    public ulong Word11 => _r11;

    [System.ComponentModel.Category("Registers")]
    [System.ComponentModel.TypeConverter(typeof(NumericToStringConverter))]
    public ulong Word12 => _r12;

    [System.ComponentModel.Category("Registers")]
    [System.ComponentModel.TypeConverter(typeof(NumericToStringConverter))]
    public ulong Word13 => _r13;

    [System.ComponentModel.Category("Registers")]
    [System.ComponentModel.TypeConverter(typeof(NumericToStringConverter))]
    public ulong Word14 => _r14;

    [System.ComponentModel.Category("Registers")]
    [System.ComponentModel.TypeConverter(typeof(NumericToStringConverter))]
    public ulong Word15 => _r15;

    /// <summary>
    /// Word16 is the only property not backed by a general-purpose register: it returns Rip, the
    /// instruction pointer taken from the context.
    /// </summary>
    [System.ComponentModel.Category("Registers")]
    [System.ComponentModel.TypeConverter(typeof(NumericToStringConverter))]
    public ulong Word16 => _rip;
}
