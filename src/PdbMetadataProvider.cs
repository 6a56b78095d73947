/*
 * A portable PDB opened for reading: its metadata reader comes from System.Reflection.Metadata.
 */
using System.IO;
using System.Reflection.Metadata;

public sealed class PdbMetadataProvider
{
	private readonly MetadataReaderProvider provider;

	public PdbMetadataProvider(Stream pdbStream)
	{
		this.provider = MetadataReaderProvider.FromPortablePdbStream(pdbStream);
	}

	public MetadataReader GetReader()
	{
		return provider.GetMetadataReader();
	}
}
