/*
 * The native record NativeRecord2 copies: two ANSI string pointers (id, script), the priority and
 * level numbers and a non-zero active flag, in that order.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
internal struct NativeRecord
{
	public IntPtr tin;
	public IntPtr tio;
	public int tip;
	public int tiq;
	public int tir;
}
