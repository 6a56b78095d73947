/// <summary>
/// Forwards each TryRead to the supplied callback, returning its success flag and value unchanged.
/// </summary>
internal sealed class CallbackTileHandler : TileHandlerBase
{
	private readonly TileCallback callback;

	public CallbackTileHandler(TileCallback callback)
	{
		this.callback = callback;
	}

	public bool TryRead(Register2 register, int offset, int size, out ulong value)
	{
		return callback(register, offset, size, out value);
	}
}
