/*
 * A PE delay-load import descriptor (32 bytes); a descriptor whose DllNameRva is zero ends the
 * table.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
internal struct DelayImportDescriptor
{
    internal readonly int Attributes;

    internal readonly int DllNameRva;

    internal readonly int ModuleHandleRva;

    internal readonly int ImportAddressTableRva;

    internal readonly int ImportNameTableRva;

    internal readonly int BoundImportAddressTableRva;

    internal readonly int UnloadInformationTableRva;

    internal readonly int TimeDateStamp;
}
