/*
 * The open stream of a HidDeviceEntry, over HidSharp's HidStream: Read and Write move input and
 * output reports, FillCore and WriteCore get and set feature reports.
 */
using System;
using System.IO;
using HidSharp;

internal sealed class HidReportStream : ByteStreamBase
{
    private readonly HidStream stream;

    public HidReportStream(ComponentInfo descriptor, HidStream stream)
    {
        SetContext(descriptor);
        this.stream = stream;
    }

    public override bool CanRead => stream.CanRead;
    public override bool CanSeek => false;
    public override bool CanWrite => stream.CanWrite;
    public override bool CanTimeout => stream.CanTimeout;
    public override long Length => throw new NotSupportedException();

    public override long Position
    {
        get => throw new NotSupportedException();
        set => throw new NotSupportedException();
    }

    public override int ReadTimeout
    {
        get => stream.ReadTimeout;
        set => stream.ReadTimeout = value;
    }

    public override int WriteTimeout
    {
        get => stream.WriteTimeout;
        set => stream.WriteTimeout = value;
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        return stream.Read(buffer, offset, count);
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        stream.Write(buffer, offset, count);
    }

    public override void FillCore(byte[] buffer, int offset, int count)
    {
        stream.GetFeature(buffer, offset, count);
    }

    public override void WriteCore(byte[] buffer, int offset, int count)
    {
        stream.SetFeature(buffer, offset, count);
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        throw new NotSupportedException();
    }

    public override void SetLength(long value)
    {
        throw new NotSupportedException();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            stream.Dispose();
        }
        base.Dispose(disposing);
    }
}
