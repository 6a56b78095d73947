/*
 * A name read from a symbol stream: decodes its MemoryBuffer lazily as UTF-8 or UTF-16 and caches
 * the string.
 */
using System.Text;

public partial struct NativeTextValue
{
    private HexValueFlags flags;

    private string cachedText;

    private readonly MemoryBuffer buffer;

    public NativeTextValue(MemoryBuffer buffer, HexValueFlags flags) {
        this = default(NativeTextValue);
        this.buffer = buffer;
        this.flags = flags;
        cachedText = null;
    }

    public NativeTextValue(string text) {
        this = default(NativeTextValue);
        cachedText = text;
    }

    public readonly MemoryBuffer GetSource() {
        return buffer;
    }

    /// <summary>
    /// Text already held in cachedText decides the answer directly. Otherwise an empty buffer
    /// counts as empty. With flags 0 a zero first byte is enough; with other flags, fewer than two
    /// bytes counts as empty and both of the first two bytes must be zero. The pointer is read when
    /// present, and Bytes is used otherwise.
    /// </summary>
    public unsafe bool IsEmpty() {
        if (cachedText != null)
        {
            return cachedText == string.Empty;
        }

        if (GetSource().IsEmpty())
        {
            return true;
        }

        if ((int)flags == 0)
        {
            if (GetSource().GetPointer() != null)
            {
                return *GetSource().GetPointer() == 0;
            }

            return GetSource().Bytes[0] == 0;
        }

        if (GetSource().GetLength() < 2)
        {
            return true;
        }

        if (GetSource().GetPointer() != null)
        {
            if (*GetSource().GetPointer() == 0)
            {
                return GetSource().GetPointer()[1] == 0;
            }

            return false;
        }

        if (GetSource().Bytes[0] == 0)
        {
            return GetSource().Bytes[1] == 0;
        }

        return false;
    }

    /// <summary>
    /// Decodes once and keeps the string in this struct value; a copy made before the first call
    /// does not share the cached text and will decode again.
    /// </summary>
    public string GetText() {
        string text = cachedText;
        if (text == null)
        {
            text = Decode();
            cachedText = text;
        }

        return text;
    }

    public override string ToString() {
        return GetText();
    }

    private unsafe string Decode() {
        if (GetSource().IsEmpty())
        {
            return string.Empty;
        }

        if (GetSource().GetPointer() == null)
        {
            return Decode(GetSource().Bytes, flags);
        }

        return Decode(GetSource().GetPointer(), GetSource().GetLength(), flags);
    }

    private unsafe static string Decode(byte* bytes, int length, HexValueFlags flags) {
        // Only HexValueFlags.Unicode selects UTF-16; any other value, 0 included, decodes as
        // UTF-8.
        if ((int)flags != 0 && flags == HexValueFlags.Unicode)
        {
            return Encoding.Unicode.GetString(bytes, length);
        }

        return Encoding.UTF8.GetString(bytes, length);
    }

    private static string Decode(byte[] bytes, HexValueFlags flags) {
        if ((int)flags != 0 && flags == HexValueFlags.Unicode)
        {
            return Encoding.Unicode.GetString(bytes);
        }

        return Encoding.UTF8.GetString(bytes);
    }
}
