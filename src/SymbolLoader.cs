/*
 * The state every IL2CPP reader shares: the loaded global metadata (Layout), the native binary read
 * beside it (CurrentBinary) and the metadata version that picks row layouts (Threshold). Load runs
 * the whole pipeline: metadata first, so that Threshold is set, then the binary, the search for its
 * two registration tables, and the reading of the binary tables they point to.
 */
using System.IO;
using System.Linq;

public static class SymbolLoader
{
	/// <summary>
	/// The parsed global metadata, or null while nothing is loaded.
	/// </summary>
	public static ModuleImage Layout;

	/// <summary>
	/// The native binary whose tables belong to Layout, or null while nothing is loaded.
	/// </summary>
	public static MetadataReader3 CurrentBinary;

	/// <summary>
	/// The refined metadata version, such as 24.4 or 27.1, that ScaleBounds attributes are compared
	/// with.
	/// </summary>
	public static float Threshold;

	public static readonly LoaderOptions Options = new LoaderOptions();

	/// <summary>
	/// Loads a game's global metadata and its PE binary. engineVersion holds the engine release
	/// numbers (year, minor, patch). Returns false when either registration table cannot be found.
	/// </summary>
	public static bool Load(byte[] binaryBytes, byte[] metadataBytes, int[] engineVersion)
	{
		Layout = null;
		CurrentBinary = null;
		TypeSizeCalculator.ClearFieldAttributeCache();
		ModuleImage image = ModuleImage.Load(metadataBytes, engineVersion);
		Layout = image;
		SymbolTable binary = new SymbolTable(new MemoryStream(binaryBytes, 0, binaryBytes.Length, false, true));
		CurrentBinary = binary;
		// Before 24.2 the code registration counts the methods that have a pointer slot.
		int methodCount = image.entries.Count(method => method.MethodIndex >= 0);
		(ulong codeRegistration, ulong metadataRegistration) = binary.LocateRegistrations(methodCount, image.sections.Length);
		if (codeRegistration == 0uL || metadataRegistration == 0uL)
		{
			return false;
		}
		binary.ReadTables(codeRegistration, metadataRegistration);
		TypeSizeCalculator.InitializeBindings();
		return true;
	}

	public sealed class LoaderOptions
	{
		/// <summary>
		/// When set, LocateRegistrations asks on the console for a table address it could not find.
		/// </summary>
		public bool Interactive;
	}
}
