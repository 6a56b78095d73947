/// <summary>
/// Decodes an instruction whose second operand is always the immediate 1. The code is picked by
/// operand size: 32-bit, 64-bit, or the default for anything else. The first operand is a register
/// when mod is 3 and a memory operand otherwise, and the state is flagged as having an implicit
/// immediate.
/// </summary>
internal sealed class DefaultOperandEncoder : Encoder
{
  private readonly Operand defaultCode;

  private readonly Operand code32;

  private readonly Operand code64;

  public DefaultOperandEncoder(Operand defaultCode, Operand code32, Operand code64)
  {
    this.defaultCode = defaultCode;
    this.code32 = code32;
    this.code64 = code64;
  }

  public override void EmitCode(Instruction instruction, ref CodeWriter2 writer)
  {
    ref Instruction.InstructionState state = ref instruction.state;
    if (state.operandSize != OperandKind.Size32)
    {
      if (state.operandSize != OperandKind.Size64)
      {
        writer.SetCode(defaultCode);
      }
      else
      {
        writer.SetCode(code64);
      }
    }
    else
    {
      writer.SetCode(code32);
    }
    if (state.mod == 3U)
    {
      // The register index is rm plus the extra base, and each operand size adds its own fixed
      // offset into the register enumeration. For example, rm 2 with extra base 8 at 32-bit gives
      // 10 + 37 = 47.
      uint num = state.rm + state.extraBaseRegister;
      if (state.operandSize == OperandKind.Size32)
      {
        writer.SetOperand0Register((Register2)(int)(num + 37U));
      }
      else if (state.operandSize == OperandKind.Size64)
      {
        writer.SetOperand0Register((Register2)(int)(num + 53U));
      }
      else
      {
        writer.SetOperand0Register((Register2)(int)(num + 21U));
      }
    }
    else
    {
      writer.SetOperand0Kind(OperandKind2.Memory);
      instruction.ReadMemoryOperand(ref writer);
    }
    writer.SetOperand1Kind(OperandKind2.Immediate8);
    writer.SetImmediate8(1U);
    state.flags |= InstructionFlags.ImplicitImmediate;
  }
}
