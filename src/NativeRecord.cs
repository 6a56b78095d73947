/*
 * The native record NativeRecord2 copies: two ANSI string pointers (Id, Script), the Offset and
 * Length numbers and a non-zero Async flag, in that order.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
internal struct NativeRecord
{
	public IntPtr Id;
	public IntPtr Script;
	public int Offset;
	public int Length;
	public int Async;
}
