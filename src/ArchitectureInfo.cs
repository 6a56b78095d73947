/*
 * Builds a one-time snapshot of a NativeMethods2.ContextState as display strings. The constructor
 * formats every value it needs into a readonly slot field, and each GetSlotNN method only returns
 * its field. Most values use a format chosen by whether the current target process is 32-bit. Six
 * use one fixed format, one always uses the 32-bit format, and six hold one of two marker strings
 * picked by single bits of that same value. Nothing is recomputed afterwards, so a changed state
 * needs a new instance.
 */
using System.Collections;

public sealed class ArchitectureInfo {
    /// <summary>
    /// Slots 01–06 hold values in one fixed format, 07 holds the value whose bits drive 08–13, and
    /// 14–36 hold values in the bitness-dependent format. The numbering follows the getters, not
    /// the assignment order in the constructor.
    /// </summary>
    private readonly string slot01;
    private readonly string slot02;
    private readonly string slot03;
    private readonly string slot04;
    private readonly string slot05;
    private readonly string slot06;
    private readonly string slot07;
    private readonly string slot08;
    private readonly string slot09;
    private readonly string slot10;
    private readonly string slot11;
    private readonly string slot12;
    private readonly string slot13;
    private readonly string slot14;
    private readonly string slot15;
    private readonly string slot16;
    private readonly string slot17;
    private readonly string slot18;
    private readonly string slot19;
    private readonly string slot20;
    private readonly string slot21;
    private readonly string slot22;
    private readonly string slot23;
    private readonly string slot24;
    private readonly string slot25;
    private readonly string slot26;
    private readonly string slot27;
    private readonly string slot28;
    private readonly string slot29;
    private readonly string slot30;
    private readonly string slot31;
    private readonly string slot32;
    private readonly string slot33;
    private readonly string slot34;
    private readonly string slot35;
    private readonly string slot36;

    /// <summary>
    /// Reads the current target process from App.ProcessAnalyzer.Instance at construction, so the
    /// bitness used is the one at that moment. Every assignment is independent of the others, so
    /// their order does not matter.
    /// </summary>
    internal ArchitectureInfo(NativeMethods2.ContextState state) {
        // When Is32Bit is true the format is resource 105000144, otherwise 105000138. Slots 14–36
        // all share this one format string, so they render alike for a given target.
        string format = App.ProcessAnalyzer.Instance.TargetProcess.Is32Bit ? ResourceStringTable.GetString(105000144) : ResourceStringTable.GetString(105000138);
        slot26 = state.Rsi.ToString(format);
        slot27 = state.Rdi.ToString(format);
        slot28 = state.R8.ToString(format);
        slot29 = state.R9.ToString(format);
        slot30 = state.R10.ToString(format);
        slot31 = state.R11.ToString(format);
        slot32 = state.R12.ToString(format);
        slot33 = state.R13.ToString(format);
        slot34 = state.R14.ToString(format);
        slot35 = state.R15.ToString(format);
        slot36 = state.Rip.ToString(format);
        // Slots 01–06 always use resource 105000153 as their format, whatever the target's
        // bitness.
        slot01 = state.SegCs.ToString(ResourceStringTable.GetString(105000153));
        slot02 = state.SegDs.ToString(ResourceStringTable.GetString(105000153));
        slot03 = state.SegEs.ToString(ResourceStringTable.GetString(105000153));
        slot04 = state.SegFs.ToString(ResourceStringTable.GetString(105000153));
        slot05 = state.SegGs.ToString(ResourceStringTable.GetString(105000153));
        slot06 = state.SegSs.ToString(ResourceStringTable.GetString(105000153));
        // Slot 07 always uses the format chosen for 32-bit targets, even when the target is
        // 64-bit.
        slot07 = state.EFlags.ToString(ResourceStringTable.GetString(105000144));
        // A BitArray built from a one-element int array numbers bits from the least significant,
        // so Get(0) is the lowest bit, and the cast to int keeps at most 32 bits of the value.
        // Example: a value of 0x44 sets bits 2 and 6, so slot12 and slot10 get resource 105030255,
        // while slots 08, 09, 11 and 13 get 105050601.
        BitArray bitArray = new BitArray(new int[1] { (int)state.EFlags });
        // Each marker slot is resource 105030255 when its bit is set and 105050601 when it is
        // clear. Slots 08–13 map to bits 10, 7, 6, 4, 2 and 0 in that order.
        slot08 = bitArray.Get(10) ? ResourceStringTable.GetString(105030255) : ResourceStringTable.GetString(105050601);
        slot09 = bitArray.Get(7) ? ResourceStringTable.GetString(105030255) : ResourceStringTable.GetString(105050601);
        slot10 = bitArray.Get(6) ? ResourceStringTable.GetString(105030255) : ResourceStringTable.GetString(105050601);
        slot11 = bitArray.Get(4) ? ResourceStringTable.GetString(105030255) : ResourceStringTable.GetString(105050601);
        slot12 = bitArray.Get(2) ? ResourceStringTable.GetString(105030255) : ResourceStringTable.GetString(105050601);
        slot13 = bitArray.Get(0) ? ResourceStringTable.GetString(105030255) : ResourceStringTable.GetString(105050601);
        slot20 = state.Rax.ToString(format);
        slot21 = state.Rcx.ToString(format);
        slot22 = state.Rdx.ToString(format);
        slot23 = state.Rbx.ToString(format);
        slot24 = state.Rsp.ToString(format);
        slot25 = state.Rbp.ToString(format);
        slot14 = state.Dr0.ToString(format);
        slot15 = state.Dr1.ToString(format);
        slot16 = state.Dr2.ToString(format);
        slot17 = state.Dr3.ToString(format);
        slot18 = state.Dr6.ToString(format);
        slot19 = state.Dr7.ToString(format);
    }

    /// <summary>
    /// The getters are plain accessors for the strings fixed in the constructor. They do no
    /// formatting and never reflect later changes to the state.
    /// </summary>
    public string GetSlot01() {
        return slot01;
    }

    public string GetSlot02() {
        return slot02;
    }

    public string GetSlot03() {
        return slot03;
    }

    public string GetSlot04() {
        return slot04;
    }

    public string GetSlot05() {
        return slot05;
    }

    public string GetSlot06() {
        return slot06;
    }

    public string GetSlot07() {
        return slot07;
    }

    public string GetSlot08() {
        return slot08;
    }

    public string GetSlot09() {
        return slot09;
    }

    public string GetSlot10() {
        return slot10;
    }

    public string GetSlot11() {
        return slot11;
    }

    public string GetSlot12() {
        return slot12;
    }

    public string GetSlot13() {
        return slot13;
    }

    public string GetSlot14() {
        return slot14;
    }

    public string GetSlot15() {
        return slot15;
    }

    public string GetSlot16() {
        return slot16;
    }

    public string GetSlot17() {
        return slot17;
    }

    public string GetSlot18() {
        return slot18;
    }

    public string GetSlot19() {
        return slot19;
    }

    public string GetSlot20() {
        return slot20;
    }

    public string GetSlot21() {
        return slot21;
    }

    public string GetSlot22() {
        return slot22;
    }

    public string GetSlot23() {
        return slot23;
    }

    public string GetSlot24() {
        return slot24;
    }

    public string GetSlot25() {
        return slot25;
    }

    public string GetSlot26() {
        return slot26;
    }

    public string GetSlot27() {
        return slot27;
    }

    public string GetSlot28() {
        return slot28;
    }

    public string GetSlot29() {
        return slot29;
    }

    public string GetSlot30() {
        return slot30;
    }

    public string GetSlot31() {
        return slot31;
    }

    public string GetSlot32() {
        return slot32;
    }

    public string GetSlot33() {
        return slot33;
    }

    public string GetSlot34() {
        return slot34;
    }

    public string GetSlot35() {
        return slot35;
    }

    /// <summary>
    /// Slot36 holds Rip in the bitness-dependent format.
    /// </summary>
    public string GetSlot36() {
        return slot36;
    }
}
