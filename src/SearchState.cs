using System.Collections.Generic;

/// <summary>
/// A label that lines were assembled against before its address was known. Offset is the address
/// it got. Matches holds the indices of the assembled chunks that use it, and Candidates, at the
/// same positions, the indices of the source lines they came from.
/// </summary>
internal sealed class SearchState
{
	public string Label { get; set; }

	public long Offset { get; set; }

	public List<int> Matches { get; } = new List<int>();

	public List<int> Candidates { get; } = new List<int>();
}
