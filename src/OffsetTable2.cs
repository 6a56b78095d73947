/*
 * Resolves an address as a table's base address plus the offset stored at a key's index. The value
 * returned by GetHashState serves as that index into the chosen table's Offsets array, after the
 * key, the table index and the offset index have each been checked.
 */
using System;

/// <summary>
/// Holds a set of tables of base addresses and offsets.
/// </summary>
public readonly struct OffsetTable2
{
	/// <summary>
	/// The tables held by this instance.
	/// </summary>
	public readonly AssemblerError[] Tables;

	/// <summary>
	/// Initializes a new instance of the <see cref="OffsetTable2"/> struct.
	/// </summary>
	/// <param name="all">All tables.</param>
	internal OffsetTable2(AssemblerError[] all) => Tables = all;

	/// <summary>
	/// Gets the address for a key from one of the tables.
	/// </summary>
	/// <param name="exportIndex">The key.</param>
	/// <param name="i">Table index</param>
	/// <returns>The base address of the table plus the offset for the key</returns>
	public ulong ResolveAddress(in ResourceKey exportIndex, int i)
	{
		if (exportIndex.IsEmpty())
			throw new ArgumentException(ResourceStringTable.GetString(105054915), ResourceStringTable.GetString(105054722));

		if (exportIndex.GetHashState() < 0)
			throw new ArgumentException(ResourceStringTable.GetString(105054729), ResourceStringTable.GetString(105054834));

		// Casting to uint turns a negative index into a large value, so one comparison rejects
		// both i < 0 and i >= Length.
		if (Tables == null || (uint)i >= (uint)Tables.Length)
			throw new ArgumentOutOfRangeException(ResourceStringTable.GetString(105054841));

		var export = Tables[i];
		if (export.Offsets == null || exportIndex.GetHashState() >= export.Offsets.Length)
			throw new ArgumentOutOfRangeException(ResourceStringTable.GetString(105069956), $"{ResourceStringTable.GetString(105069971)}{exportIndex.GetHashState()}{ResourceStringTable.GetString(105070006)}{export.Offsets?.Length ?? 0}{ResourceStringTable.GetString(105070061)}{ResourceStringTable.GetString(105069837)}{ResourceStringTable.GetString(105045964)}{ResourceStringTable.GetString(105069867)}{ResourceStringTable.GetString(105069897)}{ResourceStringTable.GetString(105069908)}{ResourceStringTable.GetString(105045964)}{ResourceStringTable.GetString(105069924)}{ResourceStringTable.GetString(105008741)}{ResourceStringTable.GetString(105069943)}{ResourceStringTable.GetString(105069701)}");

		// With BaseAddress 0x1000, Offsets [0x10, 0x20] and a hash state of 1, the result is
		// 0x1020.
		return export.BaseAddress + export.Offsets[exportIndex.GetHashState()];
	}
}
