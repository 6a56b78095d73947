/*
 * Yields Count archive entries from SymbolLoader.Layout.constants, starting at StartIndex and tagging
 * each with its index; yields nothing when Count is zero.
 */
using System.Collections;
using System.Collections.Generic;

public sealed class TileRange
{
	public int Columns;

	public int Count;

	public int Depth;

	public int StartIndex;

	public IEnumerable<ArchiveEntry> GetTiles()
	{
		if (Count == 0)
		{
			yield break;
		}
		int end = StartIndex + Count;
		for (int index = StartIndex; index < end; index++)
		{
			ArchiveEntry entry = SymbolLoader.Layout.constants[index];
			entry.SetTag(index);
			yield return entry;
		}
	}
}
