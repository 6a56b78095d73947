/*
 * Expression that holds two registers, label and delta, and passes them to codegen.ukp together
 * with the declaration, the index and two true flags.
 */
using System.Runtime.CompilerServices;

internal sealed class ExpandBlock : ExpressionBase
{
	private readonly Register2 label;
	private readonly Register2 delta;

	public ExpandBlock(Register2 label, Register2 delta)
	{
		this.label = label;
		this.delta = delta;
	}

	public override void __nf01d22715eb935f2cc5eb173(CodeWriter codegen, in CodeWriter2 declaration, int index)
	{
		codegen.ukp(in declaration, index, label, delta, true, true);
	}
}
