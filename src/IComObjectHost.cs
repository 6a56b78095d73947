/*
 * The shell item (IShellItem) as the folder picker reads it: its display name.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Methods bind by vtable slot in declaration order after IUnknown, so reordering, adding or
/// removing members sends later calls to the wrong native method.
/// </summary>
[ComImport]
[Guid("43826D1E-E718-42EE-BC55-A1E261C37BFE")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IComObjectHost
{
    [MethodImpl(MethodImplOptions.InternalCall)]
    void CreateInstance([In][MarshalAs(UnmanagedType.Interface)] nint outer, [In] ref Guid classId, [In] ref Guid interfaceId, out nint instance);
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetHost([MarshalAs(UnmanagedType.Interface)] out IComObjectHost host);
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetDisplayName([In] ShellNativeMethods2.ClipFormat format, [MarshalAs(UnmanagedType.LPWStr)] out string name);
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetFlags([In] uint mask, out uint flags);
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Register([In][MarshalAs(UnmanagedType.Interface)] IComObjectHost host, [In] uint flags, out int cookie);
}
