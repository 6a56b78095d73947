/*
 * Holds a label and a ModuleSession list that starts empty, not null.
 */
using System.Collections.Generic;

internal sealed class ItemGroup
{
	public string Label;

	public List<ModuleSession> Items = new List<ModuleSession>();
}
