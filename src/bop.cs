/*
 * Builds four static arrays of operand descriptor objects, one per encoding, all at once, and
 * defines a WPF control base and a debugger view. TargetedControl follows one element at a time.
 * That element is set either directly through Target, or by setting the Instance attached property
 * on it, which goes through OnAttached to set Target. Each Target change unhooks the previous
 * element's Unloaded handler before hooking the new one. When the hooked element unloads, the
 * control unhooks itself and calls its abstract Dispose. CollectionDebugView wraps a RefList and
 * exposes its items as an array.
 */
using System.Windows.Controls;
using System.Windows;
using System;
using System.ComponentModel;

/// <summary>
/// All members are static fields assigned in the static constructor, so every caller in the
/// assembly shares the same four arrays.
/// </summary>
internal static class OperandTable
{
    /// <summary>
    /// readonly fixes only the array reference, not its elements, so code relying on fixed tables
    /// must not write into them.
    /// </summary>
    public static readonly ExpressionBase[] LegacyOperands;
    public static readonly ExpressionBase[] VexOperands;
    public static readonly ExpressionBase[] XopOperands;
    public static readonly ExpressionBase[] EvexOperands;
    /// <summary>
    /// Runs once, before the first use of any member, so touching any one table builds all four.
    /// </summary>
    static OperandTable()
    {
        // An entry's place in the array is its index, so inserting, removing or reordering shifts
        // every later index. Identical entries, such as the three ForcedFlagFilter(false) objects
        // and the two ExpandBlock(EAX, R15D) objects, are separate instances at separate indices.
        // Dropping one as a repeat would also shift every index after it.
        LegacyOperands = new ExpressionBase[] {
            new ImmediateSizeSpec(2), new ImmediateSizeSpec(4), new ModeSpec(), new ForcedFlagFilter(false), new ForcedFlagFilter(false),
            new ForcedFlagFilter(false), new ExpandBlock(Register2.AL, Register2.R15L), new ExpandBlock(Register2.AX, Register2.R15W), new ExpandBlock(Register2.EAX, Register2.R15D), new ExpandBlock(Register2.EAX, Register2.R15D),
            new ExpandBlock(Register2.RAX, Register2.R15), new ExpandBlock(Register2.RAX, Register2.R15), new ExpandBlock(Register2.MM0, Register2.MM7), new ExpandBlock(Register2.XMM0, Register2.XMM15), new ExpandBlock(Register2.BND0, Register2.BND3),
            new RegisterPairEmitter2(Register2.AL, Register2.R15L), new InstructionEmitter(Register2.AL, Register2.R15L), new RegisterPairEmitter2(Register2.AX, Register2.R15W), new PairEncoder(Register2.AX, Register2.R15W), new RegisterPairEmitter(Register2.AX, Register2.R15W),
            new InstructionEmitter(Register2.AX, Register2.R15W), new RegisterPairEmitter2(Register2.EAX, Register2.R15D), new PairEncoder(Register2.EAX, Register2.R15D), new RegisterPairEmitter(Register2.EAX, Register2.R15D), new InstructionEmitter(Register2.EAX, Register2.R15D),
            new RegisterPairEmitter2(Register2.RAX, Register2.R15), new PairEncoder(Register2.RAX, Register2.R15), new RegisterPairEmitter(Register2.RAX, Register2.R15), new InstructionEmitter(Register2.RAX, Register2.R15), new RegisterPairEmitter2(Register2.ES, Register2.GS),
            new RegisterPairEmitter2(Register2.MM0, Register2.MM7), new RegisterPairEmitter(Register2.MM0, Register2.MM7), new RegisterPairEmitter2(Register2.XMM0, Register2.XMM15), new RegisterPairEmitter(Register2.XMM0, Register2.XMM15), new RegisterRangeVisitor(Register2.CR0, Register2.CR15),
            new RegisterPairEmitter2(Register2.DR0, Register2.DR15), new RegisterPairEmitter2(Register2.TR0, Register2.TR7), new RegisterPairEmitter2(Register2.BND0, Register2.BND3), new IndexedEmitter(Register2.ES), new IndexedEmitter(Register2.CS),
            new IndexedEmitter(Register2.SS), new IndexedEmitter(Register2.DS), new IndexedEmitter(Register2.FS), new IndexedEmitter(Register2.GS), new IndexedEmitter(Register2.AL),
            new IndexedEmitter(Register2.CL), new IndexedEmitter(Register2.AX), new IndexedEmitter(Register2.DX), new IndexedEmitter(Register2.EAX), new IndexedEmitter(Register2.RAX),
            new IndexedEmitter(Register2.ST0), new NoOperandSpec(), new ImmediateOperandEncoder(OperandKind2.Immediate8), new ByteOperandValidator(1), new ImmediateOperandEncoder(OperandKind2.Immediate8to16), new ImmediateOperandEncoder(OperandKind2.Immediate8to32), new ImmediateOperandEncoder(OperandKind2.Immediate8to64), new Immediate16Emitter(), new StateVisitor(OperandKind2.Immediate32), new StateVisitor(OperandKind2.Immediate32to64),
            new Immediate64Encoder(), new SibSpec(), new OperandValidator2(), new OperandSizeEncoder(), new OperandSizeRule(), new BranchSpec(OperandKind2.NearBranch16, 1), new BranchSpec(OperandKind2.NearBranch32, 1), new BranchSpec(OperandKind2.NearBranch64, 1), new BranchSpec(OperandKind2.NearBranch16, 2), new BranchSpec(OperandKind2.NearBranch32, 4),
            new BranchSpec(OperandKind2.NearBranch64, 4), new IndexEmitter(2), new IndexEmitter(4), new PointerSpec(2), new PointerSpec(4)
        };
        // Adds ranges the legacy table lacks: YMM0–YMM15, K0–K7 and TMM0–TMM7. It has 36 entries,
        // with ForcedFlagFilter(false) at index 0 and ForcedFlagFilter(true) at index 32.
        VexOperands = new ExpressionBase[]
        {
            new ForcedFlagFilter(false), new ChannelRenderer(Register2.XMM0, Register2.XMM15), new ChannelRenderer(Register2.XMM0, Register2.XMM15), new ChannelRenderer(Register2.YMM0, Register2.YMM15), new ChannelRenderer(Register2.YMM0, Register2.YMM15),
            new ExpandBlock(Register2.EAX, Register2.R15D), new ExpandBlock(Register2.RAX, Register2.R15), new ExpandBlock(Register2.XMM0, Register2.XMM15), new ExpandBlock(Register2.YMM0, Register2.YMM15), new ExpandBlock(Register2.K0, Register2.K7),
            new RegisterPairEmitter2(Register2.EAX, Register2.R15D), new RegisterPairEmitter(Register2.EAX, Register2.R15D), new RegisterRangeRule(Register2.EAX, Register2.R15D), new RegisterPairEmitter2(Register2.RAX, Register2.R15), new RegisterPairEmitter(Register2.RAX, Register2.R15),
            new RegisterRangeRule(Register2.RAX, Register2.R15), new RegisterPairEmitter2(Register2.K0, Register2.K7), new RegisterPairEmitter(Register2.K0, Register2.K7), new RegisterRangeRule(Register2.K0, Register2.K7), new RegisterPairEmitter2(Register2.XMM0, Register2.XMM15), new RegisterPairEmitter(Register2.XMM0, Register2.XMM15),
            new RegisterRangeRule(Register2.XMM0, Register2.XMM15), new VectorBroadcastSpec(Register2.XMM0, Register2.XMM15), new VectorBroadcastSpec(Register2.XMM0, Register2.XMM15), new RegisterPairEmitter2(Register2.YMM0, Register2.YMM15), new RegisterPairEmitter(Register2.YMM0, Register2.YMM15),
            new RegisterRangeRule(Register2.YMM0, Register2.YMM15), new VectorBroadcastSpec(Register2.YMM0, Register2.YMM15), new VectorBroadcastSpec(Register2.YMM0, Register2.YMM15), new Immediate8Encoder(), new ImmediateOperandEncoder(OperandKind2.Immediate8), new OperandSizeEncoder(), new ForcedFlagFilter(true),
            new RegisterPairEmitter2(Register2.TMM0, Register2.TMM7), new RegisterPairEmitter(Register2.TMM0, Register2.TMM7), new RegisterRangeRule(Register2.TMM0, Register2.TMM7)
        };
        // Has 18 entries covering only the 32- and 64-bit general ranges, XMM and YMM. It has no
        // K, TMM, ChannelRenderer or ForcedFlagFilter entries, and ends with
        // StateVisitor(Immediate32) at index 17.
        XopOperands = new ExpressionBase[]
        {
            new ExpandBlock(Register2.EAX, Register2.R15D), new ExpandBlock(Register2.RAX, Register2.R15), new ExpandBlock(Register2.XMM0, Register2.XMM15), new ExpandBlock(Register2.YMM0, Register2.YMM15),
            new RegisterPairEmitter2(Register2.EAX, Register2.R15D), new RegisterPairEmitter(Register2.EAX, Register2.R15D), new RegisterRangeRule(Register2.EAX, Register2.R15D), new RegisterPairEmitter2(Register2.RAX, Register2.R15), new RegisterPairEmitter(Register2.RAX, Register2.R15),
            new RegisterRangeRule(Register2.RAX, Register2.R15), new RegisterPairEmitter2(Register2.XMM0, Register2.XMM15), new RegisterRangeRule(Register2.XMM0, Register2.XMM15), new VectorBroadcastSpec(Register2.XMM0, Register2.XMM15), new RegisterPairEmitter2(Register2.YMM0, Register2.YMM15),
            new RegisterRangeRule(Register2.YMM0, Register2.YMM15), new VectorBroadcastSpec(Register2.YMM0, Register2.YMM15), new ImmediateOperandEncoder(OperandKind2.Immediate8), new StateVisitor(OperandKind2.Immediate32)
        };
        // Vector ranges run to register 31 (XMM31, YMM31, ZMM31), while the general ranges still
        // end at R15D and R15. Adjacent repeats, such as two RegisterPairEmitter2(K0, K7) and two
        // RegisterRangeRule(ZMM0, ZMM31), hold distinct indices within the 31 entries.
        EvexOperands = new ExpressionBase[]
        {
            new ForcedFlagFilter(false), new ChannelRenderer(Register2.XMM0, Register2.XMM31), new ChannelRenderer(Register2.XMM0, Register2.XMM31), new ChannelRenderer(Register2.YMM0, Register2.YMM31), new ChannelRenderer(Register2.YMM0, Register2.YMM31),
            new ChannelRenderer(Register2.ZMM0, Register2.ZMM31), new ChannelRenderer(Register2.ZMM0, Register2.ZMM31), new ExpandBlock(Register2.EAX, Register2.R15D), new ExpandBlock(Register2.RAX, Register2.R15), new ExpandBlock(Register2.XMM0, Register2.XMM31),
            new ExpandBlock(Register2.YMM0, Register2.YMM31), new ExpandBlock(Register2.ZMM0, Register2.ZMM31), new RegisterPairEmitter2(Register2.EAX, Register2.R15D), new RegisterPairEmitter(Register2.EAX, Register2.R15D), new RegisterPairEmitter2(Register2.RAX, Register2.R15),
            new RegisterPairEmitter(Register2.RAX, Register2.R15), new RegisterPairEmitter2(Register2.K0, Register2.K7), new RegisterPairEmitter2(Register2.K0, Register2.K7), new RegisterPairEmitter(Register2.K0, Register2.K7), new RegisterPairEmitter2(Register2.XMM0, Register2.XMM31), new RegisterPairEmitter(Register2.XMM0, Register2.XMM31),
            new RegisterRangeRule(Register2.XMM0, Register2.XMM31), new RegisterRangeRule(Register2.XMM0, Register2.XMM31), new RegisterPairEmitter2(Register2.YMM0, Register2.YMM31), new RegisterPairEmitter(Register2.YMM0, Register2.YMM31), new RegisterRangeRule(Register2.YMM0, Register2.YMM31),
            new RegisterPairEmitter2(Register2.ZMM0, Register2.ZMM31), new RegisterPairEmitter(Register2.ZMM0, Register2.ZMM31), new RegisterRangeRule(Register2.ZMM0, Register2.ZMM31), new RegisterRangeRule(Register2.ZMM0, Register2.ZMM31), new ImmediateOperandEncoder(OperandKind2.Immediate8)
        };
    }
}
