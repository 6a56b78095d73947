/*
 * Emits the raw bytes of a data declaration. The constructor maps the declare operand to an
 * element width of 1, 2, 4 or 8 bytes, and Encode writes that many bytes for each element.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class DeclareDataDirective : EncodingBase
{
	private readonly int SizeInBytes;

	public DeclareDataDirective(Operand directive) : base(InstructionInfo.None, EncodingClass.AllModes, true, null, Array.Empty<ExpressionBase>())
	{
		// Any other operand throws InvalidOperationException, so only the four declare forms can
		// be constructed.
		SizeInBytes = directive switch
		{
			Operand.DeclareByte => 1, 
			Operand.DeclareWord => 2, 
			Operand.DeclareDword => 4, 
			Operand.DeclareQword => 8, 
			_ => throw new InvalidOperationException(), 
		};
	}

	public override void Encode(CodeWriter writer, in CodeWriter2 instruction)
	{
		// With DeclareWord and aeku() returning 3, length is 6, and aeky is called with the
		// indexes 0 to 5, one byte per call.
		int length = instruction.aeku() * SizeInBytes;
		for (int i = 0; i < length; i++)
		{
			writer.ukz(instruction.aeky(i));
		}
	}
}
