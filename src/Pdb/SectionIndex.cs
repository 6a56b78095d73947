/*
 * The C13 debug subsections of a module's symbol stream: each is a 32-bit kind, a 32-bit length
 * and that many bytes, padded to 4. The line-number subsections are read as SectionTable.
 */
using System.Collections.Generic;

public sealed class SectionIndex
{
    private readonly List<SectionTable> lines = new List<SectionTable>();

    /// <summary>
    /// Parsing starts at the stream's Position; an end below zero or past the stream length is
    /// clamped to the length.
    /// </summary>
    public SectionIndex(IBinaryStream stream, long end)
    {
        if (end < 0 || end > stream.GetLength())
        {
            end = stream.GetLength();
        }
        while (stream.Position + 8 <= end)
        {
            Signature kind = (Signature)stream.ReadUInt32();
            uint length = stream.ReadUInt32();
            long next = stream.Position + length;
            if (kind == Signature.SectionTable)
            {
                lines.Add(SectionTable.Read(stream, kind, length));
            }
            stream.Position = next;
            stream.AlignTo(4L);
        }
    }

    public IReadOnlyList<SectionTable> GetLines()
    {
        return lines;
    }
}
