using System.Collections.Generic;

/// <summary>
/// The gaps of a def-range record: as many pairs as fill the record up to its end, 4 bytes each.
/// </summary>
public partial struct WordPair
{
    public static WordPair[] ReadUntil(IBinaryStream stream, long end)
    {
        long count = (end - stream.Position) / 4;
        List<WordPair> list = new List<WordPair>();
        for (long i = 0; i < count; i++)
        {
            list.Add(Read(stream));
        }
        return list.ToArray();
    }
}
