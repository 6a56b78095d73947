/*
 * Abstract stream base that adds whole-array helpers over Read, Write and the abstract WriteCore
 * and FillCore. Each helper rejects a null buffer before touching the stream. The expected length
 * for a full read comes from the descriptor obtained from the context.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Guid("0C263D05-0D58-4c6c-AEA7-EB9E0C5338A2")]
public abstract class ByteStreamBase : NotifyingStream
{
    public abstract void WriteCore(byte[] buffer, int offset, int count);

    public abstract void FillCore(byte[] buffer, int offset, int count);

    /// <summary>
    /// Flush has no work to do in this type, and derived types may override it.
    /// </summary>
    public override void Flush()
    {
    }

    public void WriteAll(byte[] buffer)
    {
        Guards.RequireNotNull(NullProvider.Create(), buffer, ResourceStringTable.GetString(105047341));
        WriteCore(buffer, 0, buffer.Length);
    }

    public byte[] ReadAllBytes()
    {
        // Allocates the descriptor's length, makes a single Read call and trims the array to what
        // came back. For a length of 100 and a read of 60 bytes, the result holds 60 bytes.
        byte[] buffer = new byte[GetDescriptor().GetMajorVersion()];
        int read = ReadInto(buffer);
        Array.Resize(ref buffer, read);
        return buffer;
    }

    public int ReadInto(byte[] buffer)
    {
        Guards.RequireNotNull(NullProvider.Create(), buffer, ResourceStringTable.GetString(105047341));
        return Read(buffer, 0, buffer.Length);
    }

    public void Fill(byte[] buffer)
    {
        Guards.RequireNotNull(NullProvider.Create(), buffer, ResourceStringTable.GetString(105047341));
        FillCore(buffer, 0, buffer.Length);
    }

    public void WriteBytes(byte[] buffer)
    {
        Guards.RequireNotNull(NullProvider.Create(), buffer, ResourceStringTable.GetString(105047341));
        Write(buffer, 0, buffer.Length);
    }

    public ComponentInfo GetDescriptor()
    {
        // The context is cast through object, so a context that is not a ComponentInfo throws
        // InvalidCastException.
        return (ComponentInfo)(object)GetContext();
    }
}
