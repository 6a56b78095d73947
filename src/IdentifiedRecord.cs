/*
 * A record built only through Read. An id and a header token are read first, AlignTo is applied
 * with 4, and whatever remains of the given length becomes a sub-stream kept as the source.
 */
using System;

public sealed class IdentifiedRecord : SequenceNode
{
    public static readonly OpCode[] KnownTags = new OpCode[]
    {
        (OpCode)1028,
    };

    private Guid id;

    private PrimitiveType header;

    private IBinaryStream source;

    public Guid Id
    {
        get => this.id;

        private set => this.id = value;
    }

    public PrimitiveType GetHeader() => this.header;

    private void SetHeader(PrimitiveType value) => this.header = value;

    public IBinaryStream GetSource() => this.source;

    private void SetSource(IBinaryStream value) => this.source = value;

    /// <summary>
    /// Read <see cref="IdentifiedRecord"/> from a stream.
    /// </summary>
    public static IdentifiedRecord Read(IBinaryStream stream, ResourceIndex layoutInfo, int index, OpCode owner, uint length)
    {
        // The end is fixed before any read, so the slice covers what remains after the id, the
        // header and AlignTo. For example, starting at 100 with length 40 and standing at 124
        // after AlignTo, the slice is 16 long.
        long end = stream.Position + length;

        IdentifiedRecord record = new();

        record.SetLayoutInfo(layoutInfo);
        record.SetIndex(index);
        record.SetOwner(owner);

        record.Id = ReaderExtensions.ReadGuid(stream);
        record.SetHeader(PrimitiveType.FromToken(stream));

        ReaderExtensions.AlignTo(stream, 4L);
        record.SetSource(ReaderExtensions.Slice(stream, end - stream.Position));

        return record;
    }
}
