/*
 * The program's kernel32 process and handle declarations. Only the calls the program makes are here.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

internal static unsafe partial class NativeMethods2
{
    [DllImport("kernel32.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool CloseHandle(nint handle);

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    internal static extern int GetModuleFileName(IntPtr module, char* fileName, int size);

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
    internal static extern int GetPackageFullName(IntPtr process, ref int length, StringBuilder fullName);
}

internal static class NativeHandles
{
    internal static readonly nint InvalidHandleValue = -1;
}
