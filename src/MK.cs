/// <summary>
/// Two operand encoders read decoded instruction fields (mod, reg, rm, their extension bits, vvvv
/// and operand size) and write the matching register, memory and immediate operands into a
/// CodeWriter2. ModRmOperandEncoder fills up to four slots: a register from reg, a register from
/// vvvv, either a register from rm or a memory operand, and an 8-bit immediate.
/// DisplacementOperandEncoder picks its operand by operand size and writes either a sized general
/// register or a memory operand. It can also apply broadcast, rounding and exception-suppression
/// flags to the memory form.
/// </summary>
internal sealed class ModRmOperandEncoder : Encoder
{
    private readonly Register2 baseRegister;
    private readonly Operand operand;
    private readonly AddressingMode addressingMode;
    public ModRmOperandEncoder(Register2 baseRegister, Operand operand, AddressingMode addressingMode)
    {
        this.baseRegister = baseRegister;
        this.operand = operand;
        this.addressingMode = addressingMode;
    }
    public override void EncodeOperands(Instruction instruction, ref CodeWriter2 writer)
    {
        ref Instruction.InstructionState state = ref instruction.State;
        // Only bits 0x30 of state.Flags, together with all prefix flags, are tested against the
        // forbidden set; a hit marks the instruction invalid, but encoding still continues.
        if ((((int)state.Flags & 0x30 | (int)state.PrefixFlags) & (int)instruction.ForbiddenFlags) != 0)
        {
            instruction.SetInvalid();
        }
        writer.SetOperand(operand);
        // Register numbers are offsets from baseRegister: with reg 2 and an extension of 8, the
        // result is baseRegister plus 10.
        writer.SetRegister0((Register2)(state.Reg + state.RegExtension + state.RegExtension2 + (uint)baseRegister));
        writer.SetRegister1((Register2)(state.Vvvv + (uint)baseRegister));
        // Mod 3 is the register-direct ModRM form; any other value means rm addresses memory.
        if (state.Mod == 3)
        {
            writer.SetRegister2((Register2)(state.Rm + state.RmExtensionX + (uint)baseRegister));
        }
        else
        {
            writer.SetOperandKind2(OperandKind2.Memory);
            instruction.EncodeMemory(ref writer, addressingMode);
        }
        writer.SetOperandKind3(OperandKind2.Immediate8);
        writer.SetImmediate8(instruction.GetImmediate8());
    }
}
internal sealed class DisplacementOperandEncoder : Encoder
{
    private readonly Operand operand16;
    private readonly Operand operand32;
    private readonly Operand operand64;
    /// <summary>
    /// Stays zero when the three-argument constructor is used, so the memory form then applies no
    /// extra flags.
    /// </summary>
    private readonly EncodingFlags encodingFlags;
    public DisplacementOperandEncoder(Operand operand16, Operand operand32, Operand operand64)
    {
        this.operand16 = operand16;
        this.operand32 = operand32;
        this.operand64 = operand64;
    }
    public DisplacementOperandEncoder(Operand operand16, Operand operand32, Operand operand64, EncodingFlags encodingFlags)
    {
        this.operand16 = operand16;
        this.operand32 = operand32;
        this.operand64 = operand64;
        this.encodingFlags = encodingFlags;
    }
    public override void EncodeOperands(Instruction instruction, ref CodeWriter2 writer)
    {
        ref Instruction.InstructionState state = ref instruction.State;
        // Any operand size other than 32 or 64 bits falls through to the 16-bit operand and
        // registers.
        if (state.OperandSize == OperandKind.Size32)
        {
            writer.SetOperand(operand32);
        }
        else if (state.OperandSize == OperandKind.Size64)
        {
            writer.SetOperand(operand64);
        }
        else
        {
            writer.SetOperand(operand16);
        }
        if (state.Mod == 3)
        {
            // With rm 1 and an extension of 8, the register is EAX plus 9 for 32-bit size.
            uint rm = state.Rm + state.RmExtensionB;
            if (state.OperandSize == OperandKind.Size32)
            {
                writer.SetRegister0(Register2.EAX + (int)rm);
            }
            else if (state.OperandSize == OperandKind.Size64)
            {
                writer.SetRegister0(Register2.RAX + (int)rm);
            }
            else
            {
                writer.SetRegister0(Register2.AX + (int)rm);
            }
        }
        else
        {
            writer.SetOperandKind0(OperandKind2.Memory);
            instruction.EncodeMemory(ref writer);
            if ((encodingFlags & (EncodingFlags.Broadcast | EncodingFlags.RoundingControl)) != 0)
            {
                instruction.ApplyEncodingFlags(ref writer, encodingFlags);
            }
            ref InstructionFlags flags = ref state.Flags;
            // The SuppressExceptions bit is shifted left by 10 into Flags; the OR can only set
            // this bit, never clear it.
            flags = (InstructionFlags)((uint)flags | ((uint)(encodingFlags & EncodingFlags.SuppressExceptions) << 10));
        }
    }
}
