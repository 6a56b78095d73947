/*
 * Parses a section table record from a binary stream: a fixed 12-byte header, then blocks of
 * segments read until the record's length is used up. Each block gives an id and a segment count,
 * followed by packed segment entries. When the Extended flag is set, a second pass of delta values
 * follows. The parsed blocks are exposed as a Block array through GetSections.
 */
using System;
using System.Collections.Generic;
using System.IO;

public sealed partial class SectionTable : ContentHolder
{
    private uint offset;
    private ushort count;
    private Flags2 flags;
    private uint size;
    private Block[] sections;

    public static readonly Signature[] Marker = new Signature[] { Signature.SectionTable };

    public uint GetOffset()
    {
        return offset;
    }

    private void SetOffset(uint value)
    {
        offset = value;
    }

    public ushort GetCount()
    {
        return count;
    }

    private void SetCount(ushort value)
    {
        count = value;
    }

    public Flags2 GetFlags()
    {
        return flags;
    }

    private void SetFlags(Flags2 value)
    {
        flags = value;
    }

    public uint GetSize()
    {
        return size;
    }

    private void SetSize(uint value)
    {
        size = value;
    }

    public Block[] GetSections()
    {
        return sections;
    }

    private void SetSections(Block[] value)
    {
        sections = value;
    }

    public static SectionTable Read(IBinaryStream stream, Signature signature, uint length)
    {
        // length is measured from the position before the header, so the header counts toward it.
        long end = stream.Position + length;

        var table = new SectionTable();
        table.SetContent(signature);
        table.SetOffset(stream.ReadUInt32());
        table.SetCount(stream.ReadUInt16());
        table.SetFlags((Flags2)stream.ReadUInt16());
        table.SetSize(stream.ReadUInt32());

        // The Extended flag adds a trailing 4 bytes per segment, making each segment 12 bytes
        // instead of 8.
        bool hasDeltas = (table.GetFlags() & Flags2.Extended) == Flags2.Extended;
        var blocks = new List<Block>();

        // The header count is not used to stop this loop; blocks are read until the position
        // reaches end.
        while (stream.Position < end)
        {
            uint blockId = stream.ReadUInt32();
            uint segmentCount = stream.ReadUInt32();
            // The third word of the block header is read and discarded.
            stream.ReadUInt32();

            // Rejects counts that cannot fit in the remaining bytes before allocating. With 100
            // bytes left and deltas present, at most 8 segments are allowed, and this bound also
            // keeps the int cast below in range.
            long remaining = Math.Max(0L, end - stream.Position);
            long bytesPerSegment = hasDeltas ? 12L : 8L;
            if (segmentCount > remaining / bytesPerSegment)
                throw new InvalidDataException();

            var block = new Block
            {
                Id = blockId,
                Segments = new Segment[(int)segmentCount]
            };

            for (int i = 0; i < block.Segments.Length; i++)
            {
                block.Segments[i].Tag = stream.ReadUInt32();
                var segmentFlags = (SegmentFlags)stream.ReadUInt32();
                // The low 24 bits hold the address and bits 24 to 30 hold a length added to it.
                // For example, packed 0x05001000 gives Address 0x1000 and EndAddress 0x1005.
                block.Segments[i].Address = (uint)segmentFlags & 16777215u;
                block.Segments[i].EndAddress = block.Segments[i].Address + (((uint)segmentFlags & 2130706432u) >> 24);
                block.Segments[i].IsSpecial = (segmentFlags & SegmentFlags.Special) == SegmentFlags.Special;
            }

            if (hasDeltas)
            {
                // Deltas follow all of the block's segment entries instead of being interleaved
                // with them.
                for (int i = 0; i < block.Segments.Length; i++)
                {
                    block.Segments[i].Delta = stream.ReadUInt16();
                    block.Segments[i].Extra = stream.ReadUInt16();
                }
            }

            blocks.Add(block);
        }

        table.SetSections(blocks.ToArray());
        return table;
    }

    public struct Segment
    {
        public uint Tag;
        public uint Address;
        public uint EndAddress;
        public uint Delta;
        public uint Extra;
        public bool IsSpecial;
    }

    public struct Block
    {
        public uint Id;
        public Segment[] Segments;
    }
}
