/*
 * Builds a one-time snapshot of a NativeMethods2.ContextState as display strings. The constructor
 * formats every value it needs into a readonly field named after its register, and each getter
 * only returns its field. Most values use a format chosen by whether the current target process is
 * 32-bit. The six segment registers use one fixed format, EFlags always uses the 32-bit format, and
 * six flag fields hold one of two marker strings picked by single bits of EFlags. Nothing is
 * recomputed afterwards, so a changed state needs a new instance.
 */
using System.Collections;

public sealed class ArchitectureInfo {
    /// <summary>
    /// The segment registers are in one fixed format, eFlags holds the value whose bits drive the
    /// six flag fields, and the debug registers, the general registers and rip are in the
    /// bitness-dependent format.
    /// </summary>
    private readonly string segCs;
    private readonly string segDs;
    private readonly string segEs;
    private readonly string segFs;
    private readonly string segGs;
    private readonly string segSs;
    private readonly string eFlags;
    private readonly string directionFlag;
    private readonly string signFlag;
    private readonly string zeroFlag;
    private readonly string auxCarryFlag;
    private readonly string parityFlag;
    private readonly string carryFlag;
    private readonly string dr0;
    private readonly string dr1;
    private readonly string dr2;
    private readonly string dr3;
    private readonly string dr6;
    private readonly string dr7;
    private readonly string rax;
    private readonly string rcx;
    private readonly string rdx;
    private readonly string rbx;
    private readonly string rsp;
    private readonly string rbp;
    private readonly string rsi;
    private readonly string rdi;
    private readonly string r8;
    private readonly string r9;
    private readonly string r10;
    private readonly string r11;
    private readonly string r12;
    private readonly string r13;
    private readonly string r14;
    private readonly string r15;
    private readonly string rip;

    /// <summary>
    /// Reads the current target process from App.ProcessAnalyzer.Instance at construction, so the
    /// bitness used is the one at that moment. Every assignment is independent of the others, so
    /// their order does not matter.
    /// </summary>
    internal ArchitectureInfo(NativeMethods2.ContextState state) {
        // When Is32Bit is true the format is resource 105000144, otherwise 105000138. The debug and
        // general registers and Rip all share this one format string, so they render alike for a
        // given target.
        string format = App.ProcessAnalyzer.Instance.TargetProcess.Is32Bit ? ResourceStringTable.GetString(105000144) : ResourceStringTable.GetString(105000138);
        rsi = state.Rsi.ToString(format);
        rdi = state.Rdi.ToString(format);
        r8 = state.R8.ToString(format);
        r9 = state.R9.ToString(format);
        r10 = state.R10.ToString(format);
        r11 = state.R11.ToString(format);
        r12 = state.R12.ToString(format);
        r13 = state.R13.ToString(format);
        r14 = state.R14.ToString(format);
        r15 = state.R15.ToString(format);
        rip = state.Rip.ToString(format);
        // The segment registers always use resource 105000153 as their format, whatever the
        // target's bitness.
        segCs = state.SegCs.ToString(ResourceStringTable.GetString(105000153));
        segDs = state.SegDs.ToString(ResourceStringTable.GetString(105000153));
        segEs = state.SegEs.ToString(ResourceStringTable.GetString(105000153));
        segFs = state.SegFs.ToString(ResourceStringTable.GetString(105000153));
        segGs = state.SegGs.ToString(ResourceStringTable.GetString(105000153));
        segSs = state.SegSs.ToString(ResourceStringTable.GetString(105000153));
        // EFlags always uses the format chosen for 32-bit targets, even when the target is
        // 64-bit.
        eFlags = state.EFlags.ToString(ResourceStringTable.GetString(105000144));
        // A BitArray built from a one-element int array numbers bits from the least significant,
        // so Get(0) is the lowest bit, and the cast to int keeps at most 32 bits of the value.
        // Example: a value of 0x44 sets bits 2 and 6, so parityFlag and zeroFlag get resource
        // 105030255, while directionFlag, signFlag, auxCarryFlag and carryFlag get 105050601.
        BitArray bitArray = new BitArray(new int[1] { (int)state.EFlags });
        // Each flag field is resource 105030255 when its bit is set and 105050601 when it is
        // clear. Bits 10, 7, 6, 4, 2 and 0 are the direction, sign, zero, auxiliary carry, parity
        // and carry flags.
        directionFlag = bitArray.Get(10) ? ResourceStringTable.GetString(105030255) : ResourceStringTable.GetString(105050601);
        signFlag = bitArray.Get(7) ? ResourceStringTable.GetString(105030255) : ResourceStringTable.GetString(105050601);
        zeroFlag = bitArray.Get(6) ? ResourceStringTable.GetString(105030255) : ResourceStringTable.GetString(105050601);
        auxCarryFlag = bitArray.Get(4) ? ResourceStringTable.GetString(105030255) : ResourceStringTable.GetString(105050601);
        parityFlag = bitArray.Get(2) ? ResourceStringTable.GetString(105030255) : ResourceStringTable.GetString(105050601);
        carryFlag = bitArray.Get(0) ? ResourceStringTable.GetString(105030255) : ResourceStringTable.GetString(105050601);
        rax = state.Rax.ToString(format);
        rcx = state.Rcx.ToString(format);
        rdx = state.Rdx.ToString(format);
        rbx = state.Rbx.ToString(format);
        rsp = state.Rsp.ToString(format);
        rbp = state.Rbp.ToString(format);
        dr0 = state.Dr0.ToString(format);
        dr1 = state.Dr1.ToString(format);
        dr2 = state.Dr2.ToString(format);
        dr3 = state.Dr3.ToString(format);
        dr6 = state.Dr6.ToString(format);
        dr7 = state.Dr7.ToString(format);
    }

    /// <summary>
    /// The getters are plain accessors for the strings fixed in the constructor. They do no
    /// formatting and never reflect later changes to the state.
    /// </summary>
    public string GetSegCs() {
        return segCs;
    }

    public string GetSegDs() {
        return segDs;
    }

    public string GetSegEs() {
        return segEs;
    }

    public string GetSegFs() {
        return segFs;
    }

    public string GetSegGs() {
        return segGs;
    }

    public string GetSegSs() {
        return segSs;
    }

    public string GetEFlags() {
        return eFlags;
    }

    public string GetDirectionFlag() {
        return directionFlag;
    }

    public string GetSignFlag() {
        return signFlag;
    }

    public string GetZeroFlag() {
        return zeroFlag;
    }

    public string GetAuxCarryFlag() {
        return auxCarryFlag;
    }

    public string GetParityFlag() {
        return parityFlag;
    }

    public string GetCarryFlag() {
        return carryFlag;
    }

    public string GetDr0() {
        return dr0;
    }

    public string GetDr1() {
        return dr1;
    }

    public string GetDr2() {
        return dr2;
    }

    public string GetDr3() {
        return dr3;
    }

    public string GetDr6() {
        return dr6;
    }

    public string GetDr7() {
        return dr7;
    }

    public string GetRax() {
        return rax;
    }

    public string GetRcx() {
        return rcx;
    }

    public string GetRdx() {
        return rdx;
    }

    public string GetRbx() {
        return rbx;
    }

    public string GetRsp() {
        return rsp;
    }

    public string GetRbp() {
        return rbp;
    }

    public string GetRsi() {
        return rsi;
    }

    public string GetRdi() {
        return rdi;
    }

    public string GetR8() {
        return r8;
    }

    public string GetR9() {
        return r9;
    }

    public string GetR10() {
        return r10;
    }

    public string GetR11() {
        return r11;
    }

    public string GetR12() {
        return r12;
    }

    public string GetR13() {
        return r13;
    }

    public string GetR14() {
        return r14;
    }

    public string GetR15() {
        return r15;
    }

    /// <summary>
    /// Rip, in the bitness-dependent format.
    /// </summary>
    public string GetRip() {
        return rip;
    }
}
