using System.Text;

/// <summary>
/// The PDB name hash (hashStringV1 of the published PDB format): XOR of the name's 32-bit words,
/// then of a trailing 16-bit word and byte, folded case-insensitively. The hash tables of the TPI
/// and symbol streams pick their bucket with it.
/// </summary>
public static class BloomFilter
{
    public static uint HashString(string text)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
        uint result = 0;
        int index = 0;
        for (; index + 4 <= bytes.Length; index += 4)
        {
            result ^= (uint)(bytes[index] | bytes[index + 1] << 8 | bytes[index + 2] << 16 | bytes[index + 3] << 24);
        }
        if (bytes.Length - index >= 2)
        {
            result ^= (uint)(bytes[index] | bytes[index + 1] << 8);
            index += 2;
        }
        if (bytes.Length - index == 1)
        {
            result ^= bytes[index];
        }
        result |= 0x20202020u;
        result ^= result >> 11;
        return result ^ (result >> 16);
    }
}
