/// <summary>
/// A sequence point of a method's portable-PDB debug information, as an item source lists it.
/// </summary>
public abstract class SequenceEntry
{
}
