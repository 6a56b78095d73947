/// <summary>
/// Writes one of three operands chosen by the instruction state's kind (register, memory or
/// anything else), then either a register computed from that state or a memory operand kind
/// followed by the instruction's default encoding.
/// </summary>
internal sealed class MemoryOperandEncoder : Encoder
{
    private readonly Operand mDefaultOperand;
    private readonly Operand mRegisterOperand;
    private readonly Operand mMemoryOperand;

    public MemoryOperandEncoder(Operand defaultOperand, Operand registerOperand, Operand memoryOperand)
    {
        mDefaultOperand = defaultOperand;
        mRegisterOperand = registerOperand;
        mMemoryOperand = memoryOperand;
    }

    public override void EncodeOperand(Instruction instruction, ref CodeWriter2 writer)
    {
        ref Instruction.InstructionState state = ref instruction.State;
        if (state.Kind == OperandKind.Register)
        {
            writer.WriteOperand(mRegisterOperand);
        }
        else if (state.Kind == OperandKind.Memory)
        {
            writer.WriteOperand(mMemoryOperand);
        }
        else
        {
            writer.WriteOperand(mDefaultOperand);
        }

        // Only a Constant of 3 emits a register; any other value takes the memory path below.
        if (state.Constant == 3)
        {
            // The sum is offset by a different base per kind, so index 2 with a Register kind
            // writes Register2 value 39, with Memory 55, otherwise 23.
            uint index = state.BaseIndex + state.Offset;

            if (state.Kind == OperandKind.Register)
            {
                writer.WriteRegister((Register2)(index + 37));
            }
            else if (state.Kind == OperandKind.Memory)
            {
                writer.WriteRegister((Register2)(index + 53));
            }
            else
            {
                writer.WriteRegister((Register2)(index + 21));
            }
        }
        else
        {
            // The memory kind is written before the default encoding runs.
            writer.WriteOperandKind(OperandKind2.Memory);
            instruction.EncodeDefault(ref writer);
        }
    }
}
