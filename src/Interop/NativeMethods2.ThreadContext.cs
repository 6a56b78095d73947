/*
 * The captured registers of a 64-bit thread: the x64 CONTEXT record that GetThreadContext fills
 * and that a debugger callback hands over, laid out byte for byte (1232 bytes), and the XMM
 * registers read out of its floating-point save area.
 */
using System.Runtime.InteropServices;

internal static unsafe partial class NativeMethods2
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct ContextState
    {
        public ulong P1Home;
        public ulong P2Home;
        public ulong P3Home;
        public ulong P4Home;
        public ulong P5Home;
        public ulong P6Home;
        public uint ContextFlags;
        public uint MxCsr;
        public ushort SegCs;
        public ushort SegDs;
        public ushort SegEs;
        public ushort SegFs;
        public ushort SegGs;
        public ushort SegSs;
        public uint EFlags;
        public ulong Dr0;
        public ulong Dr1;
        public ulong Dr2;
        public ulong Dr3;
        public ulong Dr6;
        public ulong Dr7;
        public ulong Rax;
        public ulong Rcx;
        public ulong Rdx;
        public ulong Rbx;
        public ulong Rsp;
        public ulong Rbp;
        public ulong Rsi;
        public ulong Rdi;
        public ulong R8;
        public ulong R9;
        public ulong R10;
        public ulong R11;
        public ulong R12;
        public ulong R13;
        public ulong R14;
        public ulong R15;
        public ulong Rip;
        /// <summary>
        /// XMM_SAVE_AREA32: 32 bytes of x87 control state, the eight x87 registers (16 bytes each)
        /// from byte 32, the sixteen XMM registers from byte 160, then 96 reserved bytes.
        /// </summary>
        public fixed byte FltSave[512];
        public fixed byte VectorRegister[416];
        public ulong VectorControl;
        public ulong DebugControl;
        public ulong LastBranchToRip;
        public ulong LastBranchFromRip;
        public ulong LastExceptionToRip;
        public ulong LastExceptionFromRip;
        /// <summary>
        /// The id of the thread the context belongs to, set by whoever captured it; it follows the
        /// CONTEXT record, so the first 1232 bytes stay as GetThreadContext fills them.
        /// </summary>
        public ulong Id;
    }

    /// <summary>
    /// One 128-bit register as the save area holds it (M128A): the low 64 bits first, then the
    /// high 64 bits.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct M128A
    {
        public ulong Offset;
        public long Base;
    }

    private const int XmmRegistersOffset = 160;

    /// <summary>
    /// Xmm0 to Xmm15 of the context, in register order.
    /// </summary>
    internal static M128A[] GetSectionEntries(ContextState frame)
    {
        var entries = new M128A[16];
        byte* area = frame.FltSave + XmmRegistersOffset;
        for (int i = 0; i < entries.Length; i++)
        {
            entries[i] = ((M128A*)area)[i];
        }
        return entries;
    }
}
