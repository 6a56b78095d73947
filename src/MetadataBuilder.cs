/*
 * Holds editable metadata fields plus a string-to-long index that callers fill in directly.
 * Nothing is validated, and every field starts at its default value.
 */
using System.Collections.Generic;

public sealed class MetadataBuilder {
    private string title;
    private string author;
    private long size;
    private uint flags;
    private readonly Dictionary<string, long> fieldIndex = new Dictionary<string, long>();

    public MetadataBuilder() {
    }

    public string GetTitle() {
        return title;
    }

    public void SetTitle(string value) {
        title = value;
    }

    public string GetAuthor() {
        return author;
    }

    public void SetAuthor(string value) {
        author = value;
    }

    /// <summary>
    /// Returns the live dictionary rather than a copy, so changes made by callers stay in the
    /// builder. It is created with the builder and never replaced.
    /// </summary>
    public Dictionary<string, long> GetFieldIndex() {
        return fieldIndex;
    }

    public long GetSize() {
        return size;
    }

    public void SetSize(long value) {
        size = value;
    }

    public uint GetFlags() {
        return flags;
    }

    public void SetFlags(uint value) {
        flags = value;
    }
}
