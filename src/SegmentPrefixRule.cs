/*
 * Chooses the formatting template for a source-index memory operand. The operand kind expected for
 * the current memory mode is SI, ESI or RSI addressing, or, in default mode, the operand's own
 * kind. That expected kind is compared with the actual one. If they differ, or a segment prefix is
 * present and OperandValidator.MatchesSegment reports a match with DS, the mismatch template is
 * used with the operand kind as its one slot. Otherwise the bare default template is used.
 */
using System;

internal sealed class SegmentPrefixRule : InstructionEncoder3
{
    private readonly KeyDescriptor mismatchTemplate;
    private readonly KeyDescriptor defaultTemplate;

    public SegmentPrefixRule(string mismatchText, string defaultText)
    {
        this.mismatchTemplate = new KeyDescriptor(mismatchText);
        this.defaultTemplate = new KeyDescriptor(defaultText);
    }

    public override void EncodeInstruction(ProfileSettings ctx, in CodeWriter2 info, out EncodingInfo res)
    {
        OperandKind2 accessBase;
        // Any memory mode other than these four throws InvalidOperationException.
        switch (info.GetMemoryMode())
        {
            case MemoryMode.Default:
                accessBase = info.GetOp0Kind();
                break;
            case MemoryMode.Bit16:
                accessBase = OperandKind2.MemorySegSI;
                break;
            case MemoryMode.Bit32:
                accessBase = OperandKind2.MemorySegESI;
                break;
            case MemoryMode.Bit64:
                accessBase = OperandKind2.MemorySegRSI;
                break;
            default:
                throw new System.InvalidOperationException();
        }
        // In default mode accessBase equals the operand kind, so the first test is always false
        // there and only the segment-prefix test decides.
        if (info.GetOp0Kind() != accessBase
        || (info.GetSegmentPrefix() != 0 && OperandValidator.MatchesSegment(Register2.DS, in info, ctx))
        )
        {
            res = new EncodingInfo();
            res.Kind = BlockKind.Segment;
            res.Template = mismatchTemplate;
            res.Count = 1;
            // The operand kind is narrowed to a byte and stored as a RegisterCode, so the mismatch
            // template can show it in its single slot.
            res.Slot0 = (RegisterCode)(byte)(int)info.GetOp0Kind();
            res.Index0 = 1;
        }
        else
        {
            // The default template gets no slots, because Count stays at zero.
            res = new EncodingInfo();
            res.Kind = BlockKind.Segment;
            res.Template = defaultTemplate;
        }
    }
}
