/*
 * Decides whether a branch can be encoded with a direct 32-bit displacement or must go through a
 * stub. The constructor measures the instruction with a zero target; in a layout that is not
 * unpadded it commits to the direct form at once, and in 64-bit layouts it reserves at least 6
 * bytes. Accept locates the branch target and tries to resolve it. Until the target fits,
 * TryResolve allocates one stub block, and FormatOperand then encodes either the direct branch or
 * a RIP-relative operand through that stub.
 */
using System;

internal sealed class JumpDisplacementResolver : DecodedInstruction
{
    private readonly int bitWidth;
    private CodeWriter2 instruction;
    private TaggedReference target;
    private readonly uint shortLength;
    private AddressHolder stub;
    private bool useDirect;
    private bool resolved;

    public JumpDisplacementResolver(SectionLayout layout, StubTable stubs, in CodeWriter2 instruction) : base(stubs, instruction.GetIP())
    {
        bitWidth = layout.GetBitWidth();
        this.instruction = instruction;
        CodeWriter2 probe = instruction;
        probe.SetBranchTarget(0ul);
        shortLength = layout.GetCodeLength(in probe, 0ul);
        if (!layout.IsUnpadded())
        {
            marker = shortLength;
            useDirect = true;
            resolved = true;
            return;
        }
        if (layout.GetBitWidth() == 64)
        {
            // Keeps at least 6 bytes reserved even when the measured form is shorter, e.g. a
            // 2-byte encoding still gets marker 6.
            marker = Math.Max(shortLength, 6u);
            return;
        }
        marker = shortLength;
    }

    public override void Accept(SectionLayout layout)
    {
        target = layout.LocateItem(instruction.GetBranchTarget());
        TryResolve();
    }

    public override bool IsDirect()
    {
        return TryResolve();
    }

    private bool TryResolve()
    {
        // Once resolved it returns false, so only the call that first resolves reports true.
        if (resolved)
        {
            return false;
        }
        bool fits = bitWidth != 64 || target.IsOwnedBy(Writer);
        if (!fits)
        {
            // Measured from the end of the short encoding: target 0x10000000, base 0x100 and
            // length 5 give 0x0FFFFEFB, inside int range, so it fits.
            long displacement = (long)(target.GetHandle() - (baseAddress + shortLength));
            fits = int.MinValue <= displacement && displacement <= int.MaxValue;
        }
        if (fits)
        {
            if (stub != null)
            {
                stub.isUnresolved = false;
            }
            marker = shortLength;
            useDirect = true;
            resolved = true;
            return true;
        }
        if (stub == null)
        {
            stub = Writer.AddBlock();
        }
        return false;
    }

    public override string FormatOperand(CodeWriter codeWriter, out PrefixState prefixes, out bool isDirect)
    {
        string error;
        uint length;
        if (useDirect)
        {
            isDirect = true;
            instruction.SetBranchTarget(target.GetHandle());
            if (!codeWriter.TryEncode(in instruction, baseAddress, out length, out error))
            {
                prefixes = default(PrefixState);
                return DecodedInstruction.FormatError(error, in instruction);
            }
            prefixes = codeWriter.GetPrefixState();
            return null;
        }
        isDirect = false;
        prefixes = default(PrefixState);
        stub.cachedAddress = target.GetHandle();
        string failure = EncodeRipOperand(codeWriter, true, baseAddress, stub, out length, marker);
        if (failure != null)
        {
            return DecodedInstruction.FormatError(failure, in instruction);
        }
        return null;
    }
}
