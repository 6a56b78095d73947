/*
 * Gives a byte pointer to a MemoryBuffer's data for the life of a stack-only scope. When the
 * buffer supplies no pointer of its own, its Bytes array is pinned instead, and callers must call
 * Release to unpin it.
 */
using System.Runtime.InteropServices;
public ref struct PinnedBufferScope
{
	/// <summary>
	/// Holds a value only when this scope pinned the array itself.
	/// </summary>
	private GCHandle? handle;

	private readonly unsafe byte* pointer;

	private readonly MemoryBuffer buffer;

	public unsafe PinnedBufferScope(MemoryBuffer container)
	{
		buffer = container;
		pointer = container.GetPointer();
		if (GetDataPointer() == null)
		{
			handle = GCHandle.Alloc(container.Bytes, GCHandleType.Pinned);
			pointer = (byte*)handle.Value.AddrOfPinnedObject().ToPointer();
		}
		else
		{
			handle = null;
		}
	}

	public readonly unsafe byte* GetDataPointer()
	{
		return pointer;
	}

	public int GetBufferLength()
	{
		return GetBuffer().GetLength();
	}

	public readonly MemoryBuffer GetBuffer()
	{
		return buffer;
	}

	public void Release()
	{
		GCHandle? gCHandle = handle;
		if (gCHandle.HasValue)
		{
			gCHandle.GetValueOrDefault().Free();
		}
	}
}
