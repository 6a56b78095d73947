/*
 * One assembly row of the global metadata: its image, token, referenced-assembly range and its
 * name parts (name and culture are string indexes), followed by the version numbers and the public
 * key token bytes.
 */
internal sealed class ModuleLocation
{
	public int ImageIndex;
	[ScaleBounds(Minimum = 24.1f)]
	public uint Token;
	[ScaleBounds(Maximum = 24f)]
	public int CustomAttributeIndex;
	public int ReferencedAssemblyStart;
	public int ReferencedAssemblyCount;
	public int NameIndex;
	public int CultureIndex;
	[ScaleBounds(Maximum = 24.3f)]
	public int HashValueIndex;
	public int PublicKeyIndex;
	public uint HashAlgorithm;
	public int HashLength;
	public uint Flags;
	public int Major;
	public int Minor;
	public int Build;
	public int Revision;
	public ulong PublicKeyToken;
}
