/*
 * Layout of the common header that opens every ACPI system description table (ACPI specification,
 * "System Description Table Header"), as LazyHeader reads it from the start of a table.
 */
using System.Runtime.InteropServices;

public static class ContentFormat
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Header
    {
        /// <summary>
        /// Four ASCII characters, first character in the lowest byte (for example 'FACP').
        /// </summary>
        public uint Signature;

        /// <summary>
        /// Length of the whole table in bytes, header included.
        /// </summary>
        public uint Length;

        public byte Revision;

        public byte Checksum;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] OemId;

        public ulong OemTableId;

        public uint OemRevision;

        public uint CreatorId;

        public uint CreatorRevision;
    }
}
