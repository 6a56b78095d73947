using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

/// <summary>
/// Copies a NativeRecord into immutable managed fields once, so the getters never read native
/// memory again.
/// </summary>
public sealed class NativeRecord2
{
	private readonly string id;

	private readonly string script;

	private readonly int offset;

	private readonly int length;

	private readonly bool async;

	/// <summary>
	/// Each non-zero string pointer is read as ANSI into a new managed string, and a zero pointer
	/// becomes null; any non-zero Async counts as true.
	/// </summary>
	internal NativeRecord2(NativeRecord record)
	{
		string text;
		if (record.Id != IntPtr.Zero)
		{
			text = Marshal.PtrToStringAnsi(record.Id);
		}
		else
		{
			text = null;
		}
		this.id = text;
		string text2;
		if (record.Script != IntPtr.Zero)
		{
			text2 = Marshal.PtrToStringAnsi(record.Script);
		}
		else
		{
			text2 = null;
		}
		this.script = text2;
		this.offset = record.Offset;
		this.length = record.Length;
		this.async = (record.Async != 0);
	}

	public string GetPrimaryText()
	{
		return this.id;
	}

	public string GetSecondaryText()
	{
		return this.script;
	}

	public int GetPriority()
	{
		return this.offset;
	}

	public int GetLevel()
	{
		return this.length;
	}

	public bool IsActive()
	{
		return this.async;
	}
}
