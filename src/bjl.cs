/*
 * Turns instruction descriptions into calls on a CodeWriter2 through a set of Encoder and
 * TableEntry subclasses. Each one reads the InstructionState reached by ref through
 * instruction.mqz, picks an Operand code by width or flag bits, and then writes registers, a
 * memory operand or an immediate to the writer passed by ref. Some of them also set bits in
 * mqz.mtg or call back into the instruction (msg, msi, msj) while encoding. InputDialogViewModel
 * checks Text with caller-supplied functions and records Ok or Cancel before invoking CloseAction,
 * and GammaCorrection raises channel fractions to reciprocal exponents.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Media;
using App;

/// <summary>
/// Sends two kinds of instruction to instruction.msj: those with mrk set and those whose mqz.msy is
/// 3. Every other instruction is passed to the wrapped fallback entry, so fallback never sees the
/// first two kinds.
/// </summary>
internal sealed class PrefixAwareEmitter : Encoder
{
    private readonly TableEntry fallback;

    public PrefixAwareEmitter(TableEntry fallback) {
        // A null fallback is refused here, so Encode can call it without a null check.
        this.fallback = fallback ?? throw new ArgumentNullException(ResourceStringTable.GetString(105068718));
    }

    public override void Encode(Instruction instruction, ref CodeWriter2 writer) {
        if (instruction.mrk)
        {
            instruction.msj(ref writer);
            return;
        }

        if (instruction.mqz.msy == 3u)
        {
            instruction.msj(ref writer);
            return;
        }

        fallback.Encode(instruction, ref writer);
    }
}
internal sealed class CacheWritebackEmitter : TableEntry
{
    public override void Encode(Instruction instruction, ref CodeWriter2 writer) {
        // Writes Wbinvd alone when bit 16384 is set in mrb or when mth is not AddressMode 2; only
        // the remaining case gets the mse call.
        if ((instruction.mrb & (EmitFlags)16384u) != 0 || instruction.mqz.mth != (AddressMode)2u)
        {
            writer.aeez(Operand.Wbinvd);
            return;
        }

        // mse runs before Wbnoinvd is written, so anything it writes comes first on the writer.
        instruction.mse(ref writer);
        writer.aeez(Operand.Wbnoinvd);
    }
}
internal sealed class MemoryOperandEncoder8 : TableEntry
{
    private readonly Operand code;

    private readonly Register2 register;

    public MemoryOperandEncoder8(Operand code, Register2 register) {
        this.code = code;
        this.register = register;
    }

    /// <summary>
    /// Writes code and register, copies mtb into mra, and then picks one of three layouts from mtp:
    /// kind 2 writes aehd(4), sets flag 512 in mtg and writes the mrv value twice; kind 1 writes
    /// aehd(3) and one mrv value; any other kind writes aehd(2) and the mru value. Every path ends
    /// with aegl(Memory).
    /// </summary>
    public override void Encode(Instruction instruction, ref CodeWriter2 writer) {
        ref InstructionState state = ref instruction.mqz;
        writer.aeez(code);
        writer.aejr(register);
        instruction.mra = state.mtb;
        if (state.mtp == (OperandKind)2)
        {
            writer.aehd(4u);
            state.mtg |= (InstructionFlags)512u;
            writer.aehs(instruction.mrv());
            writer.aeht(instruction.mrv());
            writer.aegl(OperandKind2.Memory);
            return;
        }

        if (state.mtp == (OperandKind)1)
        {
            writer.aehd(3u);
            writer.aehs(instruction.mrv());
            writer.aegl(OperandKind2.Memory);
            return;
        }

        writer.aehd(2u);
        writer.aehs(instruction.mru());
        writer.aegl(OperandKind2.Memory);
    }
}
internal sealed class ArithmeticEncoder : Encoder
{
    private readonly Operand code16;

    private readonly Operand code32;

    private readonly Operand code64;

    private readonly EncodingFlags encodingFlags;

    /// <summary>
    /// With this constructor encodingFlags keeps its default of zero, so Encode never calls msc and
    /// adds no bit to mtg.
    /// </summary>
    public ArithmeticEncoder(Operand code16, Operand code32, Operand code64) {
        this.code16 = code16;
        this.code32 = code32;
        this.code64 = code64;
    }

    public ArithmeticEncoder(Operand code16, Operand code32, Operand code64, EncodingFlags encodingFlags) {
        this.code16 = code16;
        this.code32 = code32;
        this.code64 = code64;
        this.encodingFlags = encodingFlags;
    }

    public override void Encode(Instruction instruction, ref CodeWriter2 writer) {
        ref InstructionState state = ref instruction.mqz;
        // Width selection: mto 1 takes code32, mto 2 takes code64, and any other value, 0
        // included, falls back to code16.
        if (state.mto == (OperandKind)1)
        {
            writer.aeez(code32);
        }
        else if (state.mto == (OperandKind)2)
        {
            writer.aeez(code64);
        }
        else
        {
            writer.aeez(code16);
        }

        if (state.msy == 3u)
        {
            // The register number is mta + mte offset by a per-width base of 37, 53 or 21, the
            // same choice made for the code. For example, mta 1 and mte 2 with mto 1 give
            // Register2 value 40.
            uint num = state.mta + state.mte;
            if (state.mto == (OperandKind)1)
            {
                writer.aejr((Register2)(num + 37u));
            }
            else if (state.mto == (OperandKind)2)
            {
                writer.aejr((Register2)(num + 53u));
            }
            else
            {
                writer.aejr((Register2)(num + 21u));
            }
        }
        else
        {
            writer.aegh(OperandKind2.Memory);
            instruction.mso(ref writer);
            // Only the low two bits of encodingFlags trigger the msc call.
            if ((encodingFlags & (EncodingFlags)3u) != 0)
            {
                instruction.msc(ref writer, encodingFlags);
            }

            // Bit 8 of encodingFlags shifted left by 10 becomes bit 8192 of mtg; any other flag
            // bits add nothing here. For example, encodingFlags 9 gives 9 & 8 = 8, and 8 << 10 =
            // 8192.
            state.mtg |= (InstructionFlags)(((uint)encodingFlags & 8u) << 10);
        }

        // Register and memory forms both end with an 8-bit immediate taken from mrt.
        writer.aegl(OperandKind2.Immediate8);
        writer.aehy(instruction.mrt());
    }
}
internal sealed class RelativeBranchEncoder : Encoder
{
    private readonly Register2 firstRegisterBase;

    private readonly Register2 memoryRegisterBase;

    private readonly Register2 secondRegisterBase;

    private readonly Operand code;

    public RelativeBranchEncoder(Register2 firstRegisterBase, Register2 memoryRegisterBase, Register2 secondRegisterBase, Operand code) {
        this.firstRegisterBase = firstRegisterBase;
        this.memoryRegisterBase = memoryRegisterBase;
        this.secondRegisterBase = secondRegisterBase;
        this.code = code;
    }

    public override void Encode(Instruction instruction, ref CodeWriter2 writer) {
        ref InstructionState state = ref instruction.mqz;
        writer.aeez(code);
        // num, the sum msz + mtc, is kept because it is compared with the memory operand's
        // register below.
        int num = (int)(state.msz + state.mtc);
        writer.aejr((Register2)(num + (int)firstRegisterBase));
        // The second register is mti added to secondRegisterBase, written through aejx rather than
        // aejr.
        writer.aejx((Register2)(state.mti + (uint)secondRegisterBase));
        if (state.msy == 3u)
        {
            // With msy 3 there is no memory operand, so msg is called and nothing more is written.
            instruction.msg();
            return;
        }

        writer.aegl(OperandKind2.Memory);
        instruction.msr(ref writer, memoryRegisterBase, (AddressingMode)0);
        if (instruction.mrc != 0)
        {
            // Reduces the writer's aejm value to a 0 to 31 index by subtracting 77 and masking;
            // subtraction binds before &, so a value below 77 wraps and is still masked into
            // range. For example, 80 gives 3 and 76 gives 31.
            uint num2 = (uint)writer.aejm() - 77u & 0x1Fu;
            // msg is called when any two of the first register index, mti and that memory index
            // are equal; this check runs only when mrc is nonzero.
            if (num == num2 || state.mti == num2 || num == state.mti)
            {
                instruction.msg();
            }
        }
    }
}
internal sealed class AccumulatorEncoder3 : Encoder
{
    private readonly Operand code32;

    private readonly Operand code64;

    public AccumulatorEncoder3(Operand code32, Operand code64) {
        this.code32 = code32;
        this.code64 = code64;
    }

    public override void Encode(Instruction instruction, ref CodeWriter2 writer) {
        ref InstructionState state = ref instruction.mqz;
        // msg is called here when mtj and mrc share a bit, but encoding carries on afterwards
        // rather than stopping.
        if ((state.mtj & instruction.mrc) != 0)
        {
            instruction.msg();
        }

        Register2 baseRegister;
        // A shared bit between mtg and mrd selects the 64-bit code with RAX as base; otherwise the
        // 32-bit code with EAX is used. The same base offsets both registers below.
        if (((uint)state.mtg & instruction.mrd) != 0)
        {
            writer.aeez(code64);
            baseRegister = Register2.RAX;
        }
        else
        {
            writer.aeez(code32);
            baseRegister = Register2.EAX;
        }

        writer.aejr((Register2)(state.msz + state.mtc + (uint)baseRegister));
        if (state.msy == 3u)
        {
            // With msy 3 the second register is mta + mte past the chosen base; otherwise a memory
            // operand is written through mso.
            writer.aeju((Register2)(state.mta + state.mte + (uint)baseRegister));
        }
        else
        {
            writer.aegl(OperandKind2.Memory);
            instruction.mso(ref writer);
        }

        writer.aego(OperandKind2.Immediate8);
        writer.aehy(instruction.mrt());
    }
}
internal sealed class ConditionalEncoder : TableEntry
{
    private readonly TableEntry defaultEntry;

    private readonly TableEntry prefixedEntry;

    public ConditionalEncoder(TableEntry defaultEntry, TableEntry prefixedEntry) {
        this.defaultEntry = defaultEntry;
        this.prefixedEntry = prefixedEntry;
    }

    /// <summary>
    /// Chooses prefixedEntry when mrk is set and defaultEntry otherwise. When the chosen entry
    /// reports zno, msi is called on the instruction before that entry encodes it.
    /// </summary>
    public override void Encode(Instruction instruction, ref CodeWriter2 writer) {
        TableEntry entry;
        if (instruction.mrk)
        {
            entry = prefixedEntry;
        }
        else
        {
            entry = defaultEntry;
        }

        if (entry.zno)
        {
            instruction.msi();
        }

        entry.Encode(instruction, ref writer);
    }
}
internal sealed class DivisionEncoder : TableEntry
{
    private readonly Operand code16;

    private readonly Operand code32;

    public DivisionEncoder(Operand code16, Operand code32) {
        this.code16 = code16;
        this.code32 = code32;
    }

    public override void Encode(Instruction instruction, ref CodeWriter2 writer) {
        // Any nonzero mto, including 2, takes the 32-bit code with EAX; only 0 takes the 16-bit
        // code with AX. DX is written as the second register in both cases.
        if (instruction.mqz.mto != (OperandKind)0)
        {
            writer.aeez(code32);
            writer.aejr(Register2.EAX);
        }
        else
        {
            writer.aeez(code16);
            writer.aejr(Register2.AX);
        }

        writer.aeju(Register2.DX);
    }
}
internal sealed class OperandCopyEncoder : Encoder
{
    private readonly Operand code;

    private readonly Operand alternateCode;

    public OperandCopyEncoder(Operand code, Operand alternateCode) {
        this.code = code;
        this.alternateCode = alternateCode;
    }

    /// <summary>
    /// Both codes are the same here, so the 128 flag in mtg makes no difference to the output.
    /// </summary>
    public OperandCopyEncoder(Operand code) {
        this.code = code;
        alternateCode = code;
    }

    public override void Encode(Instruction instruction, ref CodeWriter2 writer) {
        ref InstructionState state = ref instruction.mqz;
        if ((state.mtg & (InstructionFlags)128u) != 0)
        {
            writer.aeez(alternateCode);
        }
        else
        {
            writer.aeez(code);
        }

        // With msy 3, msg is called and no memory operand is written.
        if (state.msy == 3u)
        {
            instruction.msg();
            return;
        }

        writer.aegh(OperandKind2.Memory);
        instruction.mso(ref writer);
    }
}
