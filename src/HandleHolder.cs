/// <summary>
/// Reads a descriptor and then a 32-bit size from a binary stream. After that, both values are only
/// exposed through getters.
/// </summary>
public struct HandleHolder
{
	private Descriptor _handle;
	private uint _size;

	public readonly Descriptor GetHandle()
	{
		return _handle;
	}
	private void HandleSetter(Descriptor value)
	{
		_handle = value;
	}

	public readonly uint GetSize()
	{
		return _size;
	}
	private void SizeSetter(uint value)
	{
		_size = value;
	}

	/// <summary>
	/// The descriptor must be read before the size, to match the stream order.
	/// </summary>
	public static HandleHolder FromSource(IBinaryStream source)
	{
		var desc = default(HandleHolder);
		desc.HandleSetter(Descriptor.Read(source));
		desc.SizeSetter(source.ReadUInt32());
		return desc;
	}
}
