/*
 * Checks that a string instruction's memory operand has the form required by the writer's current
 * memory mode, then reports either a mismatch built from the writer or a plain template result.
 */
using System;

internal sealed class SegmentOverrideEncoder : InstructionEncoder3
{
    private readonly KeyDescriptor mMismatchKey;
    private readonly KeyDescriptor mTemplateKey;

    public SegmentOverrideEncoder(string mismatchKey, string templateKey)
    {
        mMismatchKey = new KeyDescriptor(mismatchKey);
        mTemplateKey = new KeyDescriptor(templateKey);
    }

    public override void EncodeInstruction(ProfileSettings settings, in CodeWriter2 writer, out EncodingInfo info)
    {
        OperandKind2 expected;
        // Default mode takes the writer's own kind as expected, so it can never mismatch; each
        // address size requires its own operand kind; an unknown mode throws.
        switch (writer.GetMemoryMode())
        {
            case MemoryMode.Default:
                expected = writer.GetOperandKind();
                break;
            case MemoryMode.Address16:
                expected = OperandKind2.MemoryESDI;
                break;
            case MemoryMode.Address32:
                expected = OperandKind2.MemoryESEDI;
                break;
            case MemoryMode.Address64:
                expected = OperandKind2.MemoryESRDI;
                break;
            default:
                throw new InvalidOperationException();
        }

        if (writer.GetOperandKind() != expected)
        {
            // The mismatch result is built from the writer's state.
            info = new EncodingInfo(mMismatchKey, in writer, BlockKind.StringInstruction);
            return;
        }

        // On success only Kind and Template are set; every other field keeps its default.
        info = default;
        info.Kind = BlockKind.StringInstruction;
        info.Template = mTemplateKey;
    }
}
