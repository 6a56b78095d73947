/*
 * Decides how an instruction is encoded by comparing its register with the base register implied
 * by the writer's memory mode. It uses the primary template in general and switches to the bare
 * fallback template when the registers match and the extra check does not pass.
 */
using System;

internal sealed class ArgumentRegisters : InstructionEncoder3 {
    private readonly KeyDescriptor primaryKey;
    private readonly KeyDescriptor fallbackKey;

    public ArgumentRegisters(string primary, string fallback) {
        primaryKey = new KeyDescriptor(primary);
        fallbackKey = new KeyDescriptor(fallback);
    }

    public override void EncodeInstruction(ProfileSettings settings, in CodeWriter2 writer, out EncodingInfo info) {
        Register2 baseRegister;
        // In Default mode the base is the writer's own aejj() register, so the register comparison
        // below always succeeds; an unknown mode throws InvalidOperationException.
        switch (writer.aeet()) {
            case MemoryMode.Default:
                baseRegister = writer.aejj();
                break;
            case MemoryMode.Bits16:
                baseRegister = Register2.BX;
                break;
            case MemoryMode.Bits32:
                baseRegister = Register2.EBX;
                break;
            case MemoryMode.Bits64:
                baseRegister = Register2.RBX;
                break;
            default:
                throw new InvalidOperationException();
        }
        // The fallback needs a register match and also either a default aegy() value or a failed
        // zeg check against DS.
        bool useFallback = writer.aejj() == baseRegister && (writer.aegy() == default || !OperandValidator.zeg(Register2.DS, in writer, settings));
        if (!useFallback) {
            info = new EncodingInfo(primaryKey, in writer, BlockKind.Implicit);
            return;
        }
        // On the fallback path every other field of the encoding info stays at its default value,
        // and only Template is set.
        info = default(EncodingInfo);
        info.Template = fallbackKey;
    }
}
