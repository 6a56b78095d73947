internal static partial class LookupTables
{
	/// <summary>
	/// Built once during type initialisation. readonly fixes only the array reference, not its
	/// elements.
	/// </summary>
	internal static readonly uint[] PrimaryTable = CreatePrimaryTable();

	internal static readonly uint[] SecondaryTable = CreateSecondaryTable();
}
