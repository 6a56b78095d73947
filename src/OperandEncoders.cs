/// <summary>
/// Decodes ModRM-style operands into the writer's register, memory and immediate slots. When Mod is
/// 3, Rm selects a register, and other Mod values read a memory operand through the instruction.
/// Reg is added to a base register to form the other operand. Each encoder can mark the instruction
/// invalid when fields it does not allow are set, but only where the instruction's check mask
/// enables that bit.
/// </summary>
internal sealed class MemoryOperandEncoder13 : Encoder
{
    private readonly Register2 regBaseRegister;
    private readonly Register2 rmBaseRegister;
    private readonly Operand operand;
    private readonly AddressingMode addressingMode;

    public MemoryOperandEncoder13(Register2 baseRegister, Operand operand, AddressingMode addressingMode)
    {
        regBaseRegister = baseRegister;
        rmBaseRegister = baseRegister;
        this.operand = operand;
        this.addressingMode = addressingMode;
    }

    public override void Encode(Instruction instruction, ref CodeWriter2 writer)
    {
        ref var state = ref instruction.State;
        // Flag bits 0x30, a nonzero vvvv or a mask register makes the form invalid. The check mask
        // decides which of these count.
        if ((((uint)state.Flags & 0x30u | state.InvalidVvvv | state.MaskRegister) & instruction.InvalidCheckMask) != 0u)
        {
            instruction.SetInvalid();
        }
        writer.SetOperand(operand);
        if (state.Mod == 3u)
        {
            // The register number is Rm plus its EVEX extension, offset from the base register.
            writer.SetRegister0((Register2)(state.Rm + state.RmExtensionEvex + (uint)rmBaseRegister));
            // In register form, flag 0x10 also makes the form invalid.
            if (((uint)state.Flags & 0x10u & instruction.InvalidCheckMask) != 0u)
            {
                instruction.SetInvalid();
            }
        }
        else
        {
            writer.SetKind0(OperandKind2.Memory);
            instruction.ReadMemoryOperand(ref writer, addressingMode);
        }
        // Reg with both extensions is set for both the register and memory forms.
        writer.SetRegister1((Register2)(state.Reg + state.RegExtension + state.RegExtensionEvex + (uint)regBaseRegister));
    }
}

internal sealed class ModRmMemoryEncoder2 : Encoder
{
    private readonly Register2 baseRegister;
    private readonly Operand operand;

    public ModRmMemoryEncoder2(Register2 baseRegister, Operand operand)
    {
        this.baseRegister = baseRegister;
        this.operand = operand;
    }

    public override void Encode(Instruction instruction, ref CodeWriter2 writer)
    {
        ref var state = ref instruction.State;
        // Only a nonzero vvvv is rejected here. Flags and mask registers are not checked.
        if ((state.InvalidVvvv & instruction.InvalidCheckMask) != 0u)
        {
            instruction.SetInvalid();
        }
        writer.SetOperand(operand);
        writer.SetRegister0((Register2)(state.Reg + state.RegExtension + (uint)baseRegister));
        // This encoder accepts only memory. Register form is invalid, but operand 0 has already
        // been set before the early return.
        if (state.Mod == 3u)
        {
            instruction.SetInvalid();
            return;
        }
        writer.SetKind1(OperandKind2.Memory);
        instruction.ReadMemoryOperand(ref writer);
    }
}

internal sealed class RegisterOperandEncoder10 : Encoder
{
    private readonly Operand operand32;
    private readonly Operand operand64;

    public RegisterOperandEncoder10(Operand operand32, Operand operand64)
    {
        this.operand32 = operand32;
        this.operand64 = operand64;
    }

    public override void Encode(Instruction instruction, ref CodeWriter2 writer)
    {
        ref var state = ref instruction.State;
        Register2 baseRegister;
        // The Wide flag chooses the 64-bit operand with RAX as the Rm base. Otherwise the 32-bit
        // operand with EAX is used.
        if ((state.Flags & InstructionFlags.Wide) != 0)
        {
            writer.SetOperand(operand64);
            baseRegister = Register2.RAX;
        }
        else
        {
            writer.SetOperand(operand32);
            baseRegister = Register2.EAX;
        }
        // Reg is offset by the fixed 225 and receives no extension bits, unlike Rm below.
        writer.SetRegister0((Register2)(state.Reg + 225u));
        if (state.Mod == 3u)
        {
            writer.SetRegister1((Register2)(state.Rm + state.RmExtension + (uint)baseRegister));
        }
        else
        {
            writer.SetKind1(OperandKind2.Memory);
            instruction.ReadMemoryOperand(ref writer);
        }
        writer.SetKind2(OperandKind2.Immediate8);
        // The immediate byte is read after the register or memory operand, so any bytes
        // ReadMemoryOperand consumes are read first.
        writer.SetImmediate8(instruction.ReadByte());
    }
}
