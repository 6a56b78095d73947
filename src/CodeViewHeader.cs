/*
 * The CodeView record a PE debug directory entry points at (RSDS form): the "RSDS" tag, the PDB's
 * GUID and its age; the zero-terminated PDB path follows the 24 bytes.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
internal struct CodeViewHeader
{
    internal readonly int CvSignature;

    internal readonly Guid Signature;

    /// <summary>
    /// The PDB age, which changes with every rebuild like a time stamp.
    /// </summary>
    internal readonly int TimeDateStamp;
}
