/*
 * Writes register instructions into a CodeWriter2. OperandEncoder picks a 16-, 32- or 64-bit
 * operand form from the instruction's operand kind and maps register indices to Register2 values.
 * ImmediateMoveEncoder2 emits an 8-bit register move with an immediate. TitleRecord maps JSON
 * fields to a title record.
 */
using System.Text.Json.Serialization;

internal sealed class OperandEncoder : Encoder
{
	private readonly Operand _operand16;
	private readonly Operand _operand32;
	private readonly Operand _operand64;

	public OperandEncoder(Operand operand16, Operand operand32, Operand operand64)
	{
		_operand16 = operand16;
		_operand32 = operand32;
		_operand64 = operand64;
	}

	/// <summary>
	/// The register number is RegIndex plus RegExtension plus a base for the size (21, 37 or 53).
	/// For example, a 32-bit kind with RegIndex 2 and RegExtension 8 gives Register2 value 47.
	/// </summary>
	public override void EncodeInstruction(Instruction instruction, ref CodeWriter2 writer)
	{
		ref var Op = ref instruction.State;
		if (Op.Kind == OperandKind.Size32)
		{
			writer.WriteCode(_operand32);
			writer.AddRegister((Register2)(int)(Op.RegIndex + Op.RegExtension + 37U));
		}
		else if (Op.Kind == OperandKind.Size64)
		{
			writer.WriteCode(_operand64);
			writer.AddRegister((Register2)(int)(Op.RegIndex + Op.RegExtension + 53U));
		}
		else
		{
			writer.WriteCode(_operand16);
			writer.AddRegister((Register2)(int)(Op.RegIndex + Op.RegExtension + 21U));
		}

		// A Mod of 3 makes the r/m operand a register, mapped with the same size base. Any other
		// Mod makes it a memory operand, written by the instruction.
		if (Op.Mod == 3U)
		{
			var num = Op.RmIndex + Op.RmExtension;
			if (Op.Kind == OperandKind.Size32)
			{
				writer.AddRmRegister((Register2)(int)(num + 37U));
				return;
			}

			if (Op.Kind == OperandKind.Size64)
			{
				writer.AddRmRegister((Register2)(int)(num + 53U));
				return;
			}

			writer.AddRmRegister((Register2)(int)(num + 21U));
			return;
		}

		writer.SetOperandKind(OperandKind2.Memory);
		instruction.WriteMemory(ref writer);
	}
}

internal sealed class ImmediateMoveEncoder2 : TableEntry
{
	private readonly int _index;

	private readonly Register2[] _registers;

	private static readonly Register2[] Registers;

	public ImmediateMoveEncoder2(int index)
	{
		_index = index;
		_registers = Registers;
	}

	public override void EncodeImmediate(Instruction instruction, ref CodeWriter2 writer)
	{
		ref var Op = ref instruction.State;
		Register2 value;
		// With the Extended flag set, the register comes from the table at _index plus
		// RmExtension. Otherwise it is the Register2 value one past _index, so an index of 3 gives
		// 4.
		if ((Op.Flags & InstructionFlags.Extended) != 0)
		{
			value = _registers[_index + (int)Op.RmExtension];
		}
		else
		{
			value = (Register2)(_index + 1);
		}

		writer.WriteCode(Operand.Mov_r8_imm8);
		writer.AddRegister(value);
		writer.SetOperandKind(OperandKind2.Immediate8);
		writer.AddImmediate(instruction.GetImmediate());
	}
}
