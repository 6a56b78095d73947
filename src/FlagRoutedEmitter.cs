/*
 * Emits an instruction by choosing a table entry from the instruction's flags: the single handler
 * when its flags match, otherwise the default.
 */
using System;

internal sealed class FlagRoutedEmitter : Encoder
{
	private readonly TableEntry defaultHandler;

	private readonly ResultPair[] handlers;

	public FlagRoutedEmitter(TableEntry defaultHandler, TableEntry handler, EmitFlags flags)
	{
		// A null default handler throws at construction, so Emit never has a null entry to fall
		// back to.
		this.defaultHandler = defaultHandler ?? throw new ArgumentNullException(ResourceStringTable.GetString(105068919));
		handlers = new ResultPair[1]
		{
			new ResultPair(handler, flags)
		};
	}

	public override void Emit(Instruction instruction, ref CodeWriter2 writer)
	{
		TableEntry selected = defaultHandler;
		EmitFlags mrb = instruction.mrb;
		ResultPair[] array = handlers;
		for (int i = 0; i < array.Length; i++)
		{
			ResultPair pair = array[i];
			// Any shared bit selects the pair. For example, pair flags 0b0100 and mrb 0b0110 pick
			// the handler.
			if ((mrb & pair.Secondary) != 0)
			{
				selected = pair.win;
				break;
			}
		}
		selected.Emit(instruction, ref writer);
	}
}
