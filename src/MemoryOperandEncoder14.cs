/// <summary>
/// Decodes a three-operand form: operand 0 comes from reg, operand 1 from vvvv, and operand 2 is
/// either a register from rm when mod is 3 or a memory operand read with the configured addressing
/// mode. All three register fields are counted from one base register. The register form and the
/// memory form can be given separate codes.
/// </summary>
internal sealed class MemoryOperandEncoder14 : Encoder
{
  private readonly Register2 registerBase;

  private readonly Register2 vvvvBase;

  private readonly Register2 rmBase;

  private readonly Operand registerCode;

  private readonly Operand memoryCode;

  private readonly AddressingMode addressing;

  public MemoryOperandEncoder14(Register2 baseRegister, Operand registerCode, Operand memoryCode, AddressingMode addressing)
  {
    registerBase = baseRegister;
    vvvvBase = baseRegister;
    rmBase = baseRegister;
    this.registerCode = registerCode;
    this.memoryCode = memoryCode;
    this.addressing = addressing;
  }

  /// <summary>
  /// The single-code overload uses the same code for both the register form and the memory form.
  /// </summary>
  public MemoryOperandEncoder14(Register2 baseRegister, Operand code, AddressingMode addressing)
  {
    registerBase = baseRegister;
    vvvvBase = baseRegister;
    rmBase = baseRegister;
    registerCode = code;
    memoryCode = code;
    this.addressing = addressing;
  }

  public override void EmitCode(Instruction instruction, ref CodeWriter2 writer)
  {
    ref Instruction.InstructionState state = ref instruction.state;
    // Marks the instruction invalid when selected flag bits or the opmask value overlap the
    // instruction's invalid-check mask. The operands are still filled in afterwards.
    if ((((int)(uint)state.flags & 48 | (int)state.opmaskRegister) & (int)instruction.invalidCheckMask) != 0)
    {
      instruction.SetInvalidInstruction();
    }
    // The index is the sum of reg and both extra bases, added to the base register. For example,
    // reg 1 with extra bases 8 and 16 gives base + 25.
    writer.SetOperand0Register((Register2)(int)(state.reg + state.extraRegisterBase + state.extraRegisterBaseEvex + (uint)(int)this.registerBase));
    writer.SetOperand1Register((Register2)(int)(state.vvvv + (uint)(int)this.vvvvBase));
    if (state.mod == 3U)
    {
      writer.SetCode(registerCode);
      writer.SetOperand2Register((Register2)(int)(state.rm + state.extraBaseRegisterBase + state.extraBaseRegisterBaseEvex + (uint)(int)this.rmBase));
      return;
    }
    writer.SetCode(memoryCode);
    writer.SetOperand2Kind(OperandKind2.Memory);
    instruction.ReadMemoryOperand(ref writer, addressing);
  }
}
