/*
 * Resolves its stored indexes against the shared SymbolLoader.Layout into a name and a slice of
 * sections. Both return null while no layout is loaded.
 */
using System.Linq;

public sealed class PageWindow
{
	public int NameIndex;
	public int Offset;
	public int SkipCount;
	public uint TakeCount;
	public int Weight;
	public uint Stamp;
	public int Level;
	public uint Mask;
	[ScaleBounds(Minimum = 24.1f)]
	public int Scale;
	[ScaleBounds(Minimum = 24.1f)]
	public uint Span;

	public string Name
	{
		get
		{
			if (SymbolLoader.Layout != null)
			{
				return SymbolLoader.Layout.GetName(this.NameIndex);
			}
			return null;
		}
	}

	public MemberNode[] PageItems
	{
		get
		{
			if (SymbolLoader.Layout != null)
			{
				// With SkipCount 3 and TakeCount 2 this yields sections 3 and 4.
				return SymbolLoader.Layout.sections.Skip(this.SkipCount).Take((int)this.TakeCount)
					.ToArray();
			}
			return null;
		}
	}
}
