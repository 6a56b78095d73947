/// <summary>
/// Emits an operand whose register depends on the operand size
/// </summary>
internal sealed class BodyEmitter : Encoder
{
    /// <summary>
    /// Holds one operand per operand size; Emit picks one by state.mto.
    /// </summary>
    private readonly Operand Operand16;
    private readonly Operand Operand32;
    private readonly Operand Operand64;
    /// <summary>
    /// The three-argument constructor leaves this at default (zero), which turns off both the
    /// prefix call and the extra bit in Emit.
    /// </summary>
    private readonly EncodingFlags Flags;

    public BodyEmitter(Operand operand16, Operand operand32, Operand operand64)
    {
        Operand16 = operand16;
        Operand32 = operand32;
        Operand64 = operand64;
    }

    public BodyEmitter(Operand operand16, Operand operand32, Operand operand64, EncodingFlags flags)
    {
        Operand16 = operand16;
        Operand32 = operand32;
        Operand64 = operand64;
        Flags = flags;
    }

    /// <inheritdoc />
    public override void Emit(Instruction instruction, ref CodeWriter2 writer)
    {
        ref Instruction.InstructionState state = ref instruction.mqz;
        // When state.msy is 3, the first operand is a register; any other value takes the memory
        // path.
        if (state.msy == 3u)
        {
            // The register number is mta + mte plus a size-dependent constant: with a sum of 2,
            // Bits32 gives 39, Bits64 gives 55 and any other size gives 23.
            uint register = state.mta + state.mte;
            if (state.mto == OperandKind.Bits32)
            {
                writer.aejr((Register2)(int)(register + 37u));
            }
            else if (state.mto == OperandKind.Bits64)
            {
                writer.aejr((Register2)(int)(register + 53u));
            }
            else
            {
                writer.aejr((Register2)(int)(register + 21u));
            }
        }
        else
        {
            writer.aegh(OperandKind2.Memory);
            instruction.mso(ref writer);
            // msc runs only if Flags has a bit inside PrefixMask.
            if ((Flags & EncodingFlags.PrefixMask) != 0)
            {
                instruction.msc(ref writer, Flags);
            }
            ref InstructionFlags flags = ref state.mtg;
            // Copies the bit of value 8 in Flags into mtg, shifted left by 10: Flags containing 8
            // adds 8192, otherwise nothing is added, and existing mtg bits stay.
            flags = (InstructionFlags)((uint)flags | ((uint)Flags & 8u) << 10);
        }
        // The second operand uses the same per-size constants on msz + mtc; for example, msz 1,
        // mtc 8 and Bits64 give 62 with Operand64. Sizes other than Bits32 and Bits64 fall through
        // to Operand16.
        if (state.mto == OperandKind.Bits32)
        {
            writer.aeez(Operand32);
            writer.aeju((Register2)(int)(state.msz + state.mtc + 37u));
            return;
        }
        if (state.mto == OperandKind.Bits64)
        {
            writer.aeez(Operand64);
            writer.aeju((Register2)(int)(state.msz + state.mtc + 53u));
            return;
        }
        writer.aeez(Operand16);
        writer.aeju((Register2)(int)(state.msz + state.mtc + 21u));
    }
}

/// <summary>
/// Emits a register operand followed by a memory reference
/// </summary>
internal sealed class ReferenceEmitter : Encoder
{
    private readonly Register2 BaseRegister;
    private readonly Register2 Offset;
    private readonly Operand Target;
    private readonly AddressingMode Mode;

    public ReferenceEmitter(Register2 baseRegister, Register2 offset, Operand target, AddressingMode mode)
    {
        BaseRegister = baseRegister;
        Offset = offset;
        Target = target;
        Mode = mode;
    }

    /// <inheritdoc />
    public override void Emit(Instruction instruction, ref CodeWriter2 writer)
    {
        ref Instruction.InstructionState state = ref instruction.mqz;
        if (instruction.mrc != 0u)
        {
            // When mrc is nonzero, msg is called if mtg has either bit of 48 set, the low four
            // bits of mtj are nonzero, or mtk is zero.
            if (((uint)state.mtg & 48u | state.mtj & 15u) != 0 || state.mtk == 0u)
            {
                instruction.msg();
            }
        }
        writer.aeez(Target);
        // The register is msz + mtc + mtl plus the numeric value of Offset, so Offset works as a
        // base number added to the state fields.
        writer.aeju((Register2)(int)(state.msz + state.mtc + state.mtl + (uint)(int)Offset));
        // When msy is 3, msg is called and no memory operand is written; otherwise the operand is
        // memory addressed from BaseRegister with Mode.
        if (state.msy == 3u)
        {
            instruction.msg();
            return;
        }
        writer.aegh(OperandKind2.Memory);
        instruction.msr(ref writer, BaseRegister, Mode);
    }
}
