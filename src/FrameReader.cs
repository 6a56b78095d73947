/*
 * Base of the hardware table record classes. A record keeps its formatted bytes (header included)
 * and the strings that follow them in the table; ParserActivator builds a record of a given class
 * from those two parts, so ItemCollection5 can keep one activator per table type.
 */
using System;

public abstract class FrameReader
{
    /// <summary>
    /// The formatted area of the record, as long as its header's Length says.
    /// </summary>
    private byte[] formatted;

    /// <summary>
    /// The record's strings in table order; string reference n is strings[n - 1].
    /// </summary>
    private string[] strings;

    protected byte[] GetFormatted()
    {
        return formatted;
    }

    protected string[] GetStrings()
    {
        return strings;
    }

    /// <summary>
    /// Creates records of one class, which must derive from FrameReader and have a parameterless
    /// constructor.
    /// </summary>
    public sealed class ParserActivator
    {
        private readonly Type recordType;

        public ParserActivator(Type recordType)
        {
            this.recordType = recordType;
        }

        public FrameReader Create(byte[] formatted, string[] strings)
        {
            FrameReader record = (FrameReader)Activator.CreateInstance(recordType);
            record.formatted = formatted;
            record.strings = strings;
            return record;
        }
    }
}
