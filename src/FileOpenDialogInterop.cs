/*
 * The Shell's common item dialog as FileOpenDialog drives it: the coclass, the IFileOpenDialog
 * interface (IModalWindow and IFileDialog methods in vtable order; those FileOpenDialog does not
 * call take plain pointers), the item array it returns and the call that turns a path into an
 * item.
 */
using System;
using System.Runtime.InteropServices;

[ComImport]
[Guid("DC1C5A9C-E88A-4dde-A5A1-60F82A20AEF7")]
[ClassInterface(ClassInterfaceType.None)]
internal class FileOpenDialogClass
{
}

[ComImport]
[Guid("d57c7288-d4ad-4768-be02-9d969532d960")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IFileOpenDialog
{
    [PreserveSig]
    int Show(nint parent);
    void SetFileTypes(uint count, nint filterSpec);
    void SetFileTypeIndex(uint index);
    void GetFileTypeIndex(out uint index);
    void Advise(nint events, out uint cookie);
    void Unadvise(uint cookie);
    void SetOptions(ShellNativeMethods2.DialogFlags options);
    void GetOptions(out ShellNativeMethods2.DialogFlags options);
    void SetDefaultFolder([MarshalAs(UnmanagedType.Interface)] IComObjectHost item);
    void SetFolder([MarshalAs(UnmanagedType.Interface)] IComObjectHost item);
    void GetFolder([MarshalAs(UnmanagedType.Interface)] out IComObjectHost item);
    void GetCurrentSelection([MarshalAs(UnmanagedType.Interface)] out IComObjectHost item);
    void SetFileName([MarshalAs(UnmanagedType.LPWStr)] string name);
    void GetFileName([MarshalAs(UnmanagedType.LPWStr)] out string name);
    void SetTitle([MarshalAs(UnmanagedType.LPWStr)] string title);
    void SetOkButtonLabel([MarshalAs(UnmanagedType.LPWStr)] string text);
    void SetFileNameLabel([MarshalAs(UnmanagedType.LPWStr)] string label);
    void GetResult([MarshalAs(UnmanagedType.Interface)] out IComObjectHost item);
    void AddPlace([MarshalAs(UnmanagedType.Interface)] IComObjectHost item, int place);
    void SetDefaultExtension([MarshalAs(UnmanagedType.LPWStr)] string extension);
    void Close([MarshalAs(UnmanagedType.Error)] int hr);
    void SetClientGuid([In] ref Guid guid);
    void ClearClientData();
    void SetFilter(nint filter);
    void GetResults([MarshalAs(UnmanagedType.Interface)] out IShellItemArray items);
    void GetSelectedItems([MarshalAs(UnmanagedType.Interface)] out IShellItemArray items);
}

[ComImport]
[Guid("b63ea76d-1f85-456f-a19c-48159efa858b")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IShellItemArray
{
    void BindToHandler(nint bindContext, [In] ref Guid handler, [In] ref Guid iid, out nint result);
    void GetPropertyStore(int flags, [In] ref Guid iid, out nint store);
    void GetPropertyDescriptionList(nint key, [In] ref Guid iid, out nint list);
    void GetAttributes(int attributeFlags, uint mask, out uint attributes);
    void GetCount(out uint count);
    void GetItemAt(uint index, [MarshalAs(UnmanagedType.Interface)] out IComObjectHost item);
    void EnumItems(out nint items);
}

public static partial class ShellNativeMethods2
{
    [DllImport("shell32.dll", CharSet = CharSet.Unicode, PreserveSig = false)]
    internal static extern void SHCreateItemFromParsingName([MarshalAs(UnmanagedType.LPWStr)] string path, nint bindContext, [MarshalAs(UnmanagedType.LPStruct)] Guid iid, [MarshalAs(UnmanagedType.Interface)] out IComObjectHost item);
}
