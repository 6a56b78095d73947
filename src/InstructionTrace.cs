using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

/// <summary>
/// Per-address trace entry: the address, register and FPU snapshots and the two stack dictionaries
/// are readonly references. The hit count and the selected stack register change and raise
/// notifications.
/// </summary>
public abstract partial class InstructionTrace : ViewModelBase
{
	private readonly ulong address;
	private readonly RegisterSnapshot registers;
	private readonly RegisterFile fpu;
	private StackRegister selectedStackRegister;
	private uint hits;
	private readonly Dictionary<int, long> stackValuesRsp;
	private readonly Dictionary<int, long> stackValuesRbp;

	public abstract void Refresh();

	[Browsable(false)]
	public abstract CodeWriter2 Instruction { get; }

	[TypeConverter(typeof(NumericToStringConverter))]
	public ulong Address
	{
		get { return address; }
	}

	public uint Hits
	{
		get { return hits; }
		// The count is stored at once, but the change notification is queued with BeginInvoke and
		// runs on the dispatcher's thread later. Every assignment notifies, even of the same
		// value, and none is raised when Application.Current is null.
		set
		{
			hits = value;
			Application.Current?.Dispatcher.BeginInvoke(new Action(NotifyHitsChanged));
		}
	}

	[Browsable(false)]
	public RegisterSnapshot Registers
	{
		get { return registers; }
	}

	[Browsable(false)]
	public RegisterFile FPU
	{
		get { return fpu; }
	}

	[Browsable(false)]
	public StackRegister SelectedStackRegister
	{
		get { return selectedStackRegister; }
		// Assigning the current value does nothing. Otherwise two property notifications are
		// raised, after which SelectedStackValues reads from the new selection.
		set
		{
			if (value == selectedStackRegister)
			{
				return;
			}
			selectedStackRegister = value;
			OnPropertyChanged(ResourceStringTable.GetString(105000284));
			OnPropertyChanged(ResourceStringTable.GetString(105000312));
		}
	}

	[Browsable(false)]
	public Dictionary<int, long> SelectedStackValues
	{
		get
		{
			// The default StackRegister value selects StackValuesRbp; any other value selects
			// StackValuesRsp.
			if (selectedStackRegister == default)
			{
				return StackValuesRbp;
			}
			return StackValuesRsp;
		}
	}

	[Browsable(false)]
	public Dictionary<int, long> StackValuesRsp
	{
		get { return stackValuesRsp; }
	}

	[Browsable(false)]
	public Dictionary<int, long> StackValuesRbp
	{
		get { return stackValuesRbp; }
	}

	private void NotifyHitsChanged()
	{
		OnPropertyChanged(ResourceStringTable.GetString(105000086));
	}
}
