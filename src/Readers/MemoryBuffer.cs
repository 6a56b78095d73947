/// <summary>
/// A run of bytes taken from a symbol stream: either unmanaged memory (pointer and length) or a
/// managed array, in which case GetPointer returns null.
/// </summary>
public readonly unsafe struct MemoryBuffer
{
    private readonly byte* pointer;

    private readonly int length;

    public byte[] Bytes { get; }

    public MemoryBuffer(byte[] bytes)
    {
        pointer = null;
        length = bytes?.Length ?? 0;
        Bytes = bytes;
    }

    public MemoryBuffer(byte* pointer, int length)
    {
        this.pointer = pointer;
        this.length = length;
        Bytes = null;
    }

    public byte* GetPointer() => pointer;

    public int GetLength() => length;

    public bool IsEmpty() => length == 0;
}
