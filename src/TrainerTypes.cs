/*
 * Small types of the trainer screen: its pages, cheat-list view modes, input modes and controller
 * slots; the per-trainer settings; a cheat toggle and an editor option with the flags the cheat
 * and option lists filter on; the hotkey editor's target; and the game process the trainer is
 * attached to.
 */
using System.Diagnostics;
using System.Windows.Input;
using App;

/// <summary>The tabs of the trainer screen; the default is the cheat list.</summary>
public enum TrainerPage
{
	Cheats,
	Boards,
	Plugins,
	Editor
}

/// <summary>How the cheat list is laid out; List is the default.</summary>
public enum TrainerViewMode
{
	List,
	Grid,
	Compact
}

/// <summary>Whether the trainer is driven from the keyboard or from a controller.</summary>
public enum InputModeKind
{
	Keyboard,
	Controller
}

/// <summary>The four XInput controller slots.</summary>
public enum ControllerIndex
{
	One,
	Two,
	Three,
	Four
}

/// <summary>How an editor option is shown.</summary>
public enum EditorOptionDisplayType
{
	Checkbox,
	Textbox
}

/// <summary>Settings kept for one trainer.</summary>
public sealed class TrainerSettings
{
	public string GamePath { get; set; }

	public bool HideNotesOrAttachmentsNotice { get; set; }
}

/// <summary>A cheat that is switched on and off, with the hotkey that switches it.</summary>
public sealed class ToggleItem : ViewModelBase
{
	private bool isActive;
	private bool isVisible = true;
	private bool isAvailable = true;
	private KeyGesture hotkey;

	public string Name { get; set; }

	/// <summary>The hotkey the trainer came with; resetting hotkeys puts it back.</summary>
	public KeyGesture DefaultHotkey { get; set; }

	public KeyGesture Hotkey
	{
		get => hotkey;
		set
		{
			hotkey = value;
			OnPropertyChanged();
		}
	}

	public bool IsActive
	{
		get => isActive;
		set
		{
			if (value == isActive) return;
			isActive = value;
			OnPropertyChanged();
		}
	}

	public bool IsVisible
	{
		get => isVisible;
		set
		{
			if (value == isVisible) return;
			isVisible = value;
			OnPropertyChanged();
		}
	}

	public bool IsAvailable
	{
		get => isAvailable;
		set
		{
			if (value == isAvailable) return;
			isAvailable = value;
			OnPropertyChanged();
		}
	}
}

/// <summary>An option of the trainer's editor page.</summary>
public sealed class FormField : ViewModelBase
{
	private bool isVisible = true;
	private bool isAvailable = true;
	private string value;

	public string Name { get; set; }

	public EditorOptionDisplayType DisplayType { get; set; }

	public string Value
	{
		get => value;
		set
		{
			if (value == this.value) return;
			this.value = value;
			OnPropertyChanged();
		}
	}

	public bool IsVisible
	{
		get => isVisible;
		set
		{
			if (value == isVisible) return;
			isVisible = value;
			OnPropertyChanged();
		}
	}

	public bool IsAvailable
	{
		get => isAvailable;
		set
		{
			if (value == isAvailable) return;
			isAvailable = value;
			OnPropertyChanged();
		}
	}
}

/// <summary>The hotkey editor's target: the gesture chosen and the one it started from.</summary>
public sealed class HotkeyEditTarget
{
	public KeyGesture Result;

	public KeyGesture BackupResult;
}

/// <summary>The game process a trainer is attached to.</summary>
public sealed partial class ProcessInfo2
{
	public ProcessInfo2(Process process)
	{
		NativeProcess = process;
	}

	public Process NativeProcess { get; }
}
