/// <summary>
/// One assembled piece of a script: the bytes of a line (args) and the address they go to.
/// </summary>
internal sealed class Chunk
{
	public byte[] args;
	public ulong address;
}
